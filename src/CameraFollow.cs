/*
 * Moves the camera smoothly after the object tagged animalsParent until the finish is reached.
 * After that it turns to watch the racer while gliding to a fixed spot beside the finish line.
 * AnimalsController sets finishReached and calls AnimalChangeCamShake on each model swap.
 */
using DG.Tweening;
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    public Vector3 offset;
    Transform animalsParent;

    [HideInInspector]
    public bool finishReached, elephantShake, followAnimal = true;

    Transform finishLine;

    void Start()
    {
        animalsParent = GameObject.FindGameObjectWithTag("animalsParent").transform;
        finishLine = GameObject.FindGameObjectWithTag("finishLine").transform;
    }
    private void LateUpdate()
    {
        if (followAnimal)
        {
            // Covering deltaTime × 2 of the remaining gap each frame gives an eased catch-up,
            // about 3.3% per frame at 60 fps.
            transform.position = Vector3.Lerp(transform.position, animalsParent.position + offset, Time.deltaTime * 2f);
        }
    }
    private void FixedUpdate()
    {
        if (finishReached)
        {
            // Clearing followAnimal stops LateUpdate from pulling the camera back toward the
            // racer.
            followAnimal = false;
            transform.LookAt(animalsParent);
            // The target sits at x 2, at the finish line's height, and 5 units past it on z.
            Vector3 pos = new Vector3(2f, finishLine.position.y, finishLine.position.z + 5f);
            transform.position = Vector3.Lerp(transform.position, pos, Time.deltaTime);
        }
    }

    public void AnimalChangeCamShake()
    {
        // Shakes for 0.5 s by 0.1 on x and y only, with vibrato 10 and randomness 90, fading out.
        transform.DOShakePosition(0.5f, new Vector3(0.1f, 0.1f, 0f), 10, 90, false, true);
    }

    public void ElephantCamShake()
    {
        
    }

    public void BirdCamShake()
    {
        
    }
}
