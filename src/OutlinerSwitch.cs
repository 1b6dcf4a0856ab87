/*
 * Switches outline and glow on a shared list of materials by setting shader floats. Start fills
 * materials from the assigned renderers, or from every child Renderer when none are assigned, then
 * turns the outline off and reapplies the glow state recorded by MakeGlow, so a MakeGlow call made
 * before Start survives it. ActivateOutline is what InteractorModifier calls while its ray is on
 * the object.
 */
using System.Collections.Generic;
using UnityEngine;

public class OutlinerSwitch : MonoBehaviour
{
    public List<Material> materials = new List<Material>();
    public Renderer[] renderers;
    
    /// <summary>
    /// Value written to _OutlineAT when the outline is on; off writes 0.
    /// </summary>
    private float defaultOutlineAmmount = 2.5f;

    private bool activated = false;





    /// <summary>
    /// Sets glow to 1 or 0; activated keeps the last choice for Start.
    /// </summary>
    public void MakeGlow(bool activate)
    {
        if (activate)
        {
            activated = true;
            foreach (Material m in materials)
            {
                m.SetFloat("_glowAmount", 1);
            }
        }
        else 
        {
            activated = false;
            foreach (Material m in materials)
            {
                m.SetFloat("_glowAmount", 0);
            }
        }
    }
    void Start()
    {
        if (renderers == null || renderers.Length == 0)
        {
            renderers = GetComponentsInChildren<Renderer>();
        }

        foreach (Renderer r in renderers)
        {

            foreach (Material m in r.materials)
            {
                // Skips materials already in the list, which may also hold entries set in the
                // inspector.
                if (materials.Count == 0 || !materials.Contains(m))
                {
                    materials.Add(m);
                }
            }

        }

        ActivateOutline(false);
        if (!activated)
        {
            MakeGlow(false);
        }
        else
        {
            MakeGlow(true);
        }
    }


    public void ActivateOutline(bool activate)
    {
        if (activate)
        {
            foreach (Material m in materials)
            {
                m.SetFloat("_OutlineAT", defaultOutlineAmmount);
            }
        }
        else
        {
            foreach (Material m in materials)
            {
                m.SetFloat("_OutlineAT", 0);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
