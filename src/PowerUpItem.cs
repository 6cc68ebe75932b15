/*
 * Base for mix power-ups; MixPowerAction does nothing unless a subclass overrides it.
 */
using UnityEngine;

public class PowerUpItem : MonoBehaviour {

	public virtual void MixPowerAction(string _mixName , Chip _target)
	{

	}
}
