using UnityEngine;

/// <summary>
/// The fortune rows of one rank, read from Resources/Fortune/&lt;FortuneType&gt;.csv.
/// </summary>
public class FortuneBaseTable : MasterTableBase<FortuneBase>
{
	private const string FOLDER = "Fortune/";

	private FortuneType m_type;

	public FortuneBaseTable(FortuneType _type)
	{
		m_type = _type;
	}

	public void Load()
	{
		Load(Resources.Load<TextAsset>(FOLDER + m_type.ToString()));
	}
}
