/*
 * Slides the sewer cap sideways when an object named Player enters the trigger, then raises the
 * character inside by one unit. OnTriggerEnter sets the cap's target, and Update moves first the
 * cap and then the character. ResetSewerObstacle puts both back at their saved start positions,
 * and SetSewerPosition records new ones.
 */
using UnityEngine;

public class SewerObstacle : MonoBehaviour {

	/// <summary>
	/// Each Awake overwrites this, so it refers to the most recently awakened instance.
	/// </summary>
	public static SewerObstacle instance;


	GameObject sewerCharacter;
	GameObject sewerCap;

	Vector3 capNewPosition, charNewPosition;
	Vector3 capStartPosition, charStartPosition;

	bool isMoveCap;
	bool isShowUp;


	void Awake ()
	{
		instance = this;

		sewerCharacter = transform.Find ("SewerMan").gameObject;
		sewerCap = transform.Find ("Cap").gameObject;
	}

	private void Start()
	{
		charStartPosition = sewerCharacter.transform.localPosition;
		capStartPosition = sewerCap.transform.localPosition;
	}

	void Update ()
	{
		if(isMoveCap)
		{
			sewerCap.transform.localPosition = Vector3.MoveTowards (sewerCap.transform.localPosition, capNewPosition, Time.deltaTime * 10.0f);

			// Once the cap is within 0.1 of its target, the rise begins, aimed one unit above the
			// character's current local position. At 10 units per second, a 1.5-unit slide takes
			// about 0.15 s.
			if(Vector3.Distance(sewerCap.transform.localPosition, capNewPosition) < 0.1f)
			{
				isMoveCap = false;
				isShowUp = true;

				charNewPosition = sewerCharacter.transform.localPosition;
				charNewPosition.y += 1;
			}
		}

		if(isShowUp)
		{
			sewerCharacter.transform.localPosition = Vector3.MoveTowards (sewerCharacter.transform.localPosition, charNewPosition, Time.deltaTime * 10.0f);
			if (Vector3.Distance (sewerCharacter.transform.localPosition, charNewPosition) <= 0.01f) {
				sewerCharacter.transform.localPosition = charNewPosition;
				isShowUp = false;
			}
		}
	}

	void OnTriggerEnter (Collider other)
	{
		if(other.name == "Player")
		{
			isMoveCap = true;
			capNewPosition = sewerCap.transform.localPosition;

			// The cap only slides when world x is exactly 1 or -1. At any other x its target is
			// its current position, so the next Update starts the rise at once.
			if(transform.position.x == 1)
			{
				capNewPosition.x -= 1.5f;
			}

			if(transform.position.x == -1)
			{
				capNewPosition.x += 1.5f;
			}
		}
	}

	void OnTriggerExit (Collider other)
	{

	}

	public void ResetSewerObstacle ()
	{
		sewerCharacter.transform.localPosition = charStartPosition;
		sewerCap.transform.localPosition = capStartPosition;
	}

	public void SetSewerPosition ()
	{
		charStartPosition = sewerCharacter.transform.localPosition;
		capStartPosition = sewerCap.transform.localPosition;
	}

}
