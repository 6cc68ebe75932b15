/// <summary>
/// One level as the level file gives it. cells holds a token a cell, row by row from the bottom:
/// "-" no slot, "." a chip of any colour, "0".."5" a chip of that colour, "S" sugar, "A"/"C"
/// with a level digit an apple or cherry block; after it "b" branch, "j" jelly ("J" two layers),
/// "m" jam A, "n" jam B. A calm level refills with chips that make no line of three (the
/// tutorials' levels, whose shown moves must not be spoilt).
/// </summary>
public class LevelProfile
{
	public static LevelProfile main;

	public int level;
	public bool cherry;
	public int width = 7;
	public int height = 7;
	public int colorCount = 4;
	public int firstStarScore = 300;
	public int secondStarScore = 600;
	public int thirdStarScore = 900;
	public FieldTarget target = FieldTarget.None;
	public Limitation limitation = Limitation.Moves;
	public int moveCount = 20;
	public int duration = 60;
	public int sugarCount;
	public bool calmRefill;
	public int[] countOfEachTargetCount = new int[6];
	public string[] cells = new string[0];

	public string GetCell(int x, int y)
	{
		int i = y * width + x;
		if (x < 0 || y < 0 || x >= width || y >= height || i >= cells.Length)
			return "-";
		return cells[i];
	}

	public LevelProfile GetClone()
	{
		LevelProfile clone = (LevelProfile)MemberwiseClone();
		clone.countOfEachTargetCount = (int[])countOfEachTargetCount.Clone();
		clone.cells = (string[])cells.Clone();
		return clone;
	}
}
