/// <summary>
/// One row of a fortune table: a cell per companion, each "item;day;comment".
/// </summary>
public class FortuneBase : MasterBase
{
	public string Hamster { get; set; }
	public string Otter { get; set; }
	public string Turtle { get; set; }
	public string Rabbit { get; set; }
	public string Axolotl { get; set; }
	public string Sloth { get; set; }
}
