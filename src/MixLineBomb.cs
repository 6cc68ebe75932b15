/*
 * Routes three mix names to the matching CrossBomb call on this object; the target is hidden
 * afterwards even for an unknown name.
 */
using UnityEngine;

public class MixLineBomb : PowerUpItem {

	private CrossBomb m_CrossBomb;
	
	// Use this for initialization
	void Start () {
		m_CrossBomb = GetComponent<CrossBomb>();
	}
	
	public override void MixPowerAction (string _mixName, Chip _target)
	{
		switch(_mixName)
		{
		case "LineMix":
			m_CrossBomb.LineMix(_target);
			break;
		case "CrossMix":
			m_CrossBomb.CrossMix(_target);
			break;
		case "CrossSimpleMix":
			m_CrossBomb.CrossSimpleMix(_target);
			break;
		}

		_target.HideChip(false);
	}
}
