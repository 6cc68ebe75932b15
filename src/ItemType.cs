/// <summary>
/// What a message box entry holds. The values index item sprites and count arrays, so they run 0..N-1.
/// </summary>
public enum ItemType
{
	cherry = 0,
	diamond = 1,
	treasure = 2,
}
