/*
 * Defines per-shader hooks: an implementer claims shaders by name, adjusts each pixel color of a
 * texture property, compares and copies non-texture material settings, and gives a color when no
 * texture exists.
 */
using UnityEngine;

namespace DigitalOpus.MB.Core
{
    public interface TextureBlender
    {
        bool DoesShaderNameMatch(string shaderName);       
        void OnBeforeTintTexture(Material sourceMat, string shaderTexturePropertyName);      
        Color OnBlendTexturePixel(string shaderPropertyName, Color pixelColor);     
        bool NonTexturePropertiesAreEqual(Material a, Material b);      
        void SetNonTexturePropertyValuesOnResultMaterial(Material resultMaterial);  
        Color GetColorIfNoTexture(Material m, ShaderTextureProperty texPropertyName);  
    }
}
