/*
 * Keeps a scene-wide instance, set in Awake, holding tutorial objects, stage numbers and the
 * PlayerPrefs key prefix that tutorials combine with their level.
 */
using UnityEngine;

public class TutorialAssistant : MonoBehaviour {

    //パブリック変数
    public static TutorialAssistant main;
    public GameObject[] m_TutorialObject;
    public int[] m_TutorialStageNumber;
    public string m_TutorialKey = "Tutorial";

    private void Awake()
    {
        main = this;
    }
	
	// Update is called once per frame
	void Update () {
        DebugApp();
	}

    private void DebugApp()
    {
        
    }
}
