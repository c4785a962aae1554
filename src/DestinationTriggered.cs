/*
 * Lets a trigger collider report to the LevelModel above it when an object tagged Heli reaches it;
 * the type field picks which LevelModel callback runs, and OnGroundReached is the only case.
 */
using UnityEngine;

public class DestinationTriggered : MonoBehaviour
{
    public TriggerType type;

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Heli"))
        {
            Triggered();
        }
    }

    void Triggered()
    {

        switch (type)
        {
            case TriggerType.OnGroundReached:
                // The search starts on this object itself and then moves up through its parents.
                GetComponentInParent<LevelModel>().OnReachedGround();
                break;
        }
    }

    public enum TriggerType
    {
        OnGroundReached
    }
}
