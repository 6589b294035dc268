/*
 * Placed on a child of the player, this freezes the racer while it overlaps an object tagged
 * obstacleParent, and flags inCollider so ChangeAnimal keeps speed untouched.
 */
using UnityEngine;

public class ObstacleCollision : MonoBehaviour
{
    void Start()
    {
        
    }
    private float currentSpeed;
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("obstacleParent"))
        {
            currentSpeed = transform.parent.GetComponent<AnimalsController>().speed;
            transform.parent.GetComponent<AnimalsController>().speed = 0f;

            AnimalsController.instance.inCollider = true;

        }
    }
    private void OnTriggerStay(Collider other)
    {
        if (other.gameObject.CompareTag("obstacleParent"))
        {
            // Reapplied every physics step, so no speed set during the overlap survives it.
            transform.parent.GetComponent<AnimalsController>().speed = 0f;
            AnimalsController.instance.inCollider = true;
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.CompareTag("obstacleParent"))
        {
            print("Exit from parent");
            // Speed is not restored on exit. It stays 0 until something such as ChangeAnimal sets
            // it.
            AnimalsController.instance.inCollider = false;
        }
    }

   
}
