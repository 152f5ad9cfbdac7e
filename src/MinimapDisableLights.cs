/*
 * Swaps the lighting for the camera on this GameObject only: before culling it turns on
 * cameraLight and turns off every listed light, and after rendering it reverses this, so other
 * cameras render the scene normally.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

public class MinimapDisableLights : MonoBehaviour
{
    public Light cameraLight;
    public List<Light> Lights;
    void OnPreCull()
    {
        cameraLight.enabled = true;
        foreach (Light light in Lights)
            light.enabled = false;
    }

    void OnPostRender()
    {
        cameraLight.enabled = false;
        foreach (Light light in Lights)
            light.enabled = true;
    }

}
