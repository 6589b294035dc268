/*
 * Moves this object along its own up axis at moveSpeed units per second, 100 by default.
 */
using UnityEngine;

public class ArrowMovement : MonoBehaviour
{
    public float moveSpeed = 100f;

    void Start()
    {
        
    }

    void Update()
    {
        transform.Translate(Vector3.up * moveSpeed * Time.deltaTime, Space.Self);
    }
}
