using System.Collections;
using System.Collections.Generic;
using UnityEngine;


//used for boxes that start to fall a few seconds after being hit
public class DelayedMoveBox : MonoBehaviour {

    bool hit_;

	void OnCollisionEnter (Collision col_) {
        // Only the first collision starts the 3-second wait before the body is added.
        if (!hit_)
        {
            hit_ = true;
            StartCoroutine("Move_");
        }

	}

    IEnumerator Move_()
    {
        yield return new WaitForSeconds(3f);
        gameObject.AddComponent<Rigidbody>();
    }
}
