/*
 * Handles a spider zone trigger. A player form that is not tagged spider fails the level, and an
 * opponent form switches to its spider child. A form tagged spider is rolled onto its side while
 * inside the zone and rolled back when it leaves.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class SpiderColliderScript : MonoBehaviour
{
    GameObject fallingObject = null;
    float nonLandSpeed = 2.5f;

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag != "spider")
        {
            if (other.gameObject.name.Contains("OPPONENT")) return;
            else if (other.gameObject.name.Contains("PLAYER")) return;

            if (other.transform.parent.GetComponent<AnimalsController>())
            {
                other.transform.parent.GetComponent<AnimalsController>().speed = 0;

                UIManager.instance.animalButtons.SetActive(false);
                // The form sinks 10 units over 3 s, and the fail screen appears 1 s after entry
                // while it is still sinking.
                other.transform.DOLocalMoveY(other.transform.localPosition.y - 10, 3f);
                FindObjectOfType<CameraFollow>().followAnimal = false;
                StartCoroutine(LevelFailed());
            }
            // This is a separate if, not an else-if, so an object whose parent has both
            // controllers gets both effects.
            if (other.transform.parent.GetComponent<OpponentAnimalController>() != null)
            {
                OpponentAnimalController opponent = other.transform.parent.GetComponent<OpponentAnimalController>();

                opponent.ChangeToSpider();
                opponent.speed = nonLandSpeed;
            }
        }

        if(other.gameObject.tag == "spider")
        {
            // Rolls the spider form to -90 degrees on Z over 1 s, and exit rotates it back in 0.5
            // s.
            other.transform.DOLocalRotate(new Vector3(0, 0, -90), 1f);
        }

    }
   private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "spider")
        {
            other.transform.DOLocalRotate(Vector3.zero, 0.5f);
        }
    }

    IEnumerator LevelFailed()
    {
        yield return new WaitForSeconds(1);
        UIManager.instance.ShowLevelFailedUI();
    }
}
