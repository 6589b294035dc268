/*
 * Keeps one persistent audio singleton. The first instance survives scene loads, a later duplicate
 * has this component destroyed, and PlayClip plays one-shot clips on AS.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public static SoundManager instance;
    public AudioSource AS, bgAudioSource;

    public AudioClip stone;
    public AudioClip wood;
    public AudioClip drum;
    public AudioClip cart;
    public AudioClip victory;
    public AudioClip lose;
    public AudioClip hit;

    private void Awake()
    {
        if (!instance)
        {
            instance = this;
            DontDestroyOnLoad(this);
        }
        else
            DestroyImmediate(this);
       
        // Disables background audio at startup, and this line also runs after a duplicate's
        // component has been destroyed.
        bgAudioSource.enabled = false;
    }

    public void PlayClip(AudioClip audioClip)
    {
        AS.PlayOneShot(audioClip);  
    }

    public void PlayHitSound()
    {

    }
}
