/*
 * Flies the ship from keyboard input: Update reads the keys, records the turn direction and
 * whether thrust is on, and switches the matching engine particles and sounds, while FixedUpdate
 * turns those flags into torque and forward force on the Rigidbody2D. The three engines are child
 * objects named FartEngine, RightEarEngine and LeftEarEngine, each supplying a ParticleSystem and
 * an AudioSource. R or Escape reloads SampleScene.
 */
using UnityEngine;

public class TiltController : MonoBehaviour
{
    private Rigidbody2D myRigidbody2D;
    private ParticleSystem myFartParticleSystem;
    private ParticleSystem myRightEarParticleSystem;
    private ParticleSystem myLeftEarParticleSystem;
    private AudioSource myFartAudioSource;
    private AudioSource myRightEarAudioSource;
    private AudioSource myLeftEarAudioSource;
     
    private float tiltForce = 10;
    private float thrustForce = 20;
    /// <summary>
    /// Holds 1 for a clockwise turn, -1 for counter-clockwise and 0 for none; it is set in Update
    /// and read in FixedUpdate so the forces are applied at the physics rate.
    /// </summary>
    private int moveDirection;
    /// <summary>
    /// Holds 1 while a thrust key is held, else 0.
    /// </summary>
    private int engineOn;

    /// <summary>
    /// These flags make the Play and Stop helpers act only on a change, so a held key does not
    /// restart the clip every frame.
    /// </summary>
    private bool playingFartSound;
    private bool playingEarSound;

    void Start()
    {
        myRigidbody2D = gameObject.GetComponent<Rigidbody2D>();
        myFartParticleSystem = gameObject.transform.Find("FartEngine").GetComponent<ParticleSystem>();
        myRightEarParticleSystem = gameObject.transform.Find("RightEarEngine").GetComponent<ParticleSystem>();
        myLeftEarParticleSystem = gameObject.transform.Find("LeftEarEngine").GetComponent<ParticleSystem>();
        myFartAudioSource = gameObject.transform.Find("FartEngine").GetComponent<AudioSource>();
        myRightEarAudioSource = gameObject.transform.Find("RightEarEngine").GetComponent<AudioSource>();
        myLeftEarAudioSource = gameObject.transform.Find("LeftEarEngine").GetComponent<AudioSource>();
        StopFartParticlesystem();
        myFartParticleSystem.Stop();
    }


    private void StartFartParticlesystem()
    {
        myFartParticleSystem.Play();
    }

    private void StopFartParticlesystem()
    {
        myFartParticleSystem.Stop();
    }

    private void StartRightEarParticlesystem()
    {
        myRightEarParticleSystem.Play();
    }

    private void StopRightEarParticlesystem()
    {
        myRightEarParticleSystem.Stop();
    }
    private void StartLeftEarParticlesystem()
    {
        myLeftEarParticleSystem.Play();
    }

    private void StopLeftEarParticlesystem()
    {
        myLeftEarParticleSystem.Stop();
    }

    private void PlayFartSound()
    {
        if (!playingFartSound)
        {
            myFartAudioSource.Play();
            playingFartSound = true;
        }
    }

    private void StopFartSound()
    {
        if (playingFartSound)
        {
            myFartAudioSource.Stop();
            playingFartSound = false;
        }
    }
    /// <summary>
    /// Both turn directions play the right ear AudioSource.
    /// </summary>
    private void PlayEarSound()
    {
        if (!playingEarSound)
        {
            myRightEarAudioSource.Play();
            playingEarSound = true;
        }
    }

    private void StopEarSound()
    {
        if (playingEarSound)
        {
            myRightEarAudioSource.Stop();
            playingEarSound = false;
        }
    }

    private void FixedUpdate()
    {
        if (moveDirection == 1)
        {
            myRigidbody2D.AddTorque(-1 * tiltForce);
        } else if(moveDirection == -1)
        {
            myRigidbody2D.AddTorque(tiltForce);
        }
        if (engineOn == 1)
        {
            // Using transform.up makes the thrust push along the ship's current tilt, so turning
            // changes where the 20 units of force go.
            myRigidbody2D.AddForce(transform.up* thrustForce);
        } 
    }

    // Update is called once per frame
    void Update()
    {
        //Move ship
        if (Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.RightArrow))
        {
            // Turning right fires the left ear engine and turning left fires the right one, the
            // side opposite the turn.
            moveDirection = 1;
            StartLeftEarParticlesystem();
            StopRightEarParticlesystem();
            PlayEarSound();
        } else if (Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow))
        {
            moveDirection = -1;
            StartRightEarParticlesystem();
            StopLeftEarParticlesystem();
            PlayEarSound();
        } else
        {
            moveDirection = 0;
            StopRightEarParticlesystem();
            StopLeftEarParticlesystem();
            StopEarSound();
        }
        //Thrust
        if (Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.UpArrow) || Input.GetKey(KeyCode.Space))
        {
            // W, Up Arrow and Space all count as thrust, and releasing them stops both the
            // particles and the sound.
            engineOn = 1;
            StartFartParticlesystem();
            PlayFartSound();
        } else
        {
            engineOn = 0;
            StopFartParticlesystem();
            StopFartSound();
        }
        //Restart level
        if (Input.GetKey(KeyCode.R) || Input.GetKey(KeyCode.Escape))
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene("SampleScene");
        }
    }
}
