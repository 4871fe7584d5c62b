using UnityEngine;

/// <summary>
/// Turns on gravity for any rigidbody entering this trigger.
/// </summary>
public class GravityEnabledCollider : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        // Assumes every collider that enters carries a Rigidbody.
        var i_Rigidbody = other.GetComponent<Rigidbody>();
        i_Rigidbody.useGravity = true;
    }
}
