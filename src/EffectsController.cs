/*
 * Holds the particle effects for animal swaps and celebration, and exposes the first started
 * instance through a static field.
 */
using UnityEngine;

public class EffectsController : MonoBehaviour
{
    public ParticleSystem changefx;

    public ParticleSystem celebrationEffect;

    public static EffectsController instance;

    void Start()
    {
        if (!instance)
        {
            instance = this;
        }   
    }

    void Update()
    {
        
    }
}
