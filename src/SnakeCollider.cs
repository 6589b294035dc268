/*
 * Handles a snake zone trigger. A player form that is not tagged snake fails the level, and an
 * opponent form switches to its snake child at nonLandSpeed.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections;

public class SnakeCollider : MonoBehaviour
{
    GameObject fallingObject = null;
    float nonLandSpeed = 2.5f;

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag != "snake")
        {
            // Root objects with these names are skipped, so only child forms reach the code below,
            // and each of them needs a parent.
            if (other.gameObject.name.Contains("OPPONENT")) return;
            else if (other.gameObject.name.Contains("PLAYER")) return;

            if (other.transform.parent.GetComponent<AnimalsController>())
            {
                print("Child");
                other.transform.parent.GetComponent<AnimalsController>().speed = 0;

                UIManager.instance.animalButtons.SetActive(false);
                // The player's form sinks 10 below where it stands over 3 s, and the fail screen
                // follows 1 s later.
                other.transform.DOLocalMoveY(other.transform.localPosition.y - 10, 3f);
                // Stops the camera from tracking the sinking form.
                FindObjectOfType<CameraFollow>().followAnimal = false;
                StartCoroutine(LevelFailed());
           } 
            else if (other.transform.parent.GetComponent<OpponentAnimalController>())
            {
                OpponentAnimalController opponent = other.transform.parent.GetComponent<OpponentAnimalController>();

                opponent.ChangeToSnake();
                // Overrides the speed of 2 that ChangeToSnake has just set.
                opponent.speed = nonLandSpeed;
            }
        }
    }

    IEnumerator LevelFailed()
    {
        yield return new WaitForSeconds(1);
        UIManager.instance.ShowLevelFailedUI();
    }
}
