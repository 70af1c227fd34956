/*
 * Rotates this object every frame by rotation_ times speed, in degrees per second.
 */
using UnityEngine;
public class Spinner : MonoBehaviour
{
    public float speed;
    public Vector3 rotation_;
    private void Start()
    {
    }
    private void Update()
    {
        transform.Rotate(rotation_  * Time.deltaTime* speed);
    }
}
