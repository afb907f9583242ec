/*
 * Highlights one of several map point images and maps the stored map choice to a city index on
 * PlayManager. Outside PlayOne, Start restores the saved MapSelected choice (defaulting to 2,
 * East) and marks its point, while in PlayOne it clears all points. Either way the saved choice is
 * then translated to a city and passed to CitySelected. SelectPoint saves a new choice and
 * highlights only that point.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MapSelection : MonoBehaviour
{
    public Sprite Selected;
    public Sprite UnSelected;
    public Image[] MapPoint;

    //To hold the selected MapPoint Side
    //0 = North 1 = South 2 = East 3 = West
    private int MapSelected = 2;
    // Start is called before the first frame update
    void Start()
    {
        // Any exception from GameStart, such as a saved index outside MapPoint or a missing
        // PlayManager instance, is swallowed so Start carries on.
        try
        {
            GameStart();
        }
        catch (System.Exception)
        {
        }
    }

    private void GameStart()
    {
        //Initially catch third point which points to East side
        if (SceneManager.GetActiveScene().name != "PlayOne")
        {
            if (!PlayerPrefs.HasKey("MapSelected"))
            {
                MapSelected = 2;
                PlayerPrefs.SetInt("MapSelected", MapSelected);
                MapPoint[MapSelected].sprite = Selected;
            }
            else
            {
                MapSelected = PlayerPrefs.GetInt("MapSelected");
                MapPoint[MapSelected].sprite = Selected;
            }
        }

        else
        {
            //Reset all map points
            for (int i = 0; i < MapPoint.Length; i++)
            {
                MapPoint[i].sprite = UnSelected;

            }
        }
       

        // This reads the preference rather than the field, so PlayOne still uses the saved choice,
        // and with no key saved GetInt returns 0, giving North and city 1. The side-to-city order
        // is not sequential: North 1, South 3, East 0, West 2. Values outside 0 to 3 select no
        // city.
        switch (PlayerPrefs.GetInt("MapSelected"))
        {
            //North
            case 0:
                PlayManager.instance.CitySelected(1);
                break;

            //South
            case 1:
                PlayManager.instance.CitySelected(3);
                break;
            //East
            case 2:
                PlayManager.instance.CitySelected(0);
                break;
            //West
            case 3:
                PlayManager.instance.CitySelected(2);
                break;
        }
    }

    /// <summary>
    /// Clears highlights only in PlayOne and leaves the saved choice unchanged.
    /// </summary>
    public void ResetSelectPoint()
    {
        if (SceneManager.GetActiveScene().name == "PlayOne")
        {
            //Reset all map points
            for (int i = 0; i < MapPoint.Length; i++)
            {
                MapPoint[i].sprite = UnSelected;

            }
        
        }
    }
    /// <summary>
    /// Num must be a valid index into MapPoint; only in PlayOne is the chosen image's enabled flag
    /// forced on.
    /// </summary>
    public void SelectPoint(int Num)
    {
        for (int i = 0; i < MapPoint.Length; i++)
        {
            MapPoint[i].sprite = UnSelected;

        }

        PlayerPrefs.SetInt("MapSelected", Num);
        MapPoint[Num].sprite = Selected;
        if (SceneManager.GetActiveScene().name == "PlayOne")
        {
            MapPoint[Num].enabled = true;
        }

    }
}
