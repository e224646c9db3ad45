using UnityEngine;

public class RotateLight : MonoBehaviour
{
    readonly float RotationSpeed = 100;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Spins around the x axis at 100 degrees per second.
        transform.Rotate(Vector3.right * (RotationSpeed * Time.deltaTime));
    }
}
