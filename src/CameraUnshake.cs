/*
 * Locks this object to the first Aircraft found, copying its position and rotation every physics
 * step; until one exists, each step searches again.
 */
using UnityEngine;

public class CameraUnshake : MonoBehaviour
{
    private Aircraft aircraft;
    private Vector3 goalPos;
    public Vector3 offset = new Vector3(0.0f, 2.5f, -5.0f);
    public float moveSpeed = 1.0f;
    public float turnSpeed = 1.0f;

    void Start()
    {
    }
    void FixedUpdate()
    {
        if (aircraft == null)
        {
            aircraft = FindObjectOfType<Aircraft>();
        }
        else
        {
            transform.position = aircraft.transform.position;
            transform.rotation = aircraft.transform.rotation;
        }
    }
}
