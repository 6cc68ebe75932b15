/*
 * Singleton that switches the level map forward or back while a loading page shows, waits one
 * second, then shows the level list page. Moving forward requires the player's current level to
 * have reached the given unlock level.
 */
using UnityEngine;
using System.Collections;

public class MapAssistant : MonoBehaviour
{
		public static MapAssistant main = null;

		int step = 0;

		void Awake ()
		{
				main = this;
		}

		public void NextMap (int _unlocklevel)
		{
				// Example: unlock level 10 with current level 9 returns without loading anything.
				if (ProfileAssistant.main.local_profile.current_level < _unlocklevel) {
						return;
				}

				StartCoroutine (Next ());
		}

		IEnumerator Next ()
		{
				UIAssistant.main.ShowPage ("Loading");

				if (CPanel.uiAnimation > 0) {
						yield return null;
				}

				step = 0;
				LevelList.main.NextMap ();
				if (step <= 0) {
						step++;
						yield return new WaitForSeconds (1f);
				}
				UIAssistant.main.ShowPage ("LevelList");
		}

		public void PreviouseMap ()
		{
				UIAssistant.main.ShowPage ("MapLoading");
				step = 0;
				StartCoroutine (Previouse ());
		}

		IEnumerator Previouse ()
		{
				LevelList.main.PreviouseMap ();

				if (step <= 0) {
						step++;
						yield return new WaitForSeconds (1f);
				}
				UIAssistant.main.ShowPage ("LevelListUI");
		}
}
