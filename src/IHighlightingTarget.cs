/// <summary>
/// Defines down, held and up callbacks for two fire buttons, plus mouse-over.
/// </summary>
public interface IHighlightingTarget
{
    void OnHighlightingFire1Down();
    void OnHighlightingFire1Held();
    void OnHighlightingFire1Up();

    void OnHighlightingFire2Down();
    void OnHighlightingFire2Held();
    void OnHighlightingFire2Up();

    void OnHighlightingMouseOver();
}
