using UnityEngine;

public class RotateAroundCamera : MonoBehaviour {
    public Transform rotateAroundPoint;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () 
    {
        // Turns 20 degrees per second around a vertical axis through the point, independent of
        // frame rate, so a full circle takes 18 seconds.
        transform.RotateAround(rotateAroundPoint.position, Vector3.up, 20 * Time.deltaTime);
	}
}
