// Stand-in for the Unity engine: UnityEngine.SocialPlatforms.ISocialPlatform (nothing of it is used; the namespace must exist).
namespace UnityEngine.SocialPlatforms
{
	public interface ISocialPlatform
	{
	}
}
