/*
 * Pushes objects entering the trigger backward along this transform, with a force scaled by
 * thrust.
 */
using UnityEngine;
public class SpingBox : MonoBehaviour
{
    public float thrust;
    private void Start()
    {
    }
    private void OnTriggerEnter(Collider other)
    {
        other.gameObject.transform.root.GetComponent<Rigidbody>().AddForce(transform.forward * -1 * thrust);
    }
}
