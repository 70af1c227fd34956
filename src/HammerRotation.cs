using UnityEngine;

public class HammerRotation : MonoBehaviour {

	public float speed;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Scaling by deltaTime makes speed degrees per second about local X, independent of frame
		// rate.
		this.transform.Rotate (Vector3.right * Time.deltaTime * speed);
	}
}
