/// <summary>
/// How a level runs out: a count of moves or a number of seconds.
/// </summary>
public enum Limitation
{
	Moves,
	Time
}
