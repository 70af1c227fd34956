using System.Collections;
using System.Collections.Generic;
using UnityEngine;


//used for boxes that start to fall a few seconds after being hit
public class DelayedMoveBox : MonoBehaviour {

	void OnCollisionEnter (Collision col_) {
        // Every collision starts its own 3-second wait before the body is added.
        StartCoroutine("Move_");

	}

    IEnumerator Move_()
    {
        yield return new WaitForSeconds(3f);
        gameObject.AddComponent<Rigidbody>();
    }
}
