using UnityEngine;

/// <summary>
/// One pooled ground segment of the road. StageGenerator changes its mesh, decorates it and fills
/// its queue slots; when it falls behind the RecycleCollider it is moved ahead again.
/// </summary>
public class BuildingController : PooledEntity {

	public MeshFilter buildingMesh;
	public GameObject bush;
	public GameObject coin;
	public GameObject[] barongsaiTheme;
	public GameObject[] draculaTheme;
	public GameObject[] zombieTheme;
	public GameObject[] halloweenTheme;
	public GameObject[] frankenTheme;
	public GameObject[] unicornTheme;
	public GameObject[] baliTheme;

	public void ChangeMesh(Mesh mesh, Vector2[] uv) {
		buildingMesh.mesh = mesh;
		buildingMesh.mesh.uv = uv;
	}

	public void ToggleBush(bool isActive) {
		bush.SetActive(isActive);
	}

	public void ToggleBarongsai(int index, bool isActive) {
		barongsaiTheme[index].SetActive(isActive);
	}

	public void ToggleDracula(int index, bool isActive) {
		draculaTheme[index].SetActive(isActive);
	}

	public void ToggleZombie(int index, bool isActive) {
		zombieTheme[index].SetActive(isActive);
	}

	public void ToggleHalloween(int index, bool isActive) {
		halloweenTheme[index].SetActive(isActive);
	}

	public void ToggleFranken(int index, bool isActive) {
		frankenTheme[index].SetActive(isActive);
	}

	public void ToggleUnicorn(int index, bool isActive) {
		unicornTheme[index].SetActive(isActive);
	}

	public void ToggleBali(int index, bool isActive) {
		baliTheme[index].SetActive(isActive);
	}

	/// <summary>
	/// Fills the segment's queue slots, one queue distance apart from its first slot, so the slots
	/// an intersection takes stay empty. ObstacleGenerator returns the counter grown by each extra
	/// obstacle it placed, and each of those takes the next slot.
	/// </summary>
	public void PopulateQueue(bool isCoin, bool isAwful) {
		StageGenerator stage = StageGenerator.instance;
		int slots = Mathf.RoundToInt(stage.stageWidth / stage.queueDistance);
		stage.currentQueuePositionZ = transform.position.z - (slots - 1) * stage.queueDistance / 2f;
		coin.SetActive(isCoin);

		for(int counter = isAwful ? 1 : 0; counter < slots; ++counter)
			counter = stage.ObstacleGenerator(counter);
	}

	/// <summary>
	/// Instead of returning to the pool, a segment left behind is laid again at the end of the road.
	/// </summary>
	public override void OnTriggerExit(Collider other) {
		if(other.name == "RecycleCollider") {
			HideDecorations();
			StageGenerator.instance.RecycleGround(this);
			PopulateQueue(false, false);
		}
	}

	void HideDecorations() {
		foreach(GameObject[] theme in new GameObject[][]{ barongsaiTheme, draculaTheme, zombieTheme, halloweenTheme, frankenTheme, unicornTheme, baliTheme })
			foreach(GameObject decoration in theme)
				decoration.SetActive(false);
	}

	public override void OnActivated() {
	}

	public override void OnDeactivated() {
		HideDecorations();
	}
}
