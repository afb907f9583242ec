/*
 * Chooses which trailer variant is shown. TrailerActive enables only the PlayerLoader entry at
 * CurrentTrailer and picks one wheel set for trailer 0 and the other for any other index. On a
 * Player-tagged object it also points the RCCTruckTrailer's COM at the matching transform. In
 * PlayOne, Start applies that setup and hides the trailer, showing it again only in free mode;
 * GetTrailer lets other code switch variants. A trigger child reads CurrentTrailer from this
 * component when the truck reaches it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TrailerManager : MonoBehaviour
{
	# region Variables

	[Separator ("Trailer Settings")]
	public GameObject Trailer;
	public GameObject[] PlayerLoader;
	public GameObject[] wheelsActive1;
	public GameObject[] wheelsActive2;
    public GameObject Com1;
	public GameObject Com2;
    public GameObject TrailerReset;
	public int CurrentTrailer;
	public bool IsOffroad;

	#endregion



	// Use this for initialization
	void Start ()
	{
		if (SceneManager.GetActiveScene ().name == "PlayOne") {
            TrailerActive();

			TrailerOff ();

            if (PlayManager.instance.IsFreeMode)
            {
                TrailerOn();
                GetTrailer(CurrentTrailer);
            }
		}
	}

    /// <summary>
    /// OnEnable runs on every reactivation, so in PlayTwo the trailer's rotation, not its position,
    /// is reset each time.
    /// </summary>
    private void OnEnable()
    {
		if (SceneManager.GetActiveScene ().name == "PlayTwo")
        {
            ResetTrailerTransform();
        }
    }

	# region Functions

    public void TrailerOn()
    {
        Trailer.SetActive(true);
    }

	public void TrailerOff()
	{
		Trailer.SetActive (false);
	}

	public void GetTrailer(int num)
	{
		CurrentTrailer = num;
        TrailerActive();
	}

    void TrailerActive()
    {
        foreach (GameObject child in PlayerLoader)
        {
            child.SetActive(false);
        }

        if(CurrentTrailer==0)
        {
            foreach (GameObject child in wheelsActive1)
            {
                child.SetActive(true);
            }
            foreach (GameObject child in wheelsActive2)
            {
                child.SetActive(false);
            }
        }
        else
        {
            foreach (GameObject child in wheelsActive1)
            {
                child.SetActive(false);
            }
            foreach (GameObject child in wheelsActive2)
            {
                child.SetActive(true);
            }
        }
        if (gameObject.tag == "Player")
        {
            if (CurrentTrailer == 0)
            {
                Trailer.GetComponent<RCCTruckTrailer>().COM = Com1.transform;
            }
            else
            {
                Trailer.GetComponent<RCCTruckTrailer>().COM = Com2.transform;
            }
        }
        // CurrentTrailer must be a valid PlayerLoader index; this runs after the loop, so exactly
        // this entry stays active.
        PlayerLoader [CurrentTrailer].SetActive (true);
    }

    public void ResetTrailerTransform()
    {
        Trailer.transform.rotation = TrailerReset.transform.rotation;
    }


	#endregion
}
