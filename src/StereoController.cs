using System;
using UnityEngine;

[Serializable]
public partial class StereoController : MonoBehaviour
{
    public bool DepthPerception;

    public virtual void Update()
    {
        // With depth perception each eye draws its half of the screen; without it the left camera
        // draws the whole screen and the right one is off.
        bool left = transform.name == "Main Camera Left";
        camera.enabled = DepthPerception || left;
        camera.rect = DepthPerception ? new Rect(left ? 0f : 0.5f, 0f, 0.5f, 1f) : new Rect(0f, 0f, 1f, 1f);
    }
}
