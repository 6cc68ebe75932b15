using UnityEngine;

/// <summary>
/// The host's part of the map pages' panels: the map's world objects are on screen, and awake,
/// only while one of the map pages is shown.
/// </summary>
public class MapView : MonoBehaviour
{
	public GameObject map;
	public GameObject[] pages = new GameObject[0];

	void LateUpdate()
	{
		bool shown = System.Array.Exists(pages, page => page.activeSelf);
		if (map.activeSelf != shown)
		{
			map.SetActive(shown);
		}
	}
}
