/*
 * Fits the field background to the screen, using the static background sprite if one is set. It
 * compares the texture's aspect ratio with the screen's and stretches the rect 600 units past both
 * edges on the axis where the image is relatively longer. It reruns on every screen resize.
 */
using UnityEngine;

using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class FieldBackground : MonoBehaviour 
{
    private Image image;

    public static Sprite background;

    void Awake()
    {
        this.image = this.GetComponent<Image>();
        UIAssistant.onScreenResize += this.LoadBackground;
    }

    void OnEnable()
    {
        this.LoadBackground();
    }

    void LoadBackground()
    {
        if ( FieldBackground.background != null ) this.image.sprite = FieldBackground.background;

        Texture2D tex = this.image.sprite.texture;

        float a = 1f * tex.width / tex.height;
        float b = 1f * Screen.width / Screen.height;

        RectTransform rect = this.transform as RectTransform;

        // Example: a 2048×1024 texture gives a=2, and a 16:9 screen gives b≈1.78, so a>b and the
        // rect widens horizontally.
        if ( a > b )
        {
            rect.offsetMin = new Vector2(-600, 0);
            rect.offsetMax = new Vector2(600, 0);
        }
        else
        {
            rect.offsetMin = new Vector2(0, -600);
            rect.offsetMax = new Vector2(0, 600);
        }
    }
}
