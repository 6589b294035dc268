/*
 * Handles a water zone trigger. A player form not tagged shark slows to waterSpeed on entry and
 * gets its own AnimalSpeed value back on exit, while a shark form moves at nonLandSpeed inside. An
 * opponent form switches to its shark child at nonLandSpeed.
 */
using UnityEngine;

public class WaterColliderScript : MonoBehaviour
{
    float waterSpeed = 0.3f;
    float nonLandSpeed = 2.5f;


    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag!="shark")
        {
            // Root objects with these names are skipped, so only child forms, whose parent holds
            // the controller, are handled.
            if (other.gameObject.name.Contains("OPPONENT")) return;
            else if (other.gameObject.name.Contains("PLAYER")) return;

            if (other.transform.parent.GetComponent<AnimalsController>())
            {
                other.transform.parent.GetComponent<AnimalsController>().speed = waterSpeed;
            }
            else if (other.transform.parent.GetComponent<OpponentAnimalController>())
            {
                OpponentAnimalController opponent = other.transform.parent.GetComponent<OpponentAnimalController>();

                opponent.ChangeToShark();
                opponent.speed = nonLandSpeed;
            }
        }

        // Entering as a shark gives the player 2.5 instead of 0.3.
        if(other.gameObject.tag == "shark")
        {
            if(other.transform.parent.GetComponent<AnimalsController>() != null)
            {
                other.transform.parent.GetComponent<AnimalsController>().speed = nonLandSpeed;
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if(other.gameObject.tag == "shark")
        {
            if (other.transform.parent.GetComponent<AnimalsController>() != null)
            {
                // A shark leaving gets waterSpeed, not its land speed.
                other.transform.parent.GetComponent<AnimalsController>().speed = waterSpeed;
            }
        }

        if (other.gameObject.tag != "shark")
        {
            if (other.gameObject.name.Contains("OPPONENT")) return;
            else if (other.gameObject.name.Contains("PLAYER")) return;

            if (other.transform.parent.GetComponent<AnimalsController>() != null)
            {
                // Restores the exiting form's own speed, so that collider must carry an
                // AnimalSpeed component.
                float speed = other.GetComponent<AnimalSpeed>().speed;

                other.transform.parent.GetComponent<AnimalsController>().speed = speed;
            }
        }
    }
}
