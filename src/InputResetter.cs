using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Has no behaviour of its own. The InputResetter called from CanvasManager_ is a method on
/// RVP.MobileInput, not this class.
/// </summary>
public class InputResetter : MonoBehaviour
{
    EventTrigger button_;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    void OnDisable()
    {
       
    }
}
