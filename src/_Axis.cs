/// <summary>
/// Names the three coordinate axes, numbered 0, 1 and 2.
/// </summary>
public enum _Axis
{
    X,
    Y,
    Z
}
