/*
 * Runs UltraColorMix on the target for that mix name, then hides the target whatever the name.
 */
using UnityEngine;

public class MixColorBomb : PowerUpItem {

	private UltraColorBomb m_UltraColorBomb;
	
	// Use this for initialization
	void Start () {
		m_UltraColorBomb = GetComponent<UltraColorBomb>();
	}
	
	public override void MixPowerAction (string _mixName, Chip _target)
	{
		switch(_mixName)
		{
		case "UltraColorMix":
			Debug.Log("MixColor");
			m_UltraColorBomb.UltraColorMix(_target);
			break;
		}

		_target.HideChip(false);
	}
}
