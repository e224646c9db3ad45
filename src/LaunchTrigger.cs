/*
 * Starts a launch sequence when a 2D collider enters or stays in this trigger: the sound and
 * particles begin at once, the sibling Launcher is enabled after 2 seconds, and the particles stop
 * after 3. A 5-second cooldown, counted down in FixedUpdate, keeps a body resting in the trigger
 * from restarting the sequence before it ends.
 */
using UnityEngine;

public class LaunchTrigger : MonoBehaviour
{
    private ParticleSystem myParticleSystem;
    private AudioSource myAudioSource;
    private float triggerCooldownTimer;

    private void Start()
    {
        myParticleSystem = gameObject.GetComponent<ParticleSystem>();
        myAudioSource = gameObject.GetComponent<AudioSource>();
        // Stops the particle system so it emits nothing until the trigger first fires.
        Invoke("stopParticlesystem", 0);
    }

    private void FixedUpdate()
    {
        if (triggerCooldownTimer > 0)
        {
            triggerCooldownTimer -= Time.deltaTime;
        }
    }


    // Update is called once per frame
    void Update()
    {
        
    }

    private void playSound()
    {
        myAudioSource.Play();
    }

    private void startParticlesystem()
    {
        myParticleSystem.Play();
    }

    private void stopParticlesystem()
    {
        myParticleSystem.Stop();
    }

    private void sendLaunchSignal()
    {
        // Looks up a child named Launcher under this object's parent, so both objects must share a
        // parent.
        gameObject.transform.parent.Find("Launcher").GetComponent<Launcher>().EnableLauncher();
    }

    private void OnTriggerEnter2D(Collider2D collider)
    {
        if (triggerCooldownTimer <= 0)
        {
            Invoke("playSound", 0);
            Invoke("startParticlesystem", 0);
            Invoke("sendLaunchSignal", 2);
            Invoke("stopParticlesystem", 3);
            triggerCooldownTimer = 5;
        }
    }

    private void OnTriggerStay2D(Collider2D collider)
    {
        if (triggerCooldownTimer <= 0) {
            Invoke("playSound", 0);
            Invoke("startParticlesystem", 0);
            Invoke("sendLaunchSignal", 2);
            Invoke("stopParticlesystem", 3);
            triggerCooldownTimer = 5;
        }
    }
}
