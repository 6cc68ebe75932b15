/// <summary>
/// Strength of a room item's power. The value indexes the lists of RoomItemPowerAssistant.
/// </summary>
public enum PowerLevel
{
	LEVEL_1 = 0,
	LEVEL_2 = 1,
	LEVEL_3 = 2,
	LEVEL_4 = 3,
	LEVEL_5 = 4,
}
