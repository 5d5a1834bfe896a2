/*
 * Declares a renderer-kind enum and a callback type taking a message and a float progress.
 */
using UnityEngine;

namespace DigitalOpus.MB.Core
{
    public enum MB_RenderType
    {
        meshRenderer,                   
        skinnedMeshRenderer,            
    }

    public delegate void ProgressUpdateDelegate(string msg, float progress);
}
