/*
 * Flashes a sprite. While the static isBright flag is set, the sprite's colour eases toward opaque
 * white each frame. Once it is close, the colour snaps to transparent white and the flag is
 * cleared for every UIColor.
 */
using UnityEngine;

public class UIColor : MonoBehaviour
{
    public UISprite bright;
    private Color brightColor = new Color(1, 1, 1, 1);
    private Color defaultColor = new Color(1, 1, 1, 0);
    public static bool isBright;

    void Start()
    {
        bright = GetComponent<UISprite>();
    }

    void Update()
    {
        if (isBright)
        {
            bright.color = Color.Lerp(bright.color, brightColor, Time.deltaTime * 12);

            if (Mathf.DeltaAngle(bright.color.a, brightColor.a) < 0.005f)
            {
                isBright = false;
                bright.color = defaultColor;
            }
        }
    }
}
