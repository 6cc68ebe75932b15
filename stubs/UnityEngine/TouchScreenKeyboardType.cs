// Stand-in for the Unity engine: UnityEngine.TouchScreenKeyboardType.
namespace UnityEngine
{
	public enum TouchScreenKeyboardType
	{
		Default = 0
	}
}
