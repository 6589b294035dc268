using UnityEngine;

public class ArrowMovement : MonoBehaviour
{
    public float moveSpeed = 100f;

    void Start()
    {
        
    }

    void Update()
    {
        transform.Translate(new Vector3(0, 1, 0) * moveSpeed * Time.deltaTime, Space.Self);
    }
}
