/*
 * Animates its object each frame: it can rotate by rotationValue, and it can bob its world Y
 * between 0 and 1 while keeping X and Z.
 */
using UnityEngine;

public class ObjectAnimation : MonoBehaviour
{
    public bool isRotate;
    public bool isPingpong;
    public Vector3 rotationValue;
    public Vector3 pingpongPosition;

    void Update()
    {
        if (isRotate)
            transform.Rotate(rotationValue);

        if (isPingpong) {
            transform.position = new Vector3(transform.position.x, Mathf.PingPong(Time.time * .8f, 1), transform.position.z);
        }
    }
}
