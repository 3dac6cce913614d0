/*
 * Spins the object every frame about its up and forward axes, at rates in degrees per second.
 */
using UnityEngine;

public class cuberotator : MonoBehaviour
{
    public float yRotationSpeed = 10f;
    public float zRotationSpeed = 5f;
    void Update()
    {
        transform.Rotate(Vector3.up, yRotationSpeed * Time.deltaTime);
        transform.Rotate(Vector3.forward, zRotationSpeed * Time.deltaTime);

    }
}
