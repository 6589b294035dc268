/*
 * Controls an enemy that shows an arrow in its hand and then throws a spawned copy. When something
 * on layer 8 enters its trigger, the Animator is turned off, the spine gets an impulse, and the
 * hit sound plays only the first time.
 */
using UnityEngine;

public class TribalEnemy : MonoBehaviour
{
    public GameObject arrow;
    public GameObject arrowInHand;
    public Rigidbody spineRb;
    Animator animator;
    bool soundPlayed;
    void Start()
    {
        animator = GetComponent<Animator>();
    }

    public void ActivateArrowInHand()
    {
        arrowInHand.SetActive(true);
    }

    public void ThrowArrow()
    {
        Vector3 arrowPos = new Vector3(transform.position.x, transform.position.y + 0.55f, transform.position.z);
        // The arrow spawns 0.55 above the pivot, pitched -90 degrees on X, and is removed after 5
        // s.
        GameObject ar = Instantiate(arrow, arrowPos, Quaternion.Euler(-90, 0, 0));
        arrowInHand.SetActive(false);

        Destroy(ar, 5);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == 8)
        {
            // Turning off the Animator lets physics move the spine freely.
            animator.enabled = false;
            // Applies a world-space impulse of (0, 10, 10) upward and forward.
            spineRb.AddForce(new Vector3(0, 1, 1) * 10, ForceMode.Impulse);
            if(!soundPlayed)
            {
                PlaySound(SoundManager.instance.hit);
                soundPlayed = true;
            }
           
        }
    }

    void PlaySound(AudioClip clip)
    {
        SoundManager.instance.PlayClip(clip);
    }
}
