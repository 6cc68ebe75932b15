/// <summary>
/// The Live2D characters, in the order of Live2DAssistant.m_Live2DCharacters.
/// </summary>
public enum Live2DCharaType
{
	OnyankoPon = 0,
}
