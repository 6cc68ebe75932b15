// Stand-in for the Unity engine: UnityEngine.TouchScreenKeyboard (the typed text is what the host set in Host.TypedText).
namespace UnityEngine
{
	public class TouchScreenKeyboard
	{
		string m_Text;
		bool m_Active;

		TouchScreenKeyboard(string text) { m_Text = text ?? ""; m_Active = true; }

		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType = TouchScreenKeyboardType.Default, bool autocorrection = true, bool multiline = false, bool secure = false, bool alert = false, string textPlaceholder = "")
		{
			return new TouchScreenKeyboard(text);
		}

		public string text { get { return Host.TypedText ?? m_Text; } set { m_Text = value ?? ""; } }
		public bool done { get { return Host.TypedText != null; } }
	}
}
