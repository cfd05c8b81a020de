/*
 * Pairs a texture with a list of finger positions; both start unset.
 */
using System.Collections.Generic;
using UnityEngine;

public class SlimeCaptureFrame
{
    public Texture2D tx;
    public List<Vector3> fingers;

    public SlimeCaptureFrame()
    {
    }
}
