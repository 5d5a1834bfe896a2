// Valores de tipo de captura do buffer
public enum CaptureMethod
{
    /// <summary>
    /// Each capture source has an asynchronous and a synchronous variant.
    /// </summary>
    AppCapture_Asynch,
    AppCapture_Synch,
    ReadPixels_Asynch,
    ReadPixels_Synch,
    RenderToTex_Asynch,
    RenderToTex_Synch
}
