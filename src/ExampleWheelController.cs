/*
 * Arrow keys spin this rigidbody about its local X axis, and that spin drives a shader float on a
 * separate renderer so the wheel material seems to move. Start must cache the rigidbody before
 * Update uses it.
 */
using UnityEngine;

public class ExampleWheelController : MonoBehaviour
{
    // Configuration
    public float acceleration;
    public Renderer motionVectorRenderer;

    static class Uniforms
    {
        internal static readonly int _MotionAmount = Shader.PropertyToID("_MotionAmount");
    }

    Rigidbody m_Rigidbody;

    void Start()
    {
        m_Rigidbody = GetComponent<Rigidbody>();
        // The cap is raised so repeated torque can build spin up to 100 rad/s.
        m_Rigidbody.maxAngularVelocity = 100f;
    }

    void Update()
    {
        if (Input.GetKey(KeyCode.UpArrow))
        {
            // VelocityChange ignores mass, and torque is applied on every frame the key is held.
            m_Rigidbody.AddRelativeTorque(new Vector3(-1f * acceleration, 0f, 0f), ForceMode.VelocityChange);
        }
        else if (Input.GetKey(KeyCode.DownArrow))
        {
            m_Rigidbody.AddRelativeTorque(new Vector3(1f * acceleration, 0f, 0f), ForceMode.VelocityChange);
        }

        // Rotate the material used on the wheels to fake motion.
        float angularVelocity = -m_Rigidbody.angularVelocity.x / 100f;

        // Dividing by 100 maps the spin cap to ±1, and the result is then clamped to ±0.25. For
        // example, −30 rad/s gives 0.3, which is clamped to 0.25.
        if (motionVectorRenderer)
            motionVectorRenderer.material.SetFloat(Uniforms._MotionAmount, Mathf.Clamp(angularVelocity, -0.25f, 0.25f));
    }
}
