/*
 * Scrolls a RawImage's UV rect sideways by scrollSpeedX every frame. The offset goes back to 0
 * after it passes 1, so at 0.01 one cycle takes about 101 frames.
 */
using UnityEngine;
using UnityEngine.UI;

public class LabelScroll : MonoBehaviour
{
   private RawImage rawImage;

    private float xRect;
    [SerializeField]
    private float scrollSpeedX = 0.01f;
    [SerializeField]
    private float scrollSpeedY = 0.01f;

    void Start()
    {
        rawImage = this.GetComponent<RawImage>();
    }

    void Update()
    {
        xRect += scrollSpeedX;

        // The speed is added per frame, not scaled by time, so the scroll rate follows the frame
        // rate.
        rawImage.uvRect = new Rect(xRect, 0.0f, 1.0f, 1.0f);

        if(xRect > 1.0f)
        {
            xRect = 0.0f;
        }
    }

}
