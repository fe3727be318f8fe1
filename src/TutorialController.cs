/*
 * Runs the first-run tutorial that teaches left and right taps before normal play. A run counts as
 * first when the First preference is missing, and in that case Awake disables the pause button.
 * ActivateTutorial reads the queue entry at tutorialMovementCounter to point the hand cursor at
 * one side and mask the other. DeactivateTutorial advances the counter until all steps are done
 * and then shows the full mask. SetReadySprite then shows Ready, SetGoSprite shows Go a second
 * later, stores First and re-enables all three buttons. The static methods act through instance,
 * so Awake must have run before any of them is called.
 */
using UnityEngine;
using System.Collections;

public class TutorialController : MonoBehaviour
{
    public static TutorialController instance;
    public TweenPosition tweenPosition;
    public UISprite readyGoSprite;
    public UISprite leftMask;
    public UISprite rightMask;
    public UISprite handCursor;
    public GameObject fullMask;
    public GameObject tapLabel;
    public GameObject continueLabel;
    public UIButton leftButton;
    public UIButton rightButton;
    public UIButton pauseButton;

    /// <summary>
    /// Local X that the cursor, its tween endpoints and the tap label move to for each side.
    /// </summary>
    public static float leftPosition = -355.0f;
    public static float rightPosition = 355.0f;
    private static Vector3 tempPosition;

    public static bool isFirst;

    public static uint tutorialMovementCounter;
    /// <summary>
    /// Number of guided steps, equal to the five entries in tutorialQueuePosition.
    /// </summary>
    public static uint tutorialQueueCounter = 5;
    public static int tutorialQueueIndex;
    /// <summary>
    /// An entry of 1 guides to the left button and -1 to the right; TutorialPosition walks the same
    /// array with its own index.
    /// </summary>
    public static int[] tutorialQueuePosition = new int[] { -1, 1, 1, -1, -1 };

    void Awake()
    {
        instance = this;
        isFirst = PlayerPrefs.HasKey("First") ? false : true;
        if (isFirst)
        {
            pauseButton.isEnabled = false;
        }
    }

    public static void ActivateTutorial() {
        if (tutorialQueuePosition[tutorialMovementCounter] == 1)
        {
            CursorToLeft();
        }
        else
        {
            CursorToRight();
        }

        instance.tweenPosition.enabled = true;
        instance.handCursor.gameObject.SetActive(true);
        instance.tapLabel.SetActive(true);
    }

    public static void DeactivateTutorial()
    {
        // The counter is incremented before the test, so with tutorialQueueCounter at 5 the fifth
        // call ends the tutorial.
        tutorialMovementCounter++;
        if (tutorialMovementCounter == tutorialQueueCounter)
        {
            isFirst = false;
            instance.handCursor.gameObject.SetActive(false);
            instance.tapLabel.SetActive(false);
            instance.leftMask.gameObject.SetActive(false);
            instance.rightMask.gameObject.SetActive(false);
            instance.fullMask.SetActive(true);
            // The coroutine is started by name, so the method must keep the name ActivateFullMask.
            instance.StartCoroutine("ActivateFullMask");
        }
    }

    public static void CursorToLeft()
    {
        instance.handCursor.flip = UISprite.Flip.Horizontally;

        // Vector3 is a struct, so each endpoint is copied out, its X is changed and the copy is
        // written back; the tween's Y values stay as they were. The transform is also placed at
        // the from point, so the cursor starts there without a jump.
        tempPosition = instance.tweenPosition.from;
        tempPosition.x = leftPosition;
        instance.tweenPosition.from = tempPosition;
        instance.tweenPosition.transform.localPosition = tempPosition;
        
        tempPosition = instance.tapLabel.transform.localPosition;
        tempPosition.x = leftPosition;
        instance.tapLabel.transform.localPosition = tempPosition;

        tempPosition = instance.tweenPosition.to;
        tempPosition.x = leftPosition;
        instance.tweenPosition.to = tempPosition;

        // Only the guided button stays enabled, and the other side is covered by its mask.
        instance.leftButton.isEnabled = true;
        instance.rightMask.gameObject.SetActive(true);

        instance.rightButton.isEnabled = false;
        instance.leftMask.gameObject.SetActive(false);
    }

    public static void CursorToRight()
    {
        instance.handCursor.flip = UISprite.Flip.Nothing;

        tempPosition = instance.tweenPosition.from;
        tempPosition.x = rightPosition;
        instance.tweenPosition.from = tempPosition;
        instance.tweenPosition.transform.localPosition = tempPosition;

        tempPosition = instance.tapLabel.transform.localPosition;
        tempPosition.x = rightPosition;
        instance.tapLabel.transform.localPosition = tempPosition;

        tempPosition = instance.tweenPosition.to;
        tempPosition.x = rightPosition;
        instance.tweenPosition.to = tempPosition;

        instance.leftButton.isEnabled = false;
        instance.rightMask.gameObject.SetActive(false);

        instance.rightButton.isEnabled = true;
        instance.leftMask.gameObject.SetActive(true);
    }

    IEnumerator ActivateFullMask()
    {
        yield return new WaitForSeconds(1.0f);
        // The mask's button is enabled only after the one second wait, so it cannot be pressed
        // during that time.
        fullMask.transform.Find("Mask").GetComponent<UIButton>().enabled = true;
        continueLabel.SetActive(true);
    }

    public void SetReadySprite()
    {
        fullMask.SetActive(false);

        instance.readyGoSprite.enabled = true;
        // Each sprite gets its own size: 658 by 130 for Ready and 580 by 206 for Go.
        instance.readyGoSprite.SetDimensions(658, 130);
        instance.readyGoSprite.spriteName = "Start-Ready";
        instance.readyGoSprite.gameObject.SetActive(true);

        // Invoke finds SetGoSprite by name and calls it one second later.
        Invoke("SetGoSprite", 1.0f);
    }

    void SetGoSprite()
    {
        instance.readyGoSprite.SetDimensions(580, 206);
        instance.readyGoSprite.spriteName = "Start-Go";
        StartCoroutine(PlayerController.instance.Hide(instance.readyGoSprite.gameObject));
        // Storing First makes Awake treat every later run as not first.
        PlayerPrefs.SetInt("First", 1);

        leftButton.isEnabled = true;
        rightButton.isEnabled = true;
        pauseButton.isEnabled = true;
    }

    public float TutorialPosition()
    {
        // Returns the current entry and then advances the index, e.g. the first call gives -1 and
        // the second gives 1.
        float temp = tutorialQueuePosition[tutorialQueueIndex];
        tutorialQueueIndex++;
        return temp;
    }
}
