/*
 * Drives a computer-controlled racer by moving it along direction at speed every frame and
 * swapping which child form is shown as it crosses terrain zones. Zone collider scripts call the
 * ChangeTo methods when the opponent enters, and leaving a tagged zone here schedules a delayed
 * return to child 1 at tigerSpeed. Reaching the finish line stops it and idles the visible forms.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class OpponentAnimalController : MonoBehaviour {
    /// <summary>
    /// tigerSpeed is the running speed that is restored whenever child 1 is shown again.
    /// </summary>
    private float tigerSpeed = 5f;
    private float elephantSpeed = 0.5f;
    private float sharkSpeed = 2.5f;
    private float waterSpeed = 1f;

    /// <summary>
    /// Units per second used by Update; zone scripts also overwrite it directly right after calling
    /// a ChangeTo method.
    /// </summary>
    public float speed;

    public bool toElephant = true;
    bool isAnimalChanged;

    Animator tigerAnimator;

    public ParticleSystem changeEffect;
    public ParticleSystem speedEffect;

    public Vector3 direction;

    Animator manAnimator;
    void Start() {

        // Child 0 is treated as fixed: ActivateAnimal never hides it, and the finish-line loop
        // skips it.
        tigerAnimator = transform.GetChild(0).GetComponent<Animator>();
        direction = Vector3.forward;
        
        // Children are addressed by hard-coded index, so the hierarchy order must match the
        // indices used by each ChangeTo method.
        manAnimator = transform.GetChild(6).GetComponent<Animator>();
    }

    public void InitialOpponentMove()
    {
        // Starts the run at tigerSpeed, 5 units per second.
        speed = tigerSpeed;
    }


    void Update() {
        // Translate works in local space by default, so direction is relative to the opponent's
        // own facing.
        transform.Translate(direction * speed * Time.deltaTime);
    }

    public IEnumerator ChangeAnimal(int index)
    {
        // Waits 0.5 to 2.5 s, shows the requested child at elephantSpeed, then after another 0.5
        // to 3 s returns to child 1 at tigerSpeed.
        yield return new WaitForSeconds(Random.Range(0.5f, 2.5f));
        ActivateAnimal(index);
        speed = elephantSpeed;

        yield return new WaitForSeconds(Random.Range(0.5f, 3f));
        ActivateAnimal(1);
        speed = tigerSpeed;
    }

    void ActivateAnimal(int index)
    {
        // Hides every child except 0 before showing the chosen one, so only one other form stays
        // visible.
        for(int i = 0; i < transform.childCount; i++)
        {
            if(i!=0)
            transform.GetChild(i).gameObject.SetActive(false);
        }
        changeEffect.Play();
        transform.GetChild(index).gameObject.SetActive(true);
    }

    public void ChangeToShark()
    {
        ActivateAnimal(3);
    }

   /// <summary>
   /// Several zone exits in a row each start their own copy of this coroutine, and every copy ends
   /// by showing child 1 at tigerSpeed.
   /// </summary>
   IEnumerator ChangeToTiger()
    {
        yield return new WaitForSeconds(Random.Range(0.5f, 1f));
        ActivateAnimal(1);
        speed = tigerSpeed;
    }

    public void ChangeToBird()
    {
        ActivateAnimal(4);
        // Zone scripts that call these methods overwrite this speed of 2 with their own value
        // immediately afterwards.
        speed = 2f;
    }
    public void ChangeToSnake()
    {
        ActivateAnimal(5);
        speed = 2f;
    }
    public void ChangeToMan()
    {
        ActivateAnimal(6);
        speed = 2f;
    }
    public void ChangeToSpider()
    {
        ActivateAnimal(7);
        speed = 2f;
    }

    private void OnTriggerEnter(Collider other) {
        if(other.gameObject.CompareTag("finishLine")){
            speed = 0;

            for(int i = 0; i < transform.childCount; i++)
            {
                // Only visible children other than child 0 get isIdle, and each of them must carry
                // an Animator.
                if (i != 0 && transform.GetChild(i).gameObject.activeSelf)
                {
                    transform.GetChild(i).GetComponent<Animator>().SetBool("isIdle", true);

                }
                
            }

            InGameManager.instance.SetAnimalPosition();
        }
    }


    private void PlayChangeEffect()
    {
        changeEffect.Play();
    }


    private void OnTriggerExit(Collider other)
    {
        // Each tag is tested separately, but a collider has only one tag, so at most one branch
        // runs.
        if (other.gameObject.tag == "water")
        {
            StartCoroutine(ChangeToTiger());
        }

        if (other.gameObject.tag == "air")
        {
            StartCoroutine(ChangeToTiger());
        }

        if (other.gameObject.tag == "snakeSpace")
        {
            StartCoroutine(ChangeToTiger());
        }
        if (other.gameObject.tag == "height")
        {

            StartCoroutine(ChangeToTiger());
            // Leaving a height zone also resets direction to straight ahead.
            direction = Vector3.forward;
        }
        if (other.gameObject.tag == "spiderPlace")
        {

            StartCoroutine(ChangeToTiger());

        }
    }
}
