/*
 * Registers itself as the static instance and turns collisions on this object into goods damage. A
 * hit lowers PlayManager's damage slider by MinDamage, and CallOnce then blocks further hits until
 * ResetCall clears it one second later. Once the slider is at zero, the next hit pins it there and
 * opens the health page; in PlayOne it also calls panel setting 19 and, during a mission, rewinds
 * the home page animations.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ManagerOnTruck : MonoBehaviour
{
    public static ManagerOnTruck instance;

    public Collision Body;
    public Transform InView;
    public GameObject MirrorObject;
    public Transform[] StartView;
    public GameObject Driver;

    [Header ("Health")]
    public bool CallOnce;
    private void Awake()
    {
        instance = this;
    }

    private void OnCollisionEnter(Collision other)
    {
        // The loop runs once per contact point, but CallOnce, set on the first pass, stops later
        // contacts of the same collision from dealing extra damage.
        foreach (var i in other.contacts)
        {
            Scene currentScene = SceneManager.GetActiveScene();
            // In PlayOne damage counts only while a mission is active; in PlayTwo it counts
            // whenever CallOnce is clear.
            if (currentScene.name == "PlayOne" && PlayManager.instance.MissionActive 
                && CallOnce == false)
            {
                Damage();
                CallOnce = true;
                Invoke("ResetCall", 1f);
            }

            if (SceneManager.GetActiveScene().name == "PlayTwo" && CallOnce == false)
            {
                Damage();
                CallOnce = true;
                Invoke("ResetCall", 1f);
            }
        }

      
    }


    void Damage()
    {
        // A hit while the slider is above zero only subtracts, so a value of 10 with MinDamage 10
        // drops to 0, and the failure branch runs only on the following hit.
        if (PlayManager.instance.GoodsDamageSlider.value > 0)
        {
          
            PlayManager.instance.GoodsDamageSlider.value -= PlayManager.instance.MinDamage;
        }
        else if (PlayManager.instance.GoodsDamageSlider.value <= 0)
        {
            PlayManager.instance.GoodsDamageSlider.value = 0;
            Scene currentScene = SceneManager.GetActiveScene();
            if (currentScene.name == "PlayOne")
            {
                PlayManager.instance.PanelSettings(19);

                if (PlayManager.instance.MissionActive)
                {

                    foreach (var i in UIAnimation.instance.HomePage)
                    {
                        i.DORestart();
                        i.DOPlayBackwards();
                    }
                    UIAnimation.instance.HealthPageOpen(true);
                }
            }

            if (SceneManager.GetActiveScene().name == "PlayTwo")
            {
                UIAnimation.instance.HealthPageOpen(true);
            }

       

        }
    }
    void ResetCall()
    {
        CallOnce = false;
    }
}
