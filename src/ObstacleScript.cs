/*
 * Breakable obstacle for the player. A collider on layer 8 scatters and shrinks the obstacle's
 * child pieces and plays a sound chosen by the obstacle's name. It also disables this trigger so
 * it fires once, and restores speed for elephant or moose models if the player was held. A
 * collider on layer 9 holds the player by setting inCollider and zero speed. The AnimalsController
 * on the collider's parent is cached and reused by later hits.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ObstacleScript : MonoBehaviour
{
    AnimalsController animalsController;

    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.name.Contains("PLAYER"))
        {
            return;
        }

        // The cache is only overwritten when a parent with AnimalsController is found.
        if (col && col.transform.parent && col.transform.parent.GetComponent<AnimalsController>())
        {
            animalsController = col.transform.parent.GetComponent<AnimalsController>();
        }

        if (col.gameObject.layer==8)
        {
          
            StartCoroutine(AddForceToObstacles());

            GetComponent<Collider>().enabled = false;

          
            // Elephant gets 1.5 and moose 2.5. Other models have inCollider cleared but keep their
            // speed.
            if (animalsController.inCollider)
            {
                animalsController.inCollider = false;
                if (col.gameObject.name.Contains("Elephant"))
                {
                    animalsController.speed = 1.5f;
                }
                else if (col.gameObject.name.Contains("Moose"))
                {
                    animalsController.speed = 2.5f;
                }
            }
        }

        if (col.gameObject.layer == 9)
        {
            if(animalsController != null)
            {
                animalsController.inCollider = true;
                animalsController.speed = 0f;
            }
        }

    }
    IEnumerator AddForceToObstacles()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            // Each child needs a Rigidbody. The impulse is (0, 3, 3), up and forward.
            transform.GetChild(i).GetComponent<Rigidbody>().AddForce(new Vector3(0, 1f, 1f) * 3f, ForceMode.Impulse);
        }

        if (this.gameObject.name.Contains("TRUNK"))
        {
            PlaySound(SoundManager.instance.wood);
        }
        else if (this.gameObject.name.Contains("ROCK"))
        {
            PlaySound(SoundManager.instance.stone);
        }
        else if (this.gameObject.name.Contains("CART"))
        {
            PlaySound(SoundManager.instance.cart);
        }
        else if (this.gameObject.name.Contains("DRUM"))
        {
            PlaySound(SoundManager.instance.drum);
        }
        else if (this.gameObject.name.Contains("Road"))
        {
            PlaySound(SoundManager.instance.drum);
        }

        // The pieces fly for 0.1 s before a 2 s shrink to zero scale starts.
        yield return new WaitForSeconds(0.1f);
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).DOScale(Vector3.zero, 2);
        }
    }
    void PlaySound(AudioClip clip) { SoundManager.instance.PlayClip(clip); }
}
