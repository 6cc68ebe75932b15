/*
 * A world-space sprite button that sorts by height, faces the map camera, and on click asks
 * MapAssistant to advance, passing the level that must be reached first.
 */
using UnityEngine;

public class NextMapWarpButton : MonoBehaviour
{

		[SerializeField]
		int m_unlock_level = 0;

		void Start ()
		{
				Transform t = transform.Find ("BG");
				SpriteRenderer bg = t.GetComponent<SpriteRenderer> ();
				SortingLayer.SortingLayerY (transform.position, bg);
				ResetLevelButtonRotate ();
		}

		public void ResetLevelButtonRotate ()
		{
				Transform cameraTrans = LevelMap.mapCamera.transform;
				// Copies the map camera's rotation so the button faces it.
				transform.rotation = cameraTrans.rotation;
		}

		// Map UI set;
		public void SetUnlockLevel (int _level)
		{
				m_unlock_level = _level;
		}

		public void OnMouseDown ()
		{
				MapAssistant.main.NextMap (m_unlock_level);
		}
}
