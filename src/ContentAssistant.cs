/*
 * Looks up a prefab by name in cItems, instantiates it and returns the copy or one of its
 * components; an unknown name logs an error and gives null.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Hands out fresh copies of the scene's registered prefabs by name.
/// </summary>
public class ContentAssistant : MonoBehaviour
{
	public static ContentAssistant main;

	public List<GameObject> cItems = new List<GameObject>();

	void Awake()
	{
		main = this;
	}

	public GameObject GetItem(string key)
	{
		GameObject prefab = cItems.Find(x => x != null && x.name == key);
		if (prefab == null)
		{
			Debug.LogError("ContentAssistant: no item " + key);
			return null;
		}
		GameObject item = Instantiate(prefab);
		// Renaming drops the "(Clone)" suffix Instantiate adds.
		item.name = key;
		return item;
	}

	public T GetItem<T>(string key) where T : Component
	{
		GameObject item = GetItem(key);
		if (item == null)
		{
			return null;
		}
		return item.GetComponent<T>();
	}
}
