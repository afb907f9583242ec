using UnityEngine;
public class MiniMapManager : MonoBehaviour
{
    public GameObject _mapCamera;
    public GameObject _mainTruck;
    // Start is called before the first frame update
    void Start()
    {
        // The camera is looked up by tag once, so an object tagged "miniMapCamera" must already
        // exist when this Start runs.
        _mapCamera = GameObject.FindGameObjectWithTag("miniMapCamera");
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void SetCameraChild()
    {
        _mainTruck = GameObject.FindGameObjectWithTag("mainTruck");
        // Parenting makes the minimap camera move with the truck; the truck is looked up anew on
        // each call, so a respawned truck is picked up.
        _mapCamera.transform.SetParent(_mainTruck.transform);
    }
}
