/*
 * Publishes the field's layout in statics: its rect size, anchored position and the parent's rect
 * size. On enable it becomes main, records these values and asks the camera to recompute for the
 * screen. main falls back to a scene search when it is unset.
 */
using UnityEngine;

using Berry;
using Berry.Utils;
using conv = Berry.Utils.ConvertAssistant;

using UnityEngine.UI;

[RequireComponent(typeof(RectTransform))]
public class FieldArea : MonoBehaviour 
{
	private static FieldArea _main;
	public static FieldArea main { 
		get { if ( !_main ) _main = GameObject.FindObjectOfType<FieldArea>(); return _main; } 
		set { _main = value; } 
	}

    private RectTransform rect;

    public static Vector2 position;
    public static Vector2 size;
    public static Vector2 screen_size;

    void Awake()
    {
		this.rect = this.transform as RectTransform;
		var image = this.GetComponent<Image>();
		// Hides any Image so the area is not drawn.
		if ( image ) image.enabled = false;
    }

    void OnEnable()
    {
        FieldArea.main = this;

        this.UpdateParameters();
        GameCamera.main.OnScreenResize();
    }

    public void UpdateParameters()
    {
        FieldArea.size = this.rect.rect.size;
        FieldArea.position = this.rect.anchoredPosition;

        // The parent must be a RectTransform, or this cast yields null.
        RectTransform parent = this.rect.parent as RectTransform;
        FieldArea.screen_size = parent.rect.size;
    }
}
