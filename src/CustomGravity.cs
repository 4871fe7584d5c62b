/*
 * Turns off built-in gravity and instead applies globalGravity times gravityScale as an
 * acceleration on every physics step.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class CustomGravity : MonoBehaviour
{
    /// <summary>
    /// Static, so it is shared by every instance.
    /// </summary>
    public static float globalGravity = -9.81f;
    private Rigidbody m_rb;

    public float gravityScale = 1.0f;

    private void OnEnable()
    {
        m_rb = GetComponent<Rigidbody>();
        m_rb.useGravity = false;
    }

    private void FixedUpdate()
    {
        //calculate custom gravity
        Vector3 gravity = globalGravity * gravityScale * Vector3.up;
        // Acceleration mode ignores mass, so with gravityScale 2 every body gets -19.62 on y.
        m_rb.AddForce(gravity, ForceMode.Acceleration);
    }
}
