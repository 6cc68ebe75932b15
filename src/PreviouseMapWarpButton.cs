/*
 * A sprite button that sorts by height, faces the map camera, and on click asks MapAssistant to go
 * back one map.
 */
using UnityEngine;

public class PreviouseMapWarpButton : MonoBehaviour
{

		// Use this for initialization
		void Start ()
		{
				Transform t = transform.Find ("BG");
				SpriteRenderer bg = t.GetComponent<SpriteRenderer> ();
				// Lower y gives a higher sorting order, so lower buttons draw in front.
				SortingLayer.SortingLayerY (transform.position, bg);
				ResetLevelButtonRotate ();
		}

		public void ResetLevelButtonRotate ()
		{
				Transform cameraTrans = LevelMap.mapCamera.transform;
				transform.rotation = cameraTrans.rotation;
		}

		public void OnMouseDown ()
		{
				MapAssistant.main.PreviouseMap ();
		}
}
