// Stand-in for the Unity engine: UnityEngine.Sprite (a blank placeholder over a blank texture).
namespace UnityEngine
{
	public sealed class Sprite : Object
	{
		Texture2D m_Texture;
		Rect m_Rect;
		Vector2 m_Pivot;
		float m_PixelsPerUnit = 100f;

		public Sprite() : this(new Texture2D(100, 100)) { }

		Sprite(Texture2D texture)
		{
			m_Texture = texture;
			m_Rect = new Rect(0f, 0f, texture.width, texture.height);
			m_Pivot = new Vector2(texture.width / 2f, texture.height / 2f);
		}

		public Texture2D texture { get { return m_Texture; } }

		/// <summary>
		/// Unity rejects a rect outside the texture; this stub doesn't check it.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
		{
			Sprite s = new Sprite(texture);
			s.m_Rect = rect;
			s.m_Pivot = new Vector2(rect.width * pivot.x, rect.height * pivot.y);
			s.m_PixelsPerUnit = pixelsPerUnit;
			return s;
		}
	}
}
