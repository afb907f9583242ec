using UnityEngine;

public class SmoothRotation : MonoBehaviour 
{
    public Transform point1;
    public Transform point2;
	public float speed = 0.1f;
	float t;

	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
        if (gameObject.activeInHierarchy)
        {
            // t grows by deltaTime * speed each frame, so at speed 0.1 it reaches point2 in 10 s.
            t += Time.deltaTime * speed;
            transform.rotation = Quaternion.Slerp(point1.rotation, point2.rotation, t);
        }
    }
}
