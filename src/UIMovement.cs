/*
 * Slides a UI element out to a target and back, then hides it. SetSpriteMovement shows the object
 * and places the target 70 units beyond the sprite's width to the right, e.g. a start X of 10 with
 * width 100 gives 180. On reaching nextPosition, the element waits delayCount seconds and returns
 * to the start at 1.5 times the speed. On getting back, it stops, restores the outward target and
 * deactivates.
 */
using UnityEngine;

public class UIMovement : MonoBehaviour
{
    public bool isMove;
    private Vector2 startPosition;
    public Vector2 nextPosition;
    public Vector2 targetPosition;
    public float delayCount;
    public float speed;
    public float speedMultiplier;
    private float timerCount;

    void Start()
    {
        
    }

    void Update()
    {
        if (timerCount > 0) {
            timerCount -= Time.deltaTime;
            return;
        }

        if (isMove)
        {
            transform.localPosition = Vector3.Lerp(transform.localPosition, targetPosition, Time.deltaTime * speed * speedMultiplier);
            // Lerping by a fraction of the remaining distance never lands exactly, so arrival
            // means coming within 0.1.
            if (Vector2.Distance(transform.localPosition, targetPosition) < 0.1f) 
            {
                if (targetPosition == nextPosition)
                {
                    targetPosition = startPosition;
                    timerCount = delayCount;
                    speedMultiplier = 1.5f;
                }
                else
                {
                    isMove = false;
                    targetPosition = nextPosition;
                    gameObject.SetActive(false);
                }
            }
        }
    }

    public void SetMovement() {
        startPosition = transform.localPosition;
        isMove = true;
        speedMultiplier = 1f;
    }

    public void SetSpriteMovement(UISprite s)
    {
        gameObject.SetActive(true);
        startPosition = transform.localPosition;
        nextPosition = targetPosition = new Vector2(startPosition.x + s.width + 70f, startPosition.y);
        isMove = true;
        speedMultiplier = 1f;
    }
}
