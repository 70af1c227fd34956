using UnityEngine;

//holds the car selection panel that Play shows and the main menu object whose first child Play hides
public class CarSelection : MonoBehaviour
{
    public GameObject carselectm;
    public GameObject mainmenu;
}
