using System.Collections;

/// <summary>
/// A tutorial stage the session starts on its level.
/// </summary>
public interface TutorialEvent
{
	IEnumerator TutorialEvent();
	int GetLevel();
}
