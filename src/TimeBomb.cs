/*
 * Runs each bomb's 240-second countdown, beeping at shorter intervals as the end nears; Explode
 * shakes the camera and plays the blast. A bomb still inside the ship reloads SampleScene after 2
 * seconds, while one outside reports to BombSafelyRemoved.
 */
using UnityEngine;

public class TimeBomb : MonoBehaviour
{
    private float endtime = 4 * 60;
    private float timer;
    private float soundSleepTime = 10;
    private float soundPlayTime = 10;
    public bool insideShip = true;
    private bool exploding;
    private AudioSource myAudioSource;
    private AudioSource myExplosionAudioSource;

    private void Start()
    {
        myAudioSource = GetComponent<AudioSource>();
        myExplosionAudioSource = gameObject.transform.Find("ExplodeSound").GetComponent<AudioSource>();
        // Starts each bomb up to one second into its countdown, so bombs differ slightly in beep
        // timing and detonation.
        timer = UnityEngine.Random.Range(0f, 1f);
    }

    private void Endgame()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene("SampleScene");
    }
    public void Explode()
    {
        // Update calls Explode every frame once the timer passes endtime, so this flag limits the
        // effects to one run.
        if (!exploding)
        {
            float amount = 0.5f;
            if (insideShip)
            {
                amount = 3;
            }
            GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraController>().CameraShake(amount);
            myExplosionAudioSource.Play();
            Destroy(gameObject,3);
            if (insideShip)
            {
                Invoke("Endgame", 2);
            } else
            {
                GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraController>().BombSafelyRemoved(1);
            }
            exploding = true;
        }
    }
    
    private void PlaySound()
    {
        // Because soundPlayTime starts at 10, with the early 2-second gap the first beep comes
        // once the timer passes 12. The gaps then shrink to 1, 0.5, 0.25 and 0.1 seconds past 72,
        // 144, 216 and 228 seconds.
        if (timer > soundPlayTime + soundSleepTime)
        {
            myAudioSource.Play();
            soundPlayTime = timer;
        }
    }

    private void FixedUpdate()
    {
        timer += Time.deltaTime;
        if (timer > endtime * 0.95)
        {
            soundSleepTime = 0.1f;
        }
        else if(timer > endtime * 0.9)
        {
            soundSleepTime = 0.25f;
        }
        else if (timer > endtime * 0.6)
        {
            soundSleepTime = 0.5f;
        }
        else if (timer > endtime * 0.3)
        {
            soundSleepTime = 1f;
        } else
        {
            soundSleepTime = 2f;
        }


        PlaySound();
    }

    // Update is called once per frame
    void Update()
    {
        if (timer > endtime)
        {
            Explode();
        }
    }
}
