namespace Berry.Utils
{
	/// <summary>
	/// The eight directions around a slot; Top is +y (up on the screen).
	/// </summary>
	public enum Side
	{
		Null,
		Top,
		Bottom,
		Right,
		Left,
		TopRight,
		TopLeft,
		BottomRight,
		BottomLeft
	}
}
