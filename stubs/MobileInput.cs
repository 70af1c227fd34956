// Stand-in for the vehicle-physics package's mobile input (RVP.MobileInput), which can't be had:
// it holds the car's input values, and InputResetter() puts them back at rest.
using UnityEngine;

namespace RVP
{
    public class MobileInput : MonoBehaviour
    {
        public float accel, brake, steer, ebrake;

        public void InputResetter()
        {
            accel = 0;
            brake = 0;
            steer = 0;
            ebrake = 0;
        }
    }
}
