using UnityEngine;

/// <summary>
/// The level targets for which the object it sits on is shown.
/// </summary>
public class ModeMask : MonoBehaviour
{
	public FieldTarget[] visibleMask;
}
