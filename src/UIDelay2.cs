/*
 * Holds a tween for delayDuration seconds and then plays it in reverse. StartDelay arms the timer
 * only while a loop cycle remains. With loopCycle starting at 1, the first call arms the timer and
 * the second call deactivates the object.
 */
using UnityEngine;

public class UIDelay2 : MonoBehaviour
{

    public float delayDuration;
    public UITweener uiTween;
    public float delayCount;
    private int loopCycle = 1;
    private bool isDelay;

    void Update()
    {
        if (isDelay)
        {
            delayCount -= Time.deltaTime;

            if (delayCount <= 0)
            {
                isDelay = false;
                uiTween.PlayReverse();
            }
        }
    }

    public void StartDelay()
    {
        if (!CheckCycle()) {
            gameObject.SetActive(false);
        } else {
            isDelay = true;
            delayCount = delayDuration;
        }
    }

    private bool CheckCycle() {
        loopCycle--;
        if (loopCycle < 0) {
            return false;
        }
        return true;
    }
}
