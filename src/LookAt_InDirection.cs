using UnityEngine;

public class LookAt_InDirection : MonoBehaviour
{
    public Transform target;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // FixedUpdate is called every physics step
    void FixedUpdate()
    {

		if(target == null)
		{
			return;
		}
        // The target's height is replaced by this object's own y, so the object only turns about
        // the vertical axis.
        Vector3 pos_ = new Vector3(target.position.x,transform.position.y,target.position.z);
        transform.LookAt(pos_);
       
        // Within 20 units it disables itself and stops turning until something enables it again.
        if(Vector3.Distance(target.position,transform.position) < 20)
        {
            this.enabled = false;
        }
    }
}
