/*
 * Trigger zone that turns racers into climbers. A non-man model touching it halts the player and
 * sets inCollider and manCanMove, while an opponent is switched to its man form at speed 2. When a
 * man model enters, the player or opponent is pointed upward at speed 2 with the climb animation.
 * On leaving, it runs forward again and the player's inCollider is cleared. Colliders are reached
 * as children of a racer. In the non-man branches, colliders whose names contain OPPONENT or
 * PLAYER are ignored.
 */
using UnityEngine;
using DG.Tweening;

public class ClimbingColliderScript : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        // The two tag checks are exclusive, so each entering collider takes exactly one branch.
        if (other.gameObject.tag != "man")
        {
            if (other.gameObject.name.Contains("OPPONENT")) return;
            if (other.gameObject.name.Contains("PLAYER")) return;

            // Halting with both flags set means only a switch to the man, through
            // ChangeWithoutSpeed, gets the player moving again, at speed 3.
            if (other.transform.parent.GetComponent<AnimalsController>())
            {
                AnimalsController animalsController = other.transform.parent.GetComponent<AnimalsController>();
                animalsController.speed = 0f;
                animalsController.inCollider = true;
                animalsController.manCanMove = true;
            }
            else if (other.transform.parent.GetComponent<OpponentAnimalController>())
            {
                OpponentAnimalController opponentAnimalController = other.transform.parent.GetComponent<OpponentAnimalController>();
                opponentAnimalController.ChangeToMan();
                opponentAnimalController.speed = 2f;

            }
        }


        if (other.gameObject.tag == "man")
        {
            if (other.transform.parent.GetComponent<AnimalsController>())
            {
                AnimalsController animalsController = other.transform.parent.GetComponent<AnimalsController>();
                other.GetComponent<Animator>().SetBool("climb", true);
                other.GetComponent<Animator>().SetBool("run", false);
                animalsController.speed = 2f;
                // With direction up, AnimalsController.Update lifts the racer until the 5.2 height
                // clamp holds it.
                animalsController.direction = Vector3.up;
                // Clearing this keeps a later switch to man from changing speed during the climb.
                animalsController.manCanMove = false;
            }
            if (other.transform.parent.GetComponent<OpponentAnimalController>())
            {
                OpponentAnimalController opponentAnimalController = other.transform.parent.GetComponent<OpponentAnimalController>();
                opponentAnimalController.speed = 2f;
                opponentAnimalController.direction = Vector3.up;

                other.GetComponent<Animator>().SetBool("climb", true);
                other.GetComponent<Animator>().SetBool("run", false);
            }

            //--> Animate and up
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "man")
        {
            if (other.transform.parent.GetComponent<AnimalsController>())
            {
                AnimalsController animalsController = other.transform.parent.GetComponent<AnimalsController>();

                other.GetComponent<Animator>().SetBool("run", true);
                other.GetComponent<Animator>().SetBool("climb", false);

                animalsController.direction = Vector3.forward;
                // Clearing inCollider lets the next ChangeAnimal apply its speed table again.
                animalsController.inCollider = false;
            }
            if (other.transform.parent.GetComponent<OpponentAnimalController>())
            {
                OpponentAnimalController opponentAnimalController = other.transform.parent.GetComponent<OpponentAnimalController>();
                other.GetComponent<Animator>().SetBool("run", true);
                other.GetComponent<Animator>().SetBool("climb", false);

                opponentAnimalController.direction = Vector3.forward;

            }
        }

        if (other.gameObject.tag != "man")
        {
            if (other.gameObject.name.Contains("OPPONENT")) return;
            if (other.gameObject.name.Contains("PLAYER")) return;

            // A non-man player model leaving only gets its direction reset. Its speed and
            // inCollider stay as they were.
            if (other.transform.parent.GetComponent<AnimalsController>())
            {
                other.transform.parent.GetComponent<AnimalsController>().direction = Vector3.forward;
            }
        }
    }
}
