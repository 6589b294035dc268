/*
 * Opponent counterpart of the breakable obstacle. Layer 8 knocks the child pieces forward and
 * shrinks them, and layer 9 stops the opponent and runs its ChangeAnimal(2) coroutine.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ObstacleScriptForOpponent : MonoBehaviour
{    
    void Start()
    {
       
    }

    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.layer == 8)
        {

            // The trigger stays enabled, so each layer 8 entry starts the push again.
            StartCoroutine(AddForceToObstacles());
        }

        if (col.gameObject.layer == 9)
        {
            OpponentAnimalController animalController = col.transform.parent.GetComponent<OpponentAnimalController>();
            animalController.speed = 0f;
            // The coroutine runs on this obstacle, so it stops if this object is disabled or
            // destroyed.
            StartCoroutine(animalController.ChangeAnimal(2));
        }
    }
    IEnumerator AddForceToObstacles()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            // Sets this object's own collider to a trigger, not the child's.
            transform.GetComponent<Collider>().isTrigger = true;


            // The impulse is (0, 0, 5), forward only.
            transform.GetChild(i).GetComponent<Rigidbody>().AddForce(new Vector3(0, 0, 1f) * 5f, ForceMode.Impulse);          
        }

        yield return new WaitForSeconds(0.1f);
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).DOScale(Vector3.zero, 2);
        }
    }

    private float[] ypos;
    void Update()
    {
        
    }
}
