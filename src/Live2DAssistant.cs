/*
 * Holds the scene's Live2D character objects in an array indexed by Live2DCharaType cast to int.
 * It toggles them and passes action numbers to each one's SimpleModel component.
 */
using UnityEngine;

public class Live2DAssistant : MonoBehaviour {

	public static Live2DAssistant main;

	/// <summary>
	/// Array order must follow the Live2DCharaType values, and each type used by the action methods
	/// needs a slot whose object carries a SimpleModel.
	/// </summary>
	public GameObject[] m_Live2DCharacters;

	void Awake(){ main = this; }
	
	public void CharaActive(Live2DCharaType _type,bool _active){ m_Live2DCharacters[(int)_type].SetActive(_active); }

    public void CharaAction(Live2DCharaType _type, int _actionNumber){
        SimpleModel chara = m_Live2DCharacters[(int)_type].GetComponent<SimpleModel>();
        chara.AnimControl(_actionNumber);
    }
    
    public void CharaPriorityAction(Live2DCharaType _type, int _actionNumber) {
        SimpleModel chara = m_Live2DCharacters[(int)_type].GetComponent<SimpleModel>();
        // Differs from CharaAction only in calling AnimControlAutoDeleate on the model.
        chara.AnimControlAutoDeleate(_actionNumber);
    }

	//おにゃんこライブ運命のハーモニー
	public void OnyankoDanceStart(){
        // The dance always drives the OnyankoPon character.
        SimpleModel chara = m_Live2DCharacters[(int)Live2DCharaType.OnyankoPon].GetComponent<SimpleModel>();
		chara.DanceStart ();
	}

	public void OnyankoDanceEnd(){
        SimpleModel chara = m_Live2DCharacters[(int)Live2DCharaType.OnyankoPon].GetComponent<SimpleModel>();
		chara.DanceStop ();
	}
}
