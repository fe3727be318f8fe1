/*
 * Pressing P skips straight into play. It deactivates each listed object, enables each listed
 * UIDelay's position tween, refreshes the score text and starts CinematicController's StartGame
 * coroutine by name.
 */
using UnityEngine;
using System.Collections.Generic;

public class _PlayShortCut : MonoBehaviour
{
    public List<GameObject> disableObject;
    public List<UIDelay> enablingTween;

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.P))
        {
            foreach (GameObject obj in disableObject)
            {
                obj.SetActive(false);
            }
            foreach (UIDelay obj in enablingTween)
            {
                obj.EnablingTween();
            }
            PlayerController.instance.SetTextScore();
            CinematicController.instance.StartCoroutine("StartGame");
        }
    }
}
