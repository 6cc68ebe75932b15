// Stand-in for the Unity engine: UnityEngine.AsyncOperation.
namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		internal string m_Scene;
		internal int m_StartFrame;
		float m_Progress;
		bool m_IsDone;
		bool m_AllowSceneActivation = true;

		public bool isDone { get { return m_IsDone; } internal set { m_IsDone = value; } }
		public float progress { get { return m_Progress; } internal set { m_Progress = value; } }
		public bool allowSceneActivation { get { return m_AllowSceneActivation; } set { m_AllowSceneActivation = value; } }
	}
}
