/*
 * Trigger enables every trail renderer and schedules Disable after Duration seconds. A repeat
 * Trigger within that time leaves the earlier Disable queued, and that one switches the new trail
 * off early.
 */
using UnityEngine;

public class ccTriclopsTrail : MonoBehaviour
{
    public TrailRenderer[] Renderers;
    public float Duration = 1.0f;

    public void Start()
    {
        Disable();
    }

    public void Trigger()
    {
        int l = Renderers.Length;
        for(var i=0; i<l; i++)
        {
            Renderers[i].enabled = true;
        }

        Invoke("Disable", Duration);
    }

    public void Disable()
    {
        int l = Renderers.Length;
        for(var i=0; i<l; i++)
        {
            Renderers[i].enabled = false;
        }
    }
}
