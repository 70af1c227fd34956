/*
 * Each frame, sets scene-wide gravity to one unit up when check is true, otherwise one unit down.
 */
using UnityEngine;

public class Gravitytest : MonoBehaviour
{
    GameObject car;

    public bool check;

    void Awake()
    {
        car = GameObject.FindGameObjectWithTag("Car");
    }

    // Update is called once per frame
    void Update()
    {
        if (check)
        {
            // Magnitude stays 1 either way, so only the direction flips.
            Physics.gravity = new Vector3(0, 1, 0);
        }
        else
        {
            Physics.gravity = new Vector3(0, -1, 0);
        }
    }
}
