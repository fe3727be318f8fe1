/*
 * A pooled obstacle holding a bone model and a coin model. It records their two authored local
 * positions once. On each activation it randomly swaps which model sits at which spot, then shows
 * both.
 */
using UnityEngine;
using System.Collections.Generic;

public class BoneObstacle : PooledEntity {

	public static BoneObstacle instance;
	public Renderer boneModel;
	public Renderer coinModel;

	List<Vector3> positionList = new List<Vector3>();

	private void Awake() {
        instance = this;
		// Index 0 holds the bone's authored spot and index 1 the coin's; OnActivated relies on
		// this order.
		positionList.Add(boneModel.transform.localPosition);
		positionList.Add(coinModel.transform.localPosition);
	}

	public override void OnActivated ()
	{
		// Range(0,2) gives 0 or 1, so each layout has equal odds.
		int rand = Random.Range(0,2);
		if(rand > 0){
			boneModel.transform.localPosition = positionList[0];
			coinModel.transform.localPosition = positionList[1];
		}else{
			coinModel.transform.localPosition = positionList[0];
			boneModel.transform.localPosition = positionList[1];
		}
		boneModel.gameObject.SetActive(true);
		coinModel.gameObject.SetActive(true);
	}

	public override void OnDeactivated ()
	{
	}

}
