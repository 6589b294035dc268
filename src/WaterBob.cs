/*
 * Bobs the object up and down around its starting position along a sine wave, with a random phase
 * for each instance.
 */
using UnityEngine;

public class WaterBob : MonoBehaviour
{
    [SerializeField]
    private float height = 0.1f;
    [SerializeField]
    private float period = 1f;

    private Vector3 initialPosition;
    private float offset;

    private void Awake()
    {
        initialPosition = transform.position;
        // Gives each instance a phase shift between -1 and 1.
        offset = 1f - Random.value * 2f;
    }

    private void Update()
    {
        transform.position = initialPosition - Vector3.up * Mathf.Sin((Time.time + offset) * period) * height;
    }
}
