using UnityEngine;

/// <summary>
/// The jam layer of a slot ("Jam A" is the player's, "Jam B" the opponent's). A chip crushed
/// with a jamType spreads that jam onto its slot.
/// </summary>
public class Jam : MonoBehaviour
{
	public string type;

	public static void JamIt(Slot slot, string jamType)
	{
		if (!slot || string.IsNullOrEmpty(jamType))
			return;
		Jam jam = slot.GetComponentInChildren<Jam>();
		if (!jam)
		{
			GameObject o = new GameObject(jamType);
			o.transform.SetParent(slot.transform);
			o.transform.localPosition = Vector3.zero;
			o.AddComponent<SpriteRenderer>().sortingOrder = -1;
			jam = o.AddComponent<Jam>();
		}
		jam.type = jamType;
		jam.name = jamType;
	}

	public static string GetType(Slot slot)
	{
		if (!slot)
			return "";
		Jam jam = slot.GetComponentInChildren<Jam>();
		return jam ? jam.type : "";
	}
}
