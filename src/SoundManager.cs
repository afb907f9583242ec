using System.Collections;
using UnityEngine;

public class SoundManager : MonoBehaviour {


	public AudioSource Horn;
	public AudioSource BGMusic;


	// Use this for initialization
	void Start () {
		StartCoroutine (SoundFixedUpdate ());
	}

	/// <summary>
	/// Volumes follow the sliders at the TargetFrameRate interval rather than every frame; the loop
	/// runs until this object stops its coroutines.
	/// </summary>
	IEnumerator SoundFixedUpdate () {
		while (true)
		{
			if(Horn)
				Horn.volume = PlayManager.instance.EffectSlider.value;

			if(BGMusic)
				BGMusic.volume = PlayManager.instance.MusicSlider.value;

			yield return new WaitForSeconds(TargetFrameRate.instance.frequency);
		}
	}



	public void PlayHorn()
	{
		Horn.Play ();
	}


	public void PlayMusic()
	{
		// Starts the music when it is stopped and stops it when it plays.
		if (!BGMusic.isPlaying)
			BGMusic.Play();
		else
			BGMusic.Stop();
	}
}
