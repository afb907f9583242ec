using UnityEngine;

public class LookAtObject : MonoBehaviour
{
    public Transform Target;

    // Use this for initialization
    void Start()
    {
        // With no target set, the object faces the main camera, which makes it act as a billboard.
        if (!Target) Target = Camera.main.transform;
    }

    // Update is called once per frame
    void LateUpdate()
    {
        // LateUpdate runs after the camera has moved this frame, so the facing does not lag.
        transform.LookAt(Target);
    }
}
