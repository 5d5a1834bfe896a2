/*
 * Declares option enums for mesh baking: output targets, validation and log levels, lightmap UV2
 * handling and packing algorithms. With no explicit numbers, members count from zero in listed
 * order.
 */
using UnityEngine;

namespace DigitalOpus.MB.Core
{
    public enum MB_OutputOptions
    {
        bakeIntoPrefab,     
        bakeMeshsInPlace,   
        bakeTextureAtlasesOnly, 
        bakeIntoSceneObject,    
    };

    /// <summary>
    /// Shares names with MB_OutputOptions but not positions: bakeIntoPrefab is 0 there and 2 here,
    /// so casting one enum to the other by number mismatches.
    /// </summary>
    public enum MB2_OutputOptions
    {
        bakeIntoSceneObject,    
        bakeMeshAssetsInPlace,  
        bakeIntoPrefab,         
    };

    public enum MB2_ValidationLevel
    {
        none,       
        quick,      
        robust,
    }

    public enum MB2_LogLevel
    {
        none,
        error,
        warn,
        info,
        debug,
        trace
    }


    public enum MB2_LightmapOptions
    {
        preserve_current_lightmapping,                  
        ignore_UV2,                                     
        copy_UV2_unchanged,
        generate_new_UV2_layout,
        copy_UV2_unchanged_to_separate_rects,          
    }

    public enum MB2_PackingAlgorithmEnum
    {
        UnitysPackTextures,             
        MeshBakerTexturePacker,         
        MeshBakerTexturePacker_Fast,    
    }
}
