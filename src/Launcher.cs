/*
 * Drives an AreaEffector2D whose force stays at offMagnitude, which keeps its default of 0, until
 * EnableLauncher is called; it then holds launchMagnitude 100 for 3 seconds of physics steps
 * before dropping back.
 */
using UnityEngine;


public class Launcher : MonoBehaviour
{
    private AreaEffector2D myAreaEffector2D;
    private float launchMagnitude = 100;
    private float timer;
    private float offMagnitude;
    // Start is called before the first frame update
    void Start()
    {
        myAreaEffector2D = gameObject.GetComponent<AreaEffector2D>();
        myAreaEffector2D.forceMagnitude = offMagnitude;
    }


    private void FixedUpdate()
    {
        if (timer > 0)
        {
            myAreaEffector2D.forceMagnitude = launchMagnitude;
            timer -= Time.deltaTime;
        } else
        {
            myAreaEffector2D.forceMagnitude = offMagnitude;
        }
    }

    public void EnableLauncher()
    {
        timer = 3;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
