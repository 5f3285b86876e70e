/*
 * Orbits this object around RotatePoint's position about the RotateVector axis at Speed degrees
 * per second, scaled by frame time so the rate does not depend on frame rate.
 */
using UnityEngine;

public class RotateAroundScript : MonoBehaviour
{
    public Transform RotatePoint;
    public float Speed = 1f;
    public Vector3 RotateVector = Vector3.up;

    ///////////////////////////////////////////////////////////////////////////
    // Unity events
    ///////////////////////////////////////////////////////////////////////////

    void Start()
    {
    }

    void Update()
    {
        transform.RotateAround(RotatePoint.position, RotateVector, Speed * Time.deltaTime);
    }
}
