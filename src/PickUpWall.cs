using UnityEngine;

public class PickUpWall : MonoBehaviour {
    /// <summary>
    /// A pickup with a parent is removed together with that parent, so the whole group goes at
    /// once; one without a parent goes alone.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "PickUp")
        {
            if(other.gameObject.transform.parent)
            {
                Destroy(other.gameObject.transform.parent.gameObject);
            }else
            {
                Destroy(other.gameObject);
            }
            
        }
    }
}
