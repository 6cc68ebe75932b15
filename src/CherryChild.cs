/*
 * Flies a spawned object to the scene object named "LimitTargetPosition", shrinks it to nothing
 * and destroys it, after adding 1 to NyameCounter. Both phases advance timer by deltaTime × 2 ×
 * accele, while accele grows from 0.5 to 1 at one unit per second. In the first 0.5 seconds the
 * rate climbs from 1 to 2 and covers 0.75; the last 0.25 takes 0.125 seconds more, so each phase
 * lasts about 0.63 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using Live2D.Cubism.Core;
using UnityEngine;

public class CherryChild : MonoBehaviour
{
    Animation m_Animator;
    void Start()
    {
        m_Animator = GetComponent<Animation>();
    }

    public void DeleateAnimation()
    {
        StartCoroutine(MoveToTarget());
    }

    IEnumerator MoveToTarget()
    {
        // Detaching keeps the flight in world space, free of any parent's motion; the UI sorting
        // layer at order 10 draws the object above the scene.
        transform.SetParent(null);
        var sr = GetComponent<SpriteRenderer>();
        sr.sortingLayerName = "UI";
        sr.sortingOrder = 10;
        // The counter goes up when the flight starts, not when the object arrives.
        FindObjectOfType<NyameCounter>().GetComponent<NyameCounter>().AddNyameCounter(1);

        Vector3 targetposition = Vector3.zero;
        while (true)
        {
            // Checks for the target again every 0.1 seconds until the object exists.
            if(GameObject.Find("LimitTargetPosition"))
            {
                targetposition = GameObject.Find("LimitTargetPosition").transform.position;
                break;
            }
            yield return new WaitForSeconds(0.1f);
        }

        Vector3 startposition = transform.position;

        float timer = 0.0f;
        float accele = 0.5f;

        while (timer < 1.0f)
        {
            transform.position = Vector3.Lerp(startposition, targetposition, timer);
            timer += Time.deltaTime * 2.0f * accele;
            if(accele < 1.0f)
            {
                accele += Time.deltaTime;
            }
            else
            {
                accele = 1.0f;
            }
            yield return null;
        }
        // Snaps to the exact target, since the last Lerp step can stop short of it.
        transform.position = targetposition;

        timer = 0.0f;
        accele = 0.5f;

        Vector3 startScale = transform.localScale;

       
        while (timer < 1.0f)
        {
     
            transform.localScale = Vector3.Lerp(startScale, Vector3.zero, timer);
            timer += Time.deltaTime * 2.0f * accele;
            if (accele < 1.0f)
            {
                accele += Time.deltaTime;
            }
            else
            {
                accele = 1.0f;
            }
            yield return null;
        }

        Destroy(this.gameObject);
    }
}
