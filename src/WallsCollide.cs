    /*
     * Slides the object back and forth along its local forward axis, each leg waiting minlimit
     * seconds and then moving until maxlimit seconds have passed.
     */
    using UnityEngine;
     
     public class WallsCollide : MonoBehaviour {
       public float minlimit;
       public float maxlimit;
       public Vector3  direction;
       public float speed;
       private bool dooropen;
       private Vector3 startingposition;
       private Rigidbody rb;
       private float time;
       
       // Use this for initialization
         void Start () {
             dooropen = true;
             rb = transform.GetComponent<Rigidbody>();
             startingposition = transform.position;
         }
          void Update () {
             time = time + Time.deltaTime;

             if (time > minlimit && dooropen)
             {
                 transform.Translate(Vector3.forward * Time.deltaTime * speed);
             }
             else if (time > minlimit && !dooropen)
             {
                 transform.Translate(Vector3.back * Time.deltaTime * speed);
             }
             // Flipping and resetting the timer here starts the next leg with another wait; e.g.
             // minlimit 1 and maxlimit 3 give about 2 seconds of travel per leg.
             if (time > maxlimit)
             {
                 dooropen = !dooropen;
                 time = 0;
             }
         }
     }
