// Stand-in for the Unity engine: UnityEngine.TextMesh.
namespace UnityEngine
{
	public sealed class TextMesh : Component
	{
		string m_Text = "";
		Color m_Color = Color.white;
		int m_FontSize;
		float m_CharacterSize = 1f;

		public string text { get { return m_Text; } set { m_Text = value ?? ""; } }
		public Color color { get { return m_Color; } set { m_Color = value; } }
		public int fontSize { get { return m_FontSize; } set { m_FontSize = value; } }
		public float characterSize { get { return m_CharacterSize; } set { m_CharacterSize = value; } }
		public Font font { get; set; }
	}
}
