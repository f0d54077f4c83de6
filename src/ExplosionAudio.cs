/*
 * Plays the attached AudioSource once on start at 90% of the global sound level.
 */
using UnityEngine;

public class ExplosionAudio : MonoBehaviour
{
    AudioSource _AS;

    void Start()
    {
        _AS = GetComponent<AudioSource>();
        _AS.volume = GameControl.soundBar * 0.9f;
        _AS.Play();
    }

    
}
