/*
 * Declares a three-way filter: prefabs only, scene objects only, or either.
 */
using UnityEngine;

namespace DigitalOpus.MB.Core
{
    public enum MB_ObjsToCombineTypes
    {
        prefabOnly,     
        sceneObjOnly,   
        dontCare        
    }
}
