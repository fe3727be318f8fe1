/*
 * Animates a street coin that spins and bobs while idle. On player contact it plays particles,
 * credits the coin through PlayerController, then spins faster while rising to y 3.5 before hiding
 * and resetting itself. Pausing freezes all of this.
 */
using UnityEngine;

public class CoinMovementController : MonoBehaviour {

	public Vector3 rotation;
	public float startLocalPositionY;
	public ParticleSystem particle;

	private Vector3 gotPosition;
	private bool isGot;
	// Use this for initialization
	void Start () {
		startLocalPositionY = transform.localPosition.y;
	}
	
	// Update is called once per frame
	void Update () {
		if(PlayerController.instance.isPause)
			return;

		transform.Rotate(rotation);
		if(isGot)
		{
			transform.localPosition = Vector3.Lerp(transform.localPosition,gotPosition,Time.deltaTime * 5f);
			
			// Lerping never lands exactly, so within 0.1 the coin is hidden and put back at local
			// (0, 0.9, 0) with its normal spin.
			if(Vector3.Distance(transform.localPosition,gotPosition) < 0.1)
			{
				gameObject.SetActive(false);
				gameObject.transform.localPosition = new Vector3(0,0.9f,0);
				isGot = false;
				rotation.z = 3f;
			}
		}
		else
		{
			// PingPong at 0.2 units per second keeps y between its start and start plus 0.8,
			// taking 4 seconds each way.
			transform.localPosition = new Vector3(transform.localPosition.x,
		                                      Mathf.PingPong(Time.time * 0.2f, 0.8f) + startLocalPositionY,
		                                      transform.localPosition.z);
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.name == "Player" && !isGot && !PlayerController.instance.isBump)
		{
			Vector3 particlePosition = particle.transform.position;
			particlePosition.x = transform.position.x;
			particle.gameObject.transform.position = particlePosition;
			particle.Play();
			gotPosition = transform.localPosition;
			gotPosition.y = 3.5f;
			PlayerController.instance.CollectCoinOnStreet();
			PlayerController.instance.RecieveCoin(0);
			isGot = true;
			rotation.z = 20f;
		}
	}
}
