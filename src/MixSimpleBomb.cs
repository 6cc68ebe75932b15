/*
 * On "SimpleMix" runs this object's SimpleBomb against the target; every call then hides the
 * target.
 */
using UnityEngine;

public class MixSimpleBomb : PowerUpItem {

	private SimpleBomb m_SimpleBomb;
	
	// Use this for initialization
	void Start () {
		m_SimpleBomb = GetComponent<SimpleBomb>();
	}
	
	public override void MixPowerAction (string _mixName, Chip _target)
	{
		switch(_mixName)
		{
		case "SimpleMix":
			Debug.Log("MixSimpleSimple");
			m_SimpleBomb.SimpleMix(_target);
			break;
		}

		_target.HideChip(false);
	}
}
