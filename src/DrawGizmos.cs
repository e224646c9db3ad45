using UnityEngine;

/// <summary>
/// Holds no logic; gizmo and update hooks are empty.
/// </summary>
public class DrawGizmos : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }
    private void OnDrawGizmos()
    {
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
