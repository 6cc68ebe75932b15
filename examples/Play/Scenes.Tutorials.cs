using System;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// The tutorials: TutorialAssistant with a prefab for each stage and the level that stage
	/// teaches, and the TutorialManager with its mask. The Field page gives the rest: the slots,
	/// the buttons, the TutorialCamera and the waves.
	/// </summary>
	static partial void BuildTutorials()
	{
		Type[] stages = { typeof(TutorialStage1), typeof(TutorialStage2), typeof(TutorialStage4), typeof(TutorialStage5),
			typeof(TutorialStage8), typeof(TutorialStage10), typeof(TutorialStage11), typeof(TutorialStage13),
			typeof(TutorialStage19), typeof(TutorialStage21), typeof(TutorialStage31), typeof(TutorialStage41),
			typeof(TutorialStage51), typeof(TutorialStage61) };
		int[] levels = { 1, 2, 4, 5, 8, 10, 11, 13, 19, 21, 31, 41, 51, 61 };
		GameObject[] prefabs = new GameObject[stages.Length];
		for (int i = 0; i < stages.Length; i++)
		{
			prefabs[i] = TutorialPrefab(stages[i], levels[i]);
		}
		TutorialAssistant assistant = Add<TutorialAssistant>("Tutorial");
		assistant.m_TutorialObject = prefabs;
		assistant.m_TutorialStageNumber = levels;
		Set(Add<TutorialManager>("Tutorial"), "m_maskSeat", Add<SpriteRenderer>("Tutorial/MaskSeat"));
	}

	/// <summary>The stage's canvas: its Animator, the balloon text and the finger, which is shown from the start.</summary>
	static GameObject TutorialPrefab(Type stage, int level)
	{
		string path = "Prefabs/" + stage.Name;
		GameObject root = Go(path);
		root.AddComponent<Canvas>();
		root.AddComponent<Animator>();
		Component component = root.AddComponent(stage);
		Set(component, "m_Level", level);
		Set(component, "m_Text", Label(path + "/Balloon/Text"));
		Set(component, "m_FingerAnim", Add<Animator>(path + "/Finger"));
		root.AddComponent<TutorialClips>();
		return Host.MakePrefab(root);
	}

	/// <summary>
	/// The host's stand-in for a tutorial's balloon clips. Each "Next" trigger starts a balloon.
	/// Each time its clip ends, the clip's animation event calls the stage's NextAction, but not
	/// while the balloon points at a move or a booster for the player to make. The session, a
	/// booster button or a booster holds the stage's action then.
	/// </summary>
	class TutorialClips : MonoBehaviour
	{
		const float CLIP = 2f;

		Animator m_Anim;
		float m_Time = -1f;

		void Awake()
		{
			m_Anim = GetComponent<Animator>();
		}

		void Update()
		{
			if (m_Anim.IsTriggerSet("Next"))
			{
				m_Anim.ResetTrigger("Next");
				m_Time = 0f;
			}
			if (m_Time < 0f)
				return;
			m_Time += Time.deltaTime;
			if (m_Time < CLIP)
				return;
			m_Time -= CLIP;
			if (!PointsAtAction())
				SendMessage("NextAction");
		}

		static bool PointsAtAction()
		{
			foreach (TutorialEventObject o in FindObjectsOfType<TutorialEventObject>())
				if (o.m_TutorialAction != null)
					return true;
			return false;
		}
	}
}
