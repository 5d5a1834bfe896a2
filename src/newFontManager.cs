/*
 * Exposes two arrays of font materials through a static instance set in Awake.
 */
using UnityEngine;

public class newFontManager : MonoBehaviour
{
    public static newFontManager instance;

    public Material[] MediumFonts;
    public Material[] LightsFonts;

    protected void Awake()
    {
        instance = this;
    }
}
