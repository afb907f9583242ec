/*
 * Shows a measured frame rate in FrameText, refreshed every frequency seconds. Update adds one
 * rate estimate per frame, and the FPS coroutine started in Start averages them, colours the text
 * and resets the sums. StarPlay instead writes FrameRate to Application.targetFrameRate and shows
 * it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TargetFrameRate : MonoBehaviour
{
    #region public variables
    public bool ActiveFPS =true;
    public int nbDecimal = 1;
    public float frequency = 0.5f;
    public float Upfrequency = 0.1f;
    public float Fixedfrequency = 0.4f;
    public float updateInterval = 0.5f;
    public string TargetFRate;
    public static TargetFrameRate instance = null;
    public Text FrameText;
    public int FrameRate;
    #endregion

    float accum = 0;
    int frames = 0;
    float timeleft;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        timeleft = updateInterval;
        StartCoroutine(FPS());
    }
    /// <summary>
    /// Once per second while ActiveFPS is true, applies FrameRate as the target frame rate and
    /// writes it to FrameText.
    /// </summary>
    IEnumerator StarPlay()
    {
        while (ActiveFPS)
        {
            yield return new WaitForSeconds(1f);
            Application.targetFrameRate = FrameRate;
            TargetFRate = Application.targetFrameRate.ToString();
            FrameText.text = TargetFRate;
        }
    }
    
    IEnumerator FPS()
    {
        while (true)
        {
            // Average of the estimates since the last refresh: frames giving 50, 50 and 40 average
            // 46.67, shown as "46.7" with nbDecimal 1. With no frames counted yet, 0/0 gives NaN.
            float fps = accum / frames;
            FrameText.text = fps.ToString("f"+Mathf.Clamp(nbDecimal, 0, 10));
            // 30 or more is green, above 10 and below 30 is red, and 10 or less is yellow.
            FrameText.color = (fps >= 30) ? Color.green : ((fps > 10) ? Color.red : Color.yellow);
            accum = 0.0F;
            frames = 0;
            yield return new WaitForSeconds(frequency);
        }
    }
    void Update()
    {
        // At timeScale 1 and deltaTime 0.02 this adds 50. A paused frame (deltaTime 0) is skipped.
        if (Time.deltaTime == 0) return;
        accum += Time.timeScale / Time.deltaTime;
        ++frames;
    }
}
