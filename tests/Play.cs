using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts a scene through example/'s entry, as on a new phone, and reads what it shows.</summary>
public static class Play
{
    public static Shell Load(string scene)
    {
        PlayerPrefs.DeleteAll();
        Host.Log.Clear();
        Time.timeScale = 1f;
        SpleshPrompt.startup = false;
        PlayManager.ifAdShow = false;
        Advertisement.ready = true;
        Advertisement.result = ShowResult.Finished;
        var shell = new Shell();
        Assert.Equal("loaded " + scene + "\n", shell.Run("load " + scene).Split('\n').Last(l => l.Length > 0) + "\n");
        return shell;
    }

    /// <summary>The truck's four wheels into a zone, then the truck staying in it.</summary>
    public static void Park(Shell shell, string zone, string truck)
    {
        Vector3 at = Obj(zone).transform.position;
        shell.Run("move " + truck + " " + at.x + " 0 " + at.z);
        for (int w = 0; w < 4; w++) shell.Run("trigger enter " + zone + " Truck0Wheel" + w);
        shell.Run("trigger stay " + zone + " Truck0Collider");
    }

    /// <summary>A rewarded ad for a button index, watched to the end unless a test says otherwise.</summary>
    public static void Reward(Shell shell, int index)
    {
        shell.Run("send UnityAds buttonIndexShow " + index);
        shell.Run("send UnityAds ShowRewardedAd");
    }

    public static GameObject Obj(string name) { return Shell.Find(name); }
    public static string Text(string name) { return Obj(name).GetComponent<Text>().text; }
    public static bool On(string name) { return Obj(name).activeInHierarchy; }
    public static bool Logged(string line) { return Host.Log.Contains(line); }
}
