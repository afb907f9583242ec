/*
 * Runs a minutes-and-seconds countdown while startCounter is set, refilling seconds from minutes
 * and, at zero, stopping and opening the time-out page for the active scene. Every frame, even
 * when stopped, it writes minutes and seconds into timerText as "MM : SS", and once levelComplete
 * is set it copies that text to the offroad or drop-point result label. Counting time accumulates
 * in _thetimetaken, which ConvertSecondsToMinutes clears when it loads new values.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TImerScript : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so it refers to the most recently awakened instance.
	/// </summary>
	public static TImerScript instance;
	public Text timerText;
	public bool startCounter;
	public float goTimer;
	public int realSeconds;
	public float seconds;
	public float minutes;
	public NewUIManager _uimng;

	/// <summary>
	/// Grows by frame time only while counting with seconds above zero.
	/// </summary>
	public float _thetimetaken;


	[Header("For Offroad")]
	public bool levelComplete;


	float ms;
	public bool once=true;


	void Awake()
	{
		instance=this;
	}
	void Start()
	{
		// Outside PlayOne, timerText and _uimng keep whatever the inspector assigned.
		if (SceneManager.GetActiveScene ().name == "PlayOne") {
			timerText = gameObject.GetComponent<Text> ();
			_uimng=FindObjectOfType<NewUIManager> ();
		}
	}

	void Update()
	{
		if (startCounter) {
				
			if (seconds > 0) {
				seconds -= Time.deltaTime;
				_thetimetaken+=Time.deltaTime;
				ms = (int)((seconds * 1000) % 1000);
			} else {
				// The refill runs before the end check, so with minutes left seconds becomes 60
				// and the end branch is skipped this frame; for example, 1:00 becomes 0 minutes
				// and 60 seconds.
				if (seconds == 0 || seconds < 0)
				if (minutes > 0) {
					seconds = 60;
					minutes--;
				}
				if (seconds == 0 || seconds < 0)
				if (minutes == 0) {
                    startCounter = false;
                    seconds = 0;
                    timerText.text = "00 : 00";
                    Scene thisScene = SceneManager.GetActiveScene ();
                        if (thisScene.name == "PlayOne" && PlayManager.instance.MissionActive)
                        {
                            PlayManager.instance.PanelSettings(20);
                        foreach (DG.Tweening.DOTweenAnimation child in UIAnimation.instance.HomePage) {
                            child.DORestart (false);
                            child.DOPlayBackwards ();
                        }
                        UIAnimation.instance.TimeOutPageOpen (true);
					}
                        if(thisScene.name == "PlayTwo")
                        {
                            UIAnimation.instance.TimeOutPageOpen (true);
                        }
					}
			}
            
                // In PlayOne the countdown also stops as soon as the mission is no longer active.
                Scene currentScene = SceneManager.GetActiveScene();
                if (currentScene.name == "PlayOne" && PlayManager.instance.MissionActive == false)
                {
                    startCounter = false;
                    timerText.text = "00 : 00";
                }
            
        }

		// The 9.5 threshold matches "f0" rounding: 9.7 seconds prints as 10, so 3 minutes shows
		// "03 : 10" rather than "03 : 010".
		if (minutes < 10 && seconds >= 9.5f) {
			timerText.text = "0" + minutes.ToString () + " : " + seconds.ToString ("f0");
		}
		else  if (minutes > 9 && seconds < 10) {
			timerText.text = minutes.ToString () + " : 0" + seconds.ToString ("f0");
		}
		else  if (minutes < 10 && seconds < 10) {
			timerText.text = "0" + minutes.ToString () + " : 0" + seconds.ToString ("f0");
		}
		else{
			timerText.text = minutes.ToString () + " : " + seconds.ToString ("f0");
		}

		if (levelComplete) {
				if (SceneManager.GetActiveScene().name =="PlayTwo") {
					OffroadManager.Instance.TimerText3.text=timerText.text;
				}

			if(SceneManager.GetActiveScene().name =="PlayOne")
				NewDropPoint.instance._timetakentextminutes.text = timerText.text;
		}
	}

	void TimeIncreament()
	{
		int _theTimeTaken=(int)_thetimetaken;
		seconds=_theTimeTaken%60;
		minutes=_theTimeTaken/60;
		if(_thetimetaken<60)
		{
			minutes=0;
		}	
	}

	public void ResetTImer()
	{
		timerText.text = "00 : 00";
		seconds = 0;
		minutes = 0;
	}

	/// <summary>
	/// Truncates to whole seconds, so 125.9 gives 2 minutes and 5 seconds.
	/// </summary>
	public void ConvertSecondsToMinutes(float _totalSeconds)
	{
		int _theTimeTaken=(int)_totalSeconds;
		seconds=_theTimeTaken%60;
		minutes=_theTimeTaken/60;
		_thetimetaken=0;
	}
}
