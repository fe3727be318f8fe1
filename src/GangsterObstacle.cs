/*
 * A RobberObstacle variant whose ChangeTexture, called from the base Awake, textures the
 * "Gangster" and "Cop" children instead of "PoliceThief".
 */
using UnityEngine;

public class GangsterObstacle : RobberObstacle {

    public override void ChangeTexture()
    {
        transform.Find("Gangster").GetComponent<Renderer>().material.SetTexture("_MainTex", texture[0]);
        transform.Find("Cop").GetComponent<Renderer>().material.SetTexture("_MainTex", texture[1]);
    }

}
