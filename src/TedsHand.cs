/*
 * Shows a hint hand for a suggested move, then makes that swap. The coroutine orders the two chips
 * to match the mix pair, finds the straight side between them, places and rotates the hand at the
 * first chip, swaps after half a second, and destroys itself once the animation stops.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using Utils = Berry.Utils;

public class TedsHand : MonoBehaviour
{
	public Animation hand;

	public void Play(SessionAssistant.Move move)
	{
		StartCoroutine(PlayRoutine(move));
	}

	IEnumerator PlayRoutine(SessionAssistant.Move move)
	{
		hand.gameObject.SetActive(false);

		Chip chipA = Slot.all[move.from].chip;
		Chip chipB = Slot.all[move.to].chip;
        var mix = SessionAssistant.Mix.FindMix(chipA.chipType, chipB.chipType);
        if(mix != null)
        {
            // Roles are swapped so chipA holds the mix pair's first type, making the hand start
            // from it.
            if(mix.pair.a != chipA.chipType)
            {
                Debug.Log("!!!!!!!!!!!!!");
                chipA = Slot.all[move.to].chip;
                chipB = Slot.all[move.from].chip;
            }                     
        }

		// If the chips are not straight neighbours, side stays Null and rotation stays zero, as
		// for Bottom.
		Utils.Side side = Utils.Side.Null;
		var delta = chipB.slot.coord - chipA.slot.coord;
		foreach(var s in Utils.Utils.straightSides)
		{
			if(delta == Utils.Utils.SideOffset(s))
			{
				side = s;
				break;
			}
		}

		Vector3 rotation = Vector3.zero;

		switch(side)
		{
			case Utils.Side.Bottom:	rotation.z = 0f;	break;
			case Utils.Side.Left:	rotation.z = -90f;	break;
			case Utils.Side.Top:	rotation.z = 180f;	break;
			case Utils.Side.Right:	rotation.z = 90f;	break;			
		}

		hand.gameObject.SetActive(true);
		hand.transform.position = chipA.slot.transform.position;
		hand.transform.eulerAngles = rotation;
		hand.Play();

		yield return new WaitForSeconds(0.5f);

		SessionAssistant.main.SwapByPlayer(chipA, chipB, true, true);

		while(hand.isPlaying)
		{
			yield return 0;
		}

		Destroy(gameObject);
	}
}
