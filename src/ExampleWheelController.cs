/*
 * Turns arrow-key input into torque on the attached Rigidbody and passes the wheel's spin to a
 * material. Up adds negative torque around local X and down adds positive torque. Each frame the
 * negated X angular velocity is divided by 100, clamped to ±0.25 and set as a shader float.
 */
using UnityEngine;

public class ExampleWheelController : MonoBehaviour
{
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
        m_Rigidbody.maxAngularVelocity = 100f;
    }

    void Update()
    {
        if (Input.GetKey(KeyCode.UpArrow))
            m_Rigidbody.AddRelativeTorque(new Vector3(-1f * acceleration, 0f, 0f), ForceMode.Acceleration);
        else if (Input.GetKey(KeyCode.DownArrow))
            m_Rigidbody.AddRelativeTorque(new Vector3(1f * acceleration, 0f, 0f), ForceMode.Acceleration);

        // Send the wheel pseudo velocity to the shader
        float motionVectorVelocity = -m_Rigidbody.angularVelocity.x / 100f;

        // The renderer is optional, and without one only the physics runs. For example, an X
        // angular velocity of -40 gives 0.4, which is clamped to 0.25.
        if (motionVectorRenderer)
            motionVectorRenderer.material.SetFloat(Uniforms._MotionAmount, Mathf.Clamp(motionVectorVelocity, -0.25f, 0.25f));
    }
}
