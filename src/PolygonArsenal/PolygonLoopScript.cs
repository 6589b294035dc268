/*
 * Repeatedly spawns chosenEffect at this object's position, keeps the copy for loopTimeLimit
 * seconds, destroys it and spawns another, so one copy exists at a time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PolygonArsenal
{
    public class PolygonLoopScript : MonoBehaviour
    {
        public GameObject chosenEffect;
        public float loopTimeLimit = 2f;


        void Start()
        {
            PlayEffect();
        }

        public void PlayEffect()
        {
            StartCoroutine("EffectLoop");
        }

        IEnumerator EffectLoop()
        {
            var effectPlayer = Instantiate(chosenEffect);
            effectPlayer.transform.position = transform.position;
            yield return new WaitForSeconds(loopTimeLimit);
            Destroy(effectPlayer);
            // Starts a fresh coroutine instead of looping in place.
            PlayEffect();
        }
    }
}
