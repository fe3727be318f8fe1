/*
 * Animates a fighting pair that slides side to side. Each unpaused frame sets the animator speed
 * to 1.67 and x to PingPong(Time.time*3, 4) - 2.2, which swings between -2.2 and 1.8. While
 * paused, the animator speed is 0. Awake textures the "Human" and "Char" children from texture[0]
 * and texture[1].
 */
using UnityEngine;

public class FightingObstacle : MonoBehaviour {

	static public FightingObstacle instance;
	private Animator anim;
	private int leftState;
	private int rightState;
	public Texture[] texture;
	public bool isMove;

	void Awake(){
		instance = this;
		anim = GetComponent<Animator>();
		anim.speed = 1.67f;
		leftState = Animator.StringToHash("Base Layer.Left");
		rightState = Animator.StringToHash("Base Layer.Right");
		transform.Find("Human").GetComponent<Renderer>().material.SetTexture("_MainTex", texture[0]);
		transform.Find("Char").GetComponent<Renderer>().material.SetTexture("_MainTex", texture[1]);
	}

	// Update is called once per frame
	void Update () {
		if(PlayerController.instance.isPause)
		{
			anim.speed = 0f;
			return;
		}
		else if(anim.speed != 1.67f)
		{
		}
		anim.speed = 1.67f;

		// Driven by Time.time, one full left-right cycle takes 8/3 seconds.
		transform.position = new Vector3(Mathf.PingPong(Time.time*3f, 4f) - 2.2f, transform.position.y, transform.position.z);
	}
}
