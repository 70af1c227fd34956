using UnityEngine;

public class CreateRandomObj : MonoBehaviour {
    public Vector3[] pos_;
    public GameObject Obj_;
    public float delay_;
	// Use this for initialization
	void Start () {
        // First spawn comes after 1 second, then one every delay_ seconds for as long as this
        // stays enabled.
        InvokeRepeating("InstantiateObj", 1f, delay_);
	}
	void InstantiateObj() //method is used for instantiating a object at random position.
    {
        // pos_[0] and pos_[1] are opposite corners of the spawn box, so pos_ needs at least two
        // entries.
        Vector3 myPos = new Vector3(Random.Range(pos_[0].x,pos_[1].x), Random.Range(pos_[0].y, pos_[1].y), Random.Range(pos_[0].z, pos_[1].z));
        GameObject cloneObj = Instantiate(Obj_, myPos, transform.rotation);
        // Activated so a disabled template in the scene can be used as Obj_.
        cloneObj.SetActive(true);
	}
}
