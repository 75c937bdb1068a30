/*
 * Logs its message and destroys this object when it enters a trigger tagged Deathzone.
 */
using UnityEngine;

public class DeleteZone : MonoBehaviour
{
    public string debugmessage;

    void OnTriggerEnter(Collider target)
    {
        if (target.tag == "Deathzone")
        {
            Debug.Log(debugmessage);
            Destroy(gameObject);
        }
    }
}
