/*
 * Pauses and restarts a UI element's position and rotation tweens. Each Counter call adds one to
 * count, and at maxCount the tweens stop. If delayValue is not -1, a delay also starts, and when
 * it ends Update turns the tweens back on. During that delay a rotating element eases toward the
 * identity rotation. CheckCondition runs from Start when isCondition is set, and it enables the
 * position tween only when the coin total is at least 100. The tweens are fetched with
 * GetComponent on each use, so they must sit on this object whenever their flags are set.
 */
using UnityEngine;

public class UIDelay : MonoBehaviour
{
    private float count;
    private float delay;
    public bool isPosition;
    public bool isRotation;
    public bool isCondition;
    public bool isDynamic;

    private bool isDelay;

    public float maxCount;
    public float delayValue;
    public float tweenSpeed;
    public string conditionValue;
    public string tweenType;
    public Vector3 dynamicPositions;
    private TweenPosition tweenPos;
    private Quaternion rotNorm = new Quaternion(0, 0, 0, 1);

    void Awake()
    {
        
    }

    void Start()
    {
        if (isCondition)
        {
            CheckCondition();
        }
    }

    void Update()
    {
        if (isDelay)
        {
            delay -= Time.deltaTime;
            if (isRotation) {
                // Turns at up to 200 degrees per second, so an element rotated 90 degrees is level
                // after about 0.45 seconds if the delay lasts that long.
                transform.rotation = Quaternion.RotateTowards(transform.rotation, rotNorm, Time.deltaTime * 200);
            }
            if (delay <= 0)
            {
                isDelay = false;
                count = 0;
                if (isPosition)
                {
                    transform.GetComponent<TweenPosition>().enabled = true;
                }

                if (isRotation)
                {
                    transform.GetComponent<TweenRotation>().enabled = true;
                }
            }
        }
    }

    void OnEnable()
    {
        count = 0;
        // Enabling the object again resets the count and the delay but leaves isDelay unchanged.
        delay = delayValue;
    }

    public void Counter()
    {
        count++;

        if (isDynamic && isPosition)
        {
            if (tweenSpeed > 0)
            {
                transform.GetComponent<TweenPosition>().duration = tweenSpeed;
            }

            // With isDynamic, each counted call restarts the position tween from dynamicPositions,
            // using tweenSpeed as the duration when it is positive.
            transform.GetComponent<TweenPosition>().from = dynamicPositions;
        }

        if (count >= maxCount)
        {

            // A delayValue of -1 means the tweens are not restarted; an object named Title hides
            // its parent instead.
            if (delayValue != -1)
            {
                delay = delayValue;
                isDelay = true;
			} else if (transform.name == "Title") {
                transform.parent.gameObject.SetActive(false);
			}
			if (isPosition) {
				transform.GetComponent<TweenPosition>().enabled = false;
			}
			if (isRotation) {
				transform.GetComponent<TweenRotation>().enabled = false;
			}
		}
	}

	public void CheckCondition() {
		if (conditionValue == "Coin") {
			// The element is placed at the tween's start point first. With 120 coins the tween is
			// enabled unless a delay is running, and with 50 coins it is switched off.
			transform.localPosition = transform.GetComponent<TweenPosition>().from;
			if (QueueStoreHandler.Coins >= 100) {
				if (tweenType == "Position") {
					isPosition = true;
					if (!isDelay) {
						transform.GetComponent<TweenPosition>().enabled = true;
					}				
				}
			} else {
				if (tweenType == "Position") {
					isPosition = false;
					transform.GetComponent<TweenPosition>().enabled = false;
				}
			}
		}
	}

	public void EnablingTween() {
		if (isPosition) {
			transform.GetComponent<TweenPosition>().enabled = true;
		}
	}
}
