/*
 * Holds a character's id, name and piece progress, and swaps the mesh on its Char child.
 */
using UnityEngine;

public class Character : MonoBehaviour {
	public int id;
	public string charName;
	public int part;
	public int partGot;
	public bool isAchievement;
	MeshFilter modelMesh;

	void Awake() {
		modelMesh = transform.Find("Char").GetComponent<MeshFilter>();
	}
	public void ChangeMesh(Mesh newMesh) {
		modelMesh.mesh = newMesh;
	}

	public void SetPart(int g, int p) {
		part = p;
		partGot = g;
	}

	public string GetPart() {
		// Empty for single-piece or completed characters; partGot 2 of part 5 gives 2/5.
		if (part == 1 || partGot >= part)
			return string.Empty;

		return partGot + "/" + part;
	}
}
