using UnityEngine;

public class SmoothRotation : MonoBehaviour 
{
    public Transform point1;
    public Transform point2;
	public float speed = 0.1f;

	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
        if (gameObject.activeInHierarchy)
        {
            // t is deltaTime * speed, about 0.0017 at 60 fps, so the rotation stays near point1.
            transform.rotation = Quaternion.Slerp(point1.rotation, point2.rotation, Time.deltaTime * speed);
        }
    }
}
