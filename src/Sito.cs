/// <summary>
/// The six companions. The values are the pick order on the Amida, the salmon lottery index and the
/// "salmon<N>" profile key, so they run 0..5.
/// </summary>
public enum Sito
{
	Otter = 0,
	Turtle = 1,
	Rabbit = 2,
	Axolotl = 3,
	Hammster = 4,
	Sloth = 5,
}
