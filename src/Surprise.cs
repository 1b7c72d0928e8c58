/*
 * Plays a spark burst on two emitters and a flash animation, each with its own sound. Sparks stay
 * on until the End scheduled by PulseSquip turns them off.
 */
using UnityEngine;

public class Surprise : MonoBehaviour {
    public ParticleEmitter sparks1;
    public ParticleEmitter sparks2;

    private SoundManager soundManager;

    void Awake()
    {
        // Looked up once, so the scene needs an object named SoundManager before Awake.
        soundManager = GameObject.Find("SoundManager").GetComponent<SoundManager>();
    }
	

    /// <summary>
    /// Sparks keep emitting for time seconds; a second call replaces the pending End.
    /// </summary>
    public void PulseSquip(float time)
    {
        sparks1.emit = true;        
        sparks2.emit = true;

        soundManager.PlayOneShot(soundManager.surpriseSound);

        CancelInvoke("End");
        Invoke("End", time);
    }

    public void PulseFlash()
    {
        animation.Play();
        soundManager.PlayOneShot(soundManager.flashSound);
    }

    void End()
    {
        sparks1.emit = false;
        sparks2.emit = false;
    }
}
