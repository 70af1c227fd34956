/*
 * Turns a structure whose pieces are held in place into loose physics pieces once a car touches
 * it. Each piece's BrickBreak looks up the BrickBreak on its parent. On the first trigger or
 * collision with an object whose root is tagged Car, it asks that parent to release all its bodies
 * and then removes itself.
 */
using UnityEngine;

public class BrickBreak : MonoBehaviour {
    public Rigidbody[] breakableRB;
    public GameObject parentObj;
    public Rigidbody[] parentRB;
    public MeshCollider[] parentMeshCol;
    public bool isParentRB;
    public bool isParentMeshCol;


    BrickBreak BB_;

    /// <summary>
    /// Releases every listed body: parent mesh colliders stop being triggers, parent rigidbodies
    /// and each breakable rigidbody stop being kinematic, and each breakable's BoxCollider becomes
    /// solid. It runs on the parent instance, so it uses the arrays that the parent's own Start
    /// filled.
    /// </summary>
    void DisableIsKinematic()
    {
        if (isParentMeshCol)
        {
            for (int i=0; i< parentMeshCol.Length; i++)
            {
                parentMeshCol[i].isTrigger = false;
            }
        }
        if (isParentRB)
        {
            for (int i = 0; i < parentRB.Length; i++)
            {
                parentRB[i].isKinematic = false;
            }
        }
        for (int i=0; i<breakableRB.Length; i++)
        {
            breakableRB[i].isKinematic = false;
            breakableRB[i].transform.GetComponent<BoxCollider>().isTrigger = false;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        BB_ = transform.parent.GetComponent<BrickBreak>();
        if (isParentMeshCol)
        {
            parentMeshCol = parentObj.transform.GetComponentsInChildren<MeshCollider>();
        }

        if (isParentRB)
        {
            parentRB = parentObj.transform.GetComponentsInChildren<Rigidbody>();
        }
    }

    private void OnTriggerEnter(Collider col_)
    {
        if(col_.transform.root.tag == "Car")
        {
            BB_.DisableIsKinematic();
            // Removing this component stops later contacts from calling DisableIsKinematic again.
            Destroy(this);
        }
    }

    private void OnCollisionEnter(Collision col_)
    {
        if (col_.transform.root.tag == "Car")
        {
            BB_.DisableIsKinematic();
            Destroy(this);
        }
    }
}
