using System;
using UnityEngine;

[Serializable]
public partial class Magnetic : MonoBehaviour
{
    // The gravitational constant of this world, chosen with the sun's mass so that particles
    // spawned with the default force go round the sun.
    private const float G = 1E-10f;

    public virtual void FixedUpdate()
    {
        // Pulls every other body toward this one: G x both masses / distance squared.
        foreach (Rigidbody body in FindObjectsOfType(typeof(Rigidbody)))
        {
            Vector3 offset = transform.position - body.transform.position;
            if (body != rigidbody && offset.sqrMagnitude > 0f)
            {
                body.AddForce(offset.normalized * G * rigidbody.mass * body.mass / offset.sqrMagnitude);
            }
        }
    }
}
