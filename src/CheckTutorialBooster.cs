/*
 * Each frame, disables m_button while SessionAssistant.main.m_IsTutorialed is true and enables it
 * otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class CheckTutorialBooster : MonoBehaviour {

    [SerializeField]
    private Button m_button;
    // Update is called once per frame
    void Update () {
        if(SessionAssistant.main.m_IsTutorialed)
        {
            m_button.interactable = false;
        }else
        {
            m_button.interactable = true;
        }
	}
}
