/// <summary>
/// The way an Amida character turns at a switch point.
/// </summary>
public enum SwitchType
{
	Right,
	Left,
}
