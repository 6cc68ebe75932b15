/*
 * Orders renderers by height: a lower y gives a higher sortingOrder, so the renderer draws in
 * front.
 */
using UnityEngine;


public static class SortingLayer
{
		public static void SortingLayerY (Vector3 _pos, Renderer _sprite, int _offset = 0)
		{
				_sprite.sortingOrder = (int)(-_pos.y) + _offset;
		}
}
