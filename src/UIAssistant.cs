using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows one page at a time: the CPanel children of this object named as the page.
/// A page shown from another records it, so Back returns to it; AddPageHistory names the page
/// that the next shown page returns to instead.
/// </summary>
public class UIAssistant : MonoBehaviour
{
	public static UIAssistant main;

	public static event Action onScreenResize;

	[SerializeField]
	private string m_DefaultPage = "LevelList";

	private string m_CurrentPage;
	private string m_RecordedPage;
	private List<string> m_History = new List<string>();
	private int m_ScreenWidth;
	private int m_ScreenHeight;

	void Awake()
	{
		main = this;
		CPanel.uiAnimation = 0;
		m_ScreenWidth = Screen.width;
		m_ScreenHeight = Screen.height;
	}

	void Start()
	{
		if (m_CurrentPage == null && !string.IsNullOrEmpty(m_DefaultPage))
		{
			ShowPage(m_DefaultPage);
		}
	}

	void Update()
	{
		if (Screen.width == m_ScreenWidth && Screen.height == m_ScreenHeight)
		{
			return;
		}
		m_ScreenWidth = Screen.width;
		m_ScreenHeight = Screen.height;
		if (onScreenResize == null)
		{
			return;
		}
		foreach (Action listener in onScreenResize.GetInvocationList())
		{
			// Listeners of a scene that is gone are dropped.
			UnityEngine.Object owner = listener.Target as UnityEngine.Object;
			if (listener.Target is UnityEngine.Object && !owner)
			{
				onScreenResize -= (Action)listener;
				continue;
			}
			listener();
		}
	}

	public void ShowPage(string page)
	{
		if (!HasPage(page))
		{
			Debug.LogError("UIAssistant: no page " + page);
			return;
		}
		if (page != m_CurrentPage)
		{
			string from = m_RecordedPage != null ? m_RecordedPage : m_CurrentPage;
			m_RecordedPage = null;
			int index = m_History.IndexOf(page);
			if (index >= 0)
			{
				m_History.RemoveRange(index, m_History.Count - index);
			}
			else if (from != null && from != page)
			{
				AddToHistory(from);
			}
		}
		SetPage(page);
	}

	public void AddPageHistory(string page)
	{
		m_RecordedPage = page;
	}

	/// <summary>Close buttons: back to the page recorded for the shown one, else the default page.</summary>
	public void Back()
	{
		string page = m_DefaultPage;
		if (m_History.Count > 0)
		{
			page = m_History[m_History.Count - 1];
			m_History.RemoveAt(m_History.Count - 1);
		}
		m_RecordedPage = null;
		if (page != null && HasPage(page))
		{
			SetPage(page);
		}
	}

	void AddToHistory(string page)
	{
		int index = m_History.IndexOf(page);
		if (index >= 0)
		{
			m_History.RemoveRange(index, m_History.Count - index);
		}
		m_History.Add(page);
	}

	bool HasPage(string page)
	{
		foreach (Transform child in transform)
		{
			if (child.name == page && child.GetComponent<CPanel>() != null)
			{
				return true;
			}
		}
		return false;
	}

	void SetPage(string page)
	{
		m_CurrentPage = page;
		// Hide first, so the shown page's scripts never see another page still up.
		List<CPanel> shown = new List<CPanel>();
		foreach (Transform child in transform)
		{
			CPanel panel = child.GetComponent<CPanel>();
			if (panel == null)
			{
				continue;
			}
			if (child.name == page)
			{
				shown.Add(panel);
			}
			else
			{
				panel.SetVisible(false);
			}
		}
		foreach (CPanel panel in shown)
		{
			panel.SetVisible(true);
		}
	}
}
