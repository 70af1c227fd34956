using UnityEngine;

//randomly removes some child objects and makes the rest fall after being hit
public class RandomLevel : MonoBehaviour
{

	// Use this for initialization
	void Start () {

        // GetComponentsInChildren also returns any collider on this object itself.
        Collider[] obj_ = transform.GetComponentsInChildren<Collider>();
        for (int i = 0; i < obj_.Length; i++)
        {
            // The integer Random.Range excludes its maximum, so values run 1 to 9 and about 1
            // collider in 9 is removed.
            if(Random.Range(1,10) == 5)
            {
                Destroy(obj_[i].gameObject);
            }
            else
            {
                obj_[i].gameObject.AddComponent<DelayedMoveBox>();
            }
            
        }
	}
}
