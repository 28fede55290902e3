/*
 * Destroys any object whose collider enters this object's trigger.
 */
using UnityEngine;

public class ObjDestroyer : MonoBehaviour
{
    void OnTriggerEnter(Collider col)
    {
        Destroy(col.gameObject);
    }
}
