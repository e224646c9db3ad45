using UnityEngine;

public class Killbox : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// A player entering restarts the scene; a bomb entering counts as outside the ship, so it
    /// explodes safely and counts toward the win.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collider)
    {
        Debug.Log(collider.gameObject.tag);
        if (collider.gameObject.tag == "Player")
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene("SampleScene");
        }
        if (collider.gameObject.tag == "Bomb")
        {
            collider.gameObject.GetComponent<TimeBomb>().insideShip = false;
            collider.gameObject.GetComponent<TimeBomb>().Explode();
        }
    }
}
