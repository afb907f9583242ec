/*
 * Checks props and helper scripts in the city and off-road scenes: the gate, the garage door,
 * warehouse and depot cargo, and the AI car's distance switch. It also checks the cameras, the
 * explosion, the fire and the frame-rate label. Each test loads a scene with Play.Load, then fires
 * trigger events, sets fields, moves objects and advances time through Shell commands. It then
 * reads positions, active states and Host's object list. Wait times in the checks fall just before
 * and just after the expected event.
 */
using System.Linq;
using DG.Tweening;
using UnityEngine;
using Xunit;

public class WorldTests
{
    /// <summary>
    /// Reads an object's world x, used here for the door positions.
    /// </summary>
    static float X(string name) { return Play.Obj(name).transform.position.x; }

    [Fact]
    public void GateOpensForTheTruckAndClosesAfter()
    {
        Shell shell = Play.Load("PlayOne");
        // A collider that is not the truck leaves the gate shut, with the left door at its closed
        // x of 498.
        shell.Run("trigger enter Gate AICar");
        shell.Run("run 1");
        Assert.Equal(498f, X("LeftDoor"));
        // The doors slide about one unit per second over two units. After 1 second the left door
        // is near 497 and the right near 503, and later they rest fully open at 496 and 504.
        shell.Run("trigger enter Gate Truck0Collider");
        shell.Run("run 1");
        Assert.InRange(X("LeftDoor"), 496.9f, 497.1f);
        Assert.InRange(X("RightDoor"), 502.9f, 503.1f);
        shell.Run("run 5");
        Assert.Equal(496f, X("LeftDoor"));
        Assert.Equal(504f, X("RightDoor"));
        // Once the truck leaves, the left door is back at 498 within 3 seconds.
        shell.Run("trigger exit Gate Truck0Collider");
        shell.Run("run 3");
        Assert.Equal(498f, X("LeftDoor"));
    }

    [Fact]
    public void GarageDoorTweenPlaysForwardOnEntryAndBackOnExit()
    {
        Shell shell = Play.Load("PlayOne");
        DOTweenAnimation tween = Play.Obj("GarageDoorTween").GetComponent<DOTweenAnimation>();
        shell.Run("trigger enter GarageDoor Truck0Collider");
        // The truck entering plays the door tween forward, and leaving plays it backwards.
        Assert.True(tween.isPlaying && !tween.isBackwards);
        shell.Run("trigger exit GarageDoor Truck0Collider");
        Assert.True(tween.isBackwards);
        // In free mode, turning the door object off and on again restores DoorActive to true.
        shell.Run("set GarageDoor TriggerTag.DoorActive false");
        PlayerPrefs.SetInt("IsFreeMode", 1);
        Play.Obj("GarageDoor").SetActive(false);
        Play.Obj("GarageDoor").SetActive(true);
        Assert.True(Play.Obj("GarageDoor").GetComponent<TriggerTag>().DoorActive);
    }

    [Fact]
    public void WarehouseShowsItsCargoOneBySpawnTime()
    {
        Shell shell = Play.Load("PlayOne");
        // Cargo appears by spawn time rather than child order: Crate0 appears at once, Crate2
        // within 0.5 seconds, and Crate1 is still hidden.
        shell.Run("trigger enter Warehouse Truck0Collider");
        Assert.True(Play.Obj("Crate0").activeSelf);
        Assert.False(Play.Obj("Crate1").activeSelf);
        shell.Run("run 0.5");
        Assert.True(Play.Obj("Crate2").activeSelf);
        // In an unload-on-exit setup, leaving the warehouse hides every crate that was shown.
        shell.Run("set Warehouse LoadUnLoad.ActiveTrigger Exit");
        shell.Run("set Warehouse LoadUnLoad.Load false");
        shell.Run("set Warehouse LoadUnLoad.UnLoad true");
        shell.Run("trigger exit Warehouse Truck0Collider");
        Assert.False(Play.Obj("Crate0").activeSelf || Play.Obj("Crate2").activeSelf);
    }

    [Fact]
    public void LoadAndUnloadTogetherShowThenHideTheCargo()
    {
        Shell shell = Play.Load("PlayOne");
        // With UnLoad also set, cargo first appears and is then hidden: Crate2 shows by 0.7
        // seconds and every crate is hidden by 1.4.
        shell.Run("set Warehouse LoadUnLoad.UnLoad true");
        shell.Run("trigger enter Warehouse Truck0Collider");
        shell.Run("run 0.7");
        Assert.True(Play.Obj("Crate2").activeSelf);
        shell.Run("run 0.7");
        Assert.False(Play.Obj("Crate0").activeSelf || Play.Obj("Crate2").activeSelf);
    }

    [Fact]
    public void FinishTaggedObjectsAreDestroyedAfterAFifthOfASecond()
    {
        Shell shell = Play.Load("PlayOne");
        shell.Run("set Warehouse LoadUnLoad.DestroyActive true");
        // With DestroyActive set, Crate1 entering the trigger is destroyed after about 0.2
        // seconds. It still exists at 0.1 seconds and is gone by 0.25.
        shell.Run("trigger enter Warehouse Crate1");
        shell.Run("run 0.1");
        Assert.False(Play.Obj("Crate1") == null);
        shell.Run("run 0.15");
        Assert.DoesNotContain(Host.Objects, g => g.name == "Crate1");
    }

    [Fact]
    public void WarehouseKeepsSpawningWhileTheTruckStaysInside()
    {
        Shell shell = Play.Load("PlayOne");
        // With a one-second respawn time, three crate copies exist by 0.65 seconds and Crate0 has
        // a second copy by 2.35. Once the truck leaves, no more copies appear over the next 5
        // seconds.
        shell.Run("set Warehouse LoadUnLoad.SpawnActive true");
        shell.Run("set Warehouse LoadUnLoad.ReSpawnTime 1");
        shell.Run("trigger enter Warehouse Truck0Collider");
        shell.Run("run 0.65");
        Assert.Equal(3, Host.Objects.Count(g => g.name == "Crate0(Clone)" || g.name == "Crate1(Clone)" || g.name == "Crate2(Clone)"));
        shell.Run("run 1.7");
        Assert.Equal(2, Host.Objects.Count(g => g.name == "Crate0(Clone)"));
        shell.Run("trigger exit Warehouse Truck0Collider");
        int copies = Host.Objects.Count(g => g.name.EndsWith("(Clone)"));
        shell.Run("run 5");
        Assert.Equal(copies, Host.Objects.Count(g => g.name.EndsWith("(Clone)")));
    }

    [Fact]
    public void DepotCopiesEachChildOnEntryAndRebuildsItsList()
    {
        Shell shell = Play.Load("PlayOne");
        // Each child is copied once on entry at its own time: Pallet0 by 0.4 seconds with no
        // Pallet1 yet, then Pallet2 by 1.4.
        shell.Run("trigger enter Depot Truck0Collider");
        shell.Run("run 0.4");
        Assert.Single(Host.Objects, g => g.name == "Pallet0(Clone)");
        Assert.DoesNotContain(Host.Objects, g => g.name == "Pallet1(Clone)");
        shell.Run("run 1");
        Assert.Single(Host.Objects, g => g.name == "Pallet2(Clone)");
        // After a child is added, setting SpawnTime through the shell is expected to rebuild
        // LoadList to four entries, counting the new child.
        new GameObject("Pallet3").transform.SetParent(Play.Obj("Depot").transform);
        shell.Run("set Depot LoadUnloadClass.SpawnTime 0.35");
        Assert.Equal(4, Play.Obj("Depot").GetComponent<LoadUnloadClass>().LoadList.Length);
    }

    [Fact]
    public void AICarDrivesOnlyNearThePlayer()
    {
        Shell shell = Play.Load("PlayOne");
        // With the truck 2000 units away, both AI controllers are off. At 1300 the recorded
        // distance is 1000 and both controllers are on.
        shell.Run("move Truck0 2000 0 0");
        Assert.False(Play.Obj("AICar").GetComponent<RCCAICarController>().enabled);
        Assert.False(Play.Obj("AICar").GetComponent<RCCCarControllerV2>().enabled);
        shell.Run("move Truck0 1300 0 0");
        Assert.Equal(1000f, Play.Obj("AICar").GetComponent<AIManager>().ThisDistance);
        Assert.True(Play.Obj("AICar").GetComponent<RCCAICarController>().enabled);
        Assert.True(Play.Obj("AICar").GetComponent<RCCCarControllerV2>().enabled);
    }

    [Fact]
    public void CameraAndMapHelpers()
    {
        Shell shell = Play.Load("PlayOne");
        shell.Run("move Truck0 0 0 0");
        // The orbit camera keeps its 20-unit distance from the truck at the origin while moving
        // about 3.5 units in x over one second.
        shell.Run("move OrbitCamera 0 0 -20");
        shell.Run("run 1");
        Vector3 orbit = Play.Obj("OrbitCamera").transform.position;
        Assert.InRange(Vector3.Distance(orbit, Vector3.zero), 19.99f, 20.01f);
        Assert.InRange(orbit.x, 3.45f, 3.55f);
        Vector3 toCamera = Play.Obj("MainCamera").transform.position - Play.Obj("Billboard").transform.position;
        // The billboard's rotation looks straight toward the main camera.
        Assert.Equal(Quaternion.LookRotation(toCamera).ToString(), Play.Obj("Billboard").transform.rotation.ToString());
        shell.Run("run 10");
        // After 10 seconds the windmill has turned to match the WindmillTo rotation.
        Assert.Equal(Play.Obj("WindmillTo").transform.rotation.ToString(), Play.Obj("Windmill").transform.rotation.ToString());
        shell.Run("set FrustumSkew ObliqueFrustum.HorizOblique 0.3");
        // HorizOblique is written into the projection matrix at row 0, column 2.
        Assert.Equal(0.3f, Camera.main.projectionMatrix[0, 2]);
        shell.Run("send MiniMapManager SetCameraChild");
        Assert.Same(Play.Obj("Truck0Collider").transform, Play.Obj("MiniMapCamera").transform.parent);
    }

    [Fact]
    public void ExplosionPushesEachBodyInReachOnce()
    {
        Shell shell = Play.Load("PlayTwo");
        shell.Run("run 0.1");
        // The push fades in a straight line to zero at 20 units. The two points are √13 ≈ 3.61
        // apart, so 8 × (1 − 3.61/20) ≈ 6.56. Barrel2 is pushed toward +x, and Barrel3, out of
        // reach, stays still.
        float expected = 8f * (1f - Vector3.Distance(new Vector3(0, 0, 53), new Vector3(0, -2, 50)) / 20f);
        Assert.InRange(Play.Obj("Barrel0").GetComponent<Rigidbody>().velocity.magnitude, expected - 0.001f, expected + 0.001f);
        Assert.True(Play.Obj("Barrel2").GetComponent<Rigidbody>().velocity.x > 0);
        Assert.Equal(0f, Play.Obj("Barrel3").GetComponent<Rigidbody>().velocity.magnitude);
        ParticleSystem sparks = Play.Obj("ExplosionSparks").GetComponent<ParticleSystem>();
        Assert.Equal(new[] { 2f, 10f, 7.5f }, new[] { sparks.startSize, sparks.startSpeed, sparks.startLifetime });
    }

    [Fact]
    public void FireFlickersAndGoesOut()
    {
        Shell shell = Play.Load("PlayTwo");
        // After half a second the light flickers between 0 and 2 intensity at a height of 0.5 to
        // 1.5. The smoke plays a clip whose name starts with Hiss.
        shell.Run("run 0.5");
        Light light = Play.Obj("FireLight").GetComponent<Light>();
        Assert.InRange(light.intensity, 0f, 2f);
        Assert.InRange(Play.Obj("FireLight").transform.localPosition.y, 0.5f, 1.5f);
        Assert.True(Play.Obj("Smoke").GetComponent<AudioSource>().isPlaying);
        Assert.StartsWith("Hiss", Play.Obj("Smoke").GetComponent<AudioSource>().clip.name);
        // Extinguish stops the flame emission and turns the light off, and after that the light no
        // longer moves.
        shell.Run("send Fire Extinguish");
        shell.Run("send FireLight Extinguish");
        Assert.False(Play.Obj("FireFlames").GetComponent<ParticleSystem>().enableEmission);
        Assert.False(light.enabled);
        Vector3 at = Play.Obj("FireLight").transform.localPosition;
        shell.Run("run 0.5");
        Assert.Equal(at.ToString(), Play.Obj("FireLight").transform.localPosition.ToString());
    }

    [Fact]
    public void FrameRateShowsOneDecimalInItsColour()
    {
        Shell shell = Play.Load("PlayTwo");
        // Before a full second has been measured, the label reads NaN in yellow. After one second
        // at 60 frames it reads 60.0 in green, with a target rate of 60.
        Assert.Equal("NaN", Play.Text("FPS"));
        Assert.Equal(Color.yellow, Play.Obj("FPS").GetComponent<UnityEngine.UI.Text>().color);
        shell.Run("run 1");
        Assert.Equal("60.0", Play.Text("FPS"));
        Assert.Equal(Color.green, Play.Obj("FPS").GetComponent<UnityEngine.UI.Text>().color);
        Assert.Equal(60, Application.targetFrameRate);
    }
}
