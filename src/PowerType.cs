/// <summary>
/// What a room item boosts. The value indexes RoomItemPowerAssistant's lists: move count first, then score.
/// </summary>
public enum PowerType
{
	MOVE = 0,
	SCORE = 1,
}
