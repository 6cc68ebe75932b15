/// <summary>
/// Fortune ranks from best to worst. The value is the Amida goal number and picks the CSV table.
/// </summary>
public enum FortuneType
{
	first = 0,
	second = 1,
	third = 2,
	forth = 3,
	fifth = 4,
	sixth = 5,
}
