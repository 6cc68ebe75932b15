/// <summary>
/// What a level asks for. None: reach the first star score. Jelly: clear every jelly. Block: break
/// every apple and cherry. Color: collect the counted chips of each colour. Sugar: bring every sugar
/// down. Jam: spread jam over every slot. Duel: cover more slots with jam A than jam B.
/// </summary>
public enum FieldTarget
{
	None,
	Jelly,
	Block,
	Color,
	Sugar,
	Jam,
	Duel
}
