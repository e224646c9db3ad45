/*
 * Holds a Light2D at intensity 0.8 and, in about one frame out of 99, dims it to between 0.3 and
 * 0.6 for that frame only.
 */
using UnityEngine;
using UnityEngine.Experimental.Rendering.Universal;

public class LightFlicker : MonoBehaviour
{
    private Light2D myLight;
    void Start()
    {
        myLight = gameObject.GetComponent<Light2D>();
    }

    // Update is called once per frame
    void Update()
    {
        myLight.intensity = 0.8f;
        if (UnityEngine.Random.Range(1,100) < 2){
            myLight.intensity = UnityEngine.Random.Range(0.3f, 0.6f);
        }
    }
}
