/*
 * Follows cameraTarget with an orthographic camera that eases toward whichever Camerapoint-tagged
 * object lies nearest that target, after an opening zoom from size 40 to 20. Each frame Update
 * zooms, lerps toward targetCameraPoint, picks the nearest point again, then adds any shake.
 * TimeBomb calls CameraShake and BombSafelyRemoved, and once the Bomb count taken in Start reaches
 * zero the audio stops and the Endscreen child is shown.
 */
using System;
using UnityEngine;

public class CameraController : MonoBehaviour
{
    private Camera myCamera;

    //camera constants

    private float cameraMoveSpeed = 2;
    /// <summary>
    /// The zoom runs from cameraSize down to this value at zoomSpeed units per second, so 40 to 20
    /// at 20 per second takes one second.
    /// </summary>
    private float cameraSizeTarget = 20;
    private float cameraSize = 40;
    private float zoomSpeed = 20;
    private int bombCount = 5;

    public GameObject cameraTarget;
    public GameObject targetCameraPoint;

    //camera shake stuff
    private float shakeTime;
    private float shakeAmount;



    void Start()
    {
        myCamera = this.GetComponent<Camera>();
        UpdateCameraPoint();
        // Replaces the default of 5 with the number of Bomb-tagged objects present at start, which
        // BombSafelyRemoved counts down.
        bombCount = GameObject.FindGameObjectsWithTag("Bomb").Length;
    }



    public void CameraShake(float shakeTimeValue)
    {
        shakeTime = shakeTimeValue;
        // A duration above 1 gives a strong shake of up to 2 units each way, anything else 0.5;
        // TimeBomb passes 3 for a bomb inside the ship and 0.5 for one outside.
        if (shakeTime > 1)
        {
            shakeAmount = 2;
            return;
        }
        shakeAmount = 0.5f;
    }

    private void RollCredits()
    {
        gameObject.GetComponent<AudioSource>().Stop();
        gameObject.transform.Find("Endscreen").gameObject.SetActive(true);
    }

    public void BombSafelyRemoved(int count)
    {
        bombCount -= count;
        if (bombCount <= 0)
        {
            RollCredits();
            Debug.Log("Big Win");
        }
    }

    //find nearest camerapoint
    private GameObject FindClosestCamerapoint()
    {
        GameObject[] gos = GameObject.FindGameObjectsWithTag("Camerapoint");
        GameObject closestCameraPoint = null;
        float distance = Mathf.Infinity;
        foreach (GameObject go in gos)
        {
            Vector3 diff = go.transform.position - cameraTarget.transform.position;
            float curDistance = diff.sqrMagnitude;
            // Squared distances keep the same ordering without a square root; the result stays
            // null if no Camerapoint exists.
            if (curDistance < distance)
            {
                closestCameraPoint = go;
                distance = curDistance;
            }
        }
        return closestCameraPoint;

    }

    //set camera target pos
    private void UpdateCameraPoint()
    {
        targetCameraPoint = FindClosestCamerapoint();
    }

    // Update is called once per frame
    void Update()
    {
        if (cameraSize > cameraSizeTarget)
        {
            cameraSize -= Time.deltaTime * zoomSpeed;
            if (cameraSize < cameraSizeTarget)
            {
                cameraSize = cameraSizeTarget;
            }
            myCamera.orthographicSize = cameraSize;
        }
        // The lerp factor scales with the frame's deltaTime, so the follow speed is set per second,
        // not per frame.
        Vector2 v = Vector2.Lerp(transform.position, targetCameraPoint.transform.position, cameraMoveSpeed * Time.deltaTime);
        transform.position = new Vector3(v.x, v.y, -10);

        UpdateCameraPoint();
        if (shakeTime > 0)
        {
            transform.position = new Vector3(UnityEngine.Random.Range(transform.position.x - shakeAmount, transform.position.x + shakeAmount), UnityEngine.Random.Range(transform.position.y - shakeAmount, transform.position.y + shakeAmount), transform.position.z);
            shakeTime -= Time.deltaTime;
        }
    }
}
