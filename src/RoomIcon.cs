/*
 * Room entrance icon on the menu. It becomes usable once the player's current level passes 4, and
 * it plays its animation and shows NewText while any item in any type is still unchecked. Clicking
 * it enters the room. At level 4 or below, Start begins the room tutorial and disables the icon;
 * past that level, Update re-enables it every frame.
 */
using UnityEngine;
using System.Linq;

using Room;

public class RoomIcon : MonoBehaviour
{

		Animation m_anim;

		[SerializeField]
		string m_animName = "none";

		[SerializeField]
		Animator m_tutorialAnim = null;

		[SerializeField]
		UnityEngine.UI.Image[] m_images;

		[SerializeField]
		UnityEngine.UI.Button m_button;

		[SerializeField]
		GameObject m_newText;

		void Awake ()
		{
				m_anim = GetComponent<Animation> ();
				m_newText = transform.Find ("NewText").gameObject;
		}

		void Start ()
		{
				// First
				m_tutorialAnim.Play ("RoomTutorialEnd");

				// Example: current_level 4 starts the tutorial and hides the icon; at 5, Update
				// enables it.
				if (ProfileAssistant.main.local_profile.current_level <= 4) {
						RoomTutoriAssistant.main.StartTutorial ();

						// Disable room icon
						Disable ();
				}
		}

		void OnEnable ()
		{
				m_tutorialAnim.Play ("RoomTutorialEnd");
		}

		void Update ()
		{
				Animation ();

				if (ProfileAssistant.main.local_profile.current_level > 4) {
						Enable ();
				}
		}

		public void OnClick ()
		{
				RoomAssistant.main.EnterRoom ();
		}

		// if new item exists return true
		bool AnimationDetect ()
		{
				RoomItemContainer container = RoomItemContainer.main;
				// Counts items across all types whose isChecked is 0; any single one keeps the
				// icon animating.
				int count = container.Get ("all").Where ((RoomItem item) => item.Status.isChecked == 0).ToArray ().Length;

				return count > 0;
		}

		public void Animation ()
		{
				if (AnimationDetect () == true) {
						m_anim.Play ();
						m_newText.SetActive (true);
				} else {
						m_anim [m_anim.clip.name].normalizedTime = 0;
						m_anim.Stop ();
						m_newText.SetActive (false);
				}
		}

		void Enable ()
		{
				// show first lesson
				if (RoomTutoriAssistant.main.GetIsFirstRoomTutorial ()) {
						m_tutorialAnim.Play ("RoomTutorialStart");
				}

				foreach (UnityEngine.UI.Image i in m_images) {
						i.enabled = true;
				}
				m_button.enabled = true;
		}

		void Disable ()
		{
				foreach (UnityEngine.UI.Image i in m_images) {
						i.enabled = false;
				}
				m_button.enabled = false;
		}
}
