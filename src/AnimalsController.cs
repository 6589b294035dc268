/*
 * Drives the player's racer: a parent object that moves every frame along direction at speed, and
 * whose children are alternative animal models, one shown at a time. ChangeAnimal swaps the
 * visible child through ActivateAnimal and, unless obstacle or climbing scripts have set
 * inCollider, also sets a per-animal speed. Speed stays 0 after Start until InGameManager calls
 * InitialAnimalMove. Touching the finish line stops movement and puts the visible model into idle.
 * WinOrFailed then reads InGameManager's position counter to show the win or fail screen.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class AnimalsController : MonoBehaviour
{
    public float speed;

    Rigidbody rb;
    /// <summary>
    /// Set by the first instance whose Start runs, and later instances leave it unchanged. Other
    /// scripts reach the player through it.
    /// </summary>
    public static AnimalsController instance;

    Animator tigerAnimator;

    CameraFollow cameraFollow;

    /// <summary>
    /// While true, ChangeAnimal keeps the current speed. Obstacle and climbing triggers set and
    /// clear it.
    /// </summary>
    public bool inCollider;

    [HideInInspector]
    public Vector3 direction;

    Animator manAnimator;

    /// <summary>
    /// Set by the climbing trigger when a non-man model enters it. It lets a switch to the man
    /// restart movement at speed 3 even while inCollider is true.
    /// </summary>
    [HideInInspector]
    public bool manCanMove;

    void Start()
    {
        if (!instance)
        {
            instance = this;
        }

        rb = GetComponent<Rigidbody>();

        tigerAnimator = transform.GetChild(0).GetComponent<Animator>();
        cameraFollow = FindObjectOfType<CameraFollow>();

        direction = Vector3.forward;
        // Child 6 is the man model, matching ActivateAnimal(5), which shows child index+1.
        manAnimator = transform.GetChild(6).GetComponent<Animator>();
        // Holds the racer still until InitialAnimalMove runs.
        speed = 0;
    }

    public void InitialAnimalMove()
    {
        speed = tigerSpeed;
        SoundManager.instance.bgAudioSource.enabled = true;
    }

    void Update()
    {
        // Translate defaults to local space, so at speed 6 and a 0.02 s frame the racer moves 0.12
        // units along direction.
        transform.Translate(direction * speed * Time.deltaTime);
        // Keeps height within 0 to 5.2, which caps how high a climb with direction up can lift the
        // racer.
        transform.position = new Vector3(transform.position.x, Mathf.Clamp(transform.position.y, 0, 5.2f), transform.position.z);
    }

    /// <summary>
    /// Speeds for ChangeWithSpeed. Bird, snake and man use half the tiger speed, which is 3.
    /// </summary>
    float tigerSpeed = 6f, elephantSpeed = 0.5f, sharkSpeed = 1f;

    /// <summary>
    /// A name that is not recognised falls through both switches and changes nothing.
    /// </summary>
    public void ChangeAnimal(string animalName)
    {
        if (inCollider)
        {
            ChangeWithoutSpeed(animalName);
            return;
        }

        ChangeWithSpeed(animalName);
    }

    void ChangeWithoutSpeed(string name)
    {
        switch (name)
        {
            case "tiger":
                ActivateAnimal(0);
                break;
            case "elephant":
                ActivateAnimal(1);
                break;
            case "shark":
                ActivateAnimal(2);
                break;
            case "bird":
                ActivateAnimal(3);
                break;
            case "snake":
                ActivateAnimal(4);
                break;
            case "man":
                ActivateAnimal(5);
                manAnimator.SetBool("run", true);
                manAnimator.SetBool("climb", false);
                // Only the man may regain speed inside a collider, and only after the climbing
                // trigger has allowed it.
                if (manCanMove)
                {
                    speed = tigerSpeed / 2f;
                }
                break;
            case "spider":
                ActivateAnimal(6);
                break;
            case "moose":
                ActivateAnimal(7);
                break;
        }
    }

    void ChangeWithSpeed(string name)
    {
        switch (name)
        {
            case "tiger":
                ActivateAnimal(0);
                speed = tigerSpeed;
                break;
            case "elephant":
                ActivateAnimal(1);
                speed = elephantSpeed;
                break;
            case "shark":
                ActivateAnimal(2);                
                speed = sharkSpeed;
                break;
            case "bird":
                ActivateAnimal(3);
                speed = tigerSpeed/2f;
                break;
            case "snake":
                ActivateAnimal(4);
                speed = tigerSpeed/2f;
                break;
            case "man":
                ActivateAnimal(5);
                speed = tigerSpeed/2f;
                manAnimator.SetBool("run", true);
                manAnimator.SetBool("climb", false);
                break;
            case "spider":
                ActivateAnimal(6);
                speed = 2f;
                break;
            case "moose":
                ActivateAnimal(7);
                speed = 2.5f;
                break;
        }
    }

    /// <summary>
    /// Child 0 is never touched, and animal index n maps to child n+1, so tiger 0 shows child 1 and
    /// moose 7 shows child 8. Hiding every child from 1 onward first leaves only the chosen model
    /// active among them.
    /// </summary>
    void ActivateAnimal(int index)
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            if (i != 0)
            {
                transform.GetChild(i).gameObject.SetActive(false);
            }
        }

        transform.GetChild(index + 1).gameObject.SetActive(true);
        // Needs an EffectsController on this same object.
        GetComponent<EffectsController>().changefx.Play();
        cameraFollow.AnimalChangeCamShake();
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("finishLine"))
        {
            UIManager.instance.animalButtons.SetActive(false);
            speed = 0;
            cameraFollow.finishReached = true;
            SoundManager.instance.bgAudioSource.enabled = false;

            // -----> SAYING HAPPY ANIMATION TO ANIMALS
            for (int i = 0; i < transform.childCount; i++)
            {
                // Child 0 is skipped here too, so only the visible model gets the idle flag.
                if (i != 0)
                {
                    if (transform.GetChild(i).gameObject.activeSelf)
                    {
                        transform.GetChild(i).GetComponent<Animator>().SetBool("isIdle", true);
                    }
                }
            }
            StartCoroutine(WinOrFailed());
        }
    }

    IEnumerator WinOrFailed()
    {
        // Only a position counter of 0 counts as a win. Any value from 1 up shows the fail screen
        // at once, without the 2.5 s delay.
        if (InGameManager.instance.GetAnimalPosition() <1)
        {
            EffectsController.instance.celebrationEffect.Play();
            PlaySound(SoundManager.instance.victory);
            yield return new WaitForSeconds(2.5f);
            UIManager.instance.ShowLevelCompleteUI();
        }
        else
        {
            UIManager.instance.ShowLevelFailedUI();
            PlaySound(SoundManager.instance.lose);
        }
    }
    void PlaySound(AudioClip clip) { SoundManager.instance.PlayClip(clip); }
}
