using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Tuning shared by the board: the chips' fall acceleration and the combo praise lines.
/// </summary>
public class ProjectParameters : MonoBehaviour
{
	public static ProjectParameters main;

	public float chip_accele = 0f;
	public List<ComboFeedback.Feedback> feedbacks = new List<ComboFeedback.Feedback>();

	void Awake()
	{
		main = this;
	}
}
