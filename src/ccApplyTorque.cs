/*
 * Applies a constant torque to a Rigidbody2D on every physics step, either at once or after
 * StartDelay seconds.
 */
using UnityEngine;

public class ccApplyTorque : MonoBehaviour
{
    public Rigidbody2D  Target;
    public float        Torque;
    public float        StartDelay;
    public bool         IsActive;

    public void Start()
    {
        if (Target == null) Target = GetComponent<Rigidbody2D>();
        // Invoke finds activate by its name string, so renaming that method silently stops the
        // delayed start.
        if (StartDelay > 0f)    Invoke("activate", StartDelay);
        else                    IsActive = true;
    }

    public void FixedUpdate()
    {
        if (IsActive)
        {
            Target.AddTorque(Torque);
        }
    }

    private void activate() { IsActive = true; }
}
