using UnityEngine;

/// <summary>
/// Shows the stars that the saved score of a level earns against that level's star scores.
/// </summary>
public class ScoreStarFromMemory : MonoBehaviour {

	public int level;

	[SerializeField]
	GameObject[] m_stars = new GameObject[0];

	public void Resresh() {
		int count = GetStarCount();
		for (int i = 0; i < m_stars.Length; i++) {
			m_stars[i].SetActive(i < count);
		}
	}

	int GetStarCount() {
		int score = ProfileAssistant.main.local_profile.GetScore(level);
		if (score <= 0 || level < 0 || level >= Level.all.Count) {
			return 0;
		}

		Level data = Level.all[level];
		if (score >= data.thirdStarScore) {
			return 3;
		}
		if (score >= data.secondStarScore) {
			return 2;
		}
		if (score >= data.firstStarScore) {
			return 1;
		}
		return 0;
	}
}
