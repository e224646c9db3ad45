using UnityEngine;

/// <summary>
/// Picks a random sprite every frame, needing at least 3 entries, since integer Range(0, 3) gives 0
/// to 2.
/// </summary>
public class RandomSpriteOffset : MonoBehaviour
{
    private SpriteRenderer mySpriteRenderer;
    public Sprite[] mySprites;

    // Start is called before the first frame update
    void Start()
    {
        mySpriteRenderer = GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        mySpriteRenderer.sprite = mySprites[UnityEngine.Random.Range(0, 3)];
    }
}
