/*
 * Counts down a four-minute limit from scene start and writes the remaining time as mm:ss to
 * myText every frame.
 */
using UnityEngine;
using TMPro;

public class CycleInstructions : MonoBehaviour
{
    public TextMeshProUGUI myText;
    string[] instructions;
    private float timer;

    private void Start()
    {
        myText.text = "";
    }

    private void DrawRemainingTime()
    {
        float remTime = 60 * 4 - timer;
        if (remTime < 0)
        {
            remTime = 0;
        }
        float intMins = Mathf.Floor(remTime / 60);
        float intSeconds = Mathf.Floor(remTime % 60);
        int intSecondsLength = intSeconds.ToString().Length;
        string s = "0" + intMins.ToString() + ":";
        // Pads single-digit seconds: with timer at 235.5, remTime is 4.5, giving minutes 0 and
        // seconds 4, so the text reads 00:04.
        if (intSecondsLength == 1)
        {
            s += "0";
        }
        s += intSeconds.ToString();
        Debug.Log(s);
        myText.text = s;
    }


    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;
        DrawRemainingTime();
    }
}
