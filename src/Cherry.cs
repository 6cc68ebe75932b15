/*
 * A block with three levels that drops one level per crush and shows sprites[level]. Crushes count
 * only once per session event unless forced, tracked through eventCountBorn. Below level 0 it
 * frees its slot and scores 50. The destroy routine then plays the destroy animation, spawns
 * m_AddCherry copies of m_Cherry 0.05 seconds apart and destroys the object, but it starts only
 * while the session target is not reached.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Cherry : IBlock
{
    public GameObject m_Cherry;
    public int m_AddCherry;
    private GameObject m_CherryChild;

    public Sprite[] sprites;
    SpriteRenderer sr;
    int eventCountBorn;
    Animation anim;
    bool destroying;

    public string crush_effect;

    public override void Initialize()
    {
        sr = GetComponent<SpriteRenderer>();
        // Starting at the current event count makes the block ignore an unforced crush during the
        // event it was created in.
        eventCountBorn = SessionAssistant.main.eventCount;
        sr.sprite = sprites[level];
        anim = GetComponent<Animation>();
    }

    private void InitSet()
    {
    }

    public override void BlockCrush(bool force)
    {
        if (destroying)
            return;

        if (eventCountBorn == SessionAssistant.main.eventCount && !force)
            return;
        eventCountBorn = SessionAssistant.main.eventCount;

        // level
        -- level;

        // crush?
        if (level < 0)
        {
            slot.SetScore(50);
            // The slot's block is cleared before SlotGravity.Reshading runs.
            slot.block = null;
            SlotGravity.Reshading();

            // When the target is already reached the slot is still freed and scored, but no
            // destroy routine or child spawning starts.
            if(!SessionAssistant.main.m_targetIsReached)
                StartCoroutine(DestroyingRoutine());
        }
        else
        {
            anim.Play("BlockCrush");
            AudioAssistant.Shot("BlockHit");
            sr.sprite = sprites[level];
        }
    }

    public override bool CanBeCrushedByNearSlot()
    {
        return true;
    }

    public override bool CanItContainChip()
    {
        return false;
    }

    public override int GetLevels()
    {
        return 3;
    }

    IEnumerator ChildSpawner()
    {
        int count = 0;
        // Each copy is started on its own flight right away, and the next one follows 0.05 seconds
        // later.
        while(count < m_AddCherry)
        {
            var obj = Instantiate(m_Cherry,transform.position, Quaternion.identity);
            var child = obj.GetComponent<CherryChild>();
            child.DeleateAnimation();
            count++;
            yield return new WaitForSeconds(0.05f);
        }
    }

    IEnumerator DestroyingRoutine()
    {
        // Set first so any BlockCrush call during the animation returns at once.
        destroying = true;

        GameObject o = ContentAssistant.main.GetItem(crush_effect);
        o.transform.position = transform.position;

        anim.Play("BlockDestroy");
        AudioAssistant.Shot("BlockCrush");

        while (anim.isPlaying)
            yield return 0;

        // Waits for every copy to spawn before Destroy, because coroutines on this object stop
        // when it is destroyed.
        yield return StartCoroutine(ChildSpawner());

        Destroy(gameObject);
    }
}
