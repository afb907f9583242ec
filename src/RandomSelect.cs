/*
 * Each time the exit panel is enabled, picks a random image, chooses which logo shows and replays
 * its tweens from the start.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Fabric;
using Fabric.Crashlytics;

public class RandomSelect : MonoBehaviour
{
    public Sprite[] ExitAdImage;
    public Image ExitAd;
    public int num;
    public GameObject Logo1;
    public GameObject Logo2;

    [Header("Animation")]
    public DOTweenAnimation[] ExitComponent;

    private void OnEnable()
    {


        // The int Range excludes its upper bound, so Length lets every sprite be picked.
        num = Random.Range (0, ExitAdImage.Length);
        // Index 2 shows Logo1; every other pick shows Logo2.
        if (num ==2) {
			Logo1.SetActive (true);
			Logo2.SetActive (false);
		} 
		else{
			Logo1.SetActive (false);
			Logo2.SetActive (true);
		}
        ExitAd.sprite = ExitAdImage[num];

        // DORestart rewinds each tween first so DOPlayForward always plays from the beginning.
        DoReset();
        DoAnimate();



    }

    void DoReset()
    {
        foreach (DOTweenAnimation anim in ExitComponent)
        {
            anim.DORestart();
        }
    }

    void DoAnimate()
    {
        foreach (DOTweenAnimation anim in ExitComponent)
        {
            anim.DOPlayForward();
        }
    }
	
	/// <summary>
	/// Calls Crashlytics to raise a crash and then a non-fatal report.
	/// </summary>
	public void CheckCrash()
	{
		
		Crashlytics.Crash();
		Crashlytics.ThrowNonFatal();										  
										  
	}
}
