/*
 * A pooled character whose "Char" child has its mesh filter cached on Awake and its main texture
 * swapped on demand; the pool hooks do nothing.
 */
using UnityEngine;

public class QueueController : PooledEntity {
	
	public MeshFilter charMesh;
	
	void Awake () {
		charMesh = transform.Find("Char").GetComponent<MeshFilter>();
	}
	
	public void SetTexture (Texture charTex) {
		transform.Find("Char").GetComponent<Renderer>().material.SetTexture("_MainTex", charTex);
	}
	
	public override void OnActivated () {
		
	}
	
	public override void OnDeactivated () {
		
	}
}
