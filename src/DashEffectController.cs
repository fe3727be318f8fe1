/*
 * Cycles a UI sprite through frames Dash_01 to Dash_03 every 0.2 seconds from Start onward.
 */
using UnityEngine;

public class DashEffectController : MonoBehaviour {

	public static DashEffectController instance;
	public UISprite dashSprite;
	public float transparency;
	public bool isDash;
	/// <summary>
	/// Begins at 1, so the first frame shown is Dash_02.
	/// </summary>
	private int spriteIndex = 1;

	// Use this for initialization
	void Awake () {
		instance = this;
	}

	void Start () {
		dashSprite = GetComponent<UISprite>();
		InvokeRepeating("DashEffect",0,0.2f);
	}

	private void DashEffect()
	{
		if(spriteIndex == 3)
			spriteIndex = 1;
		else
			spriteIndex++;

		dashSprite.spriteName = "Dash_0" + spriteIndex;
	}
}
