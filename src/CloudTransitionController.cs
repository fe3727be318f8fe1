/*
 * Cross-fades between two cloud renderers. Each StartTransition call swaps which cloud fades out
 * and which fades in, and gives the incoming one the next of three textures from PlayerController.
 * Update then shifts alpha by 0.01 per frame until the incoming cloud is fully opaque, about 100
 * frames from zero.
 */
using UnityEngine;

public class CloudTransitionController : MonoBehaviour {

	public static CloudTransitionController instance;
	public GameObject[] cloudObject;
	public bool isTransition;
	/// <summary>
	/// Starting at -1 makes the first transition fade cloud 0 out and cloud 1 in.
	/// </summary>
	private int fadeOutIndex = -1;
	private int fadeInIndex;
	private Color outColor;
	private Color inColor;

	public int textureIndex;
	// Use this for initialization
	void Awake () {
		instance = this;	
	}

	void Start()
	{
		// Cloud 1 starts invisible so that the first fade-in begins at alpha 0.
		inColor = cloudObject[1].GetComponent<Renderer>().material.color;
		inColor.a = 0f;
		cloudObject[1].GetComponent<Renderer>().material.color = inColor;
	}
	
	// Update is called once per frame
	void Update () {
		if(isTransition)
		{
			outColor = cloudObject[fadeOutIndex].GetComponent<Renderer>().material.color;
			outColor.a -= 0.01f;
			cloudObject[fadeOutIndex].GetComponent<Renderer>().material.color = outColor;

			inColor = cloudObject[fadeInIndex].GetComponent<Renderer>().material.color;
			inColor.a += 0.01f;
			cloudObject[fadeInIndex].GetComponent<Renderer>().material.color = inColor;
			
			if(inColor.a >= 1f)
			{
				isTransition = false;
			}
		}
	}

	public static void StartTransition()
	{
		instance.isTransition = true;

		if(instance.fadeOutIndex == 0)
		{
			instance.fadeOutIndex = 1;
			instance.fadeInIndex = 0;
		}
		else
		{
			instance.fadeOutIndex = 0;
			instance.fadeInIndex = 1;
		}

		// Cycles the texture index through 0, 1, 2 and then back to 0.
		if(instance.textureIndex < 2)
			instance.textureIndex++;
		else
			instance.textureIndex = 0;

		instance.cloudObject[instance.fadeInIndex].GetComponent<Renderer>().material.SetTexture("_MainTex",PlayerController.instance.cloudTex[instance.textureIndex]);
	}
}
