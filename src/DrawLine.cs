/*
 * Creates a green 3D line on start through four points that return to the first, tracing a closed
 * triangle with filled joins.
 */
using UnityEngine;
using Vectrosity;

public class DrawLine : MonoBehaviour
{
    public DrawLine()
    {
    }

    private void Start()
    {
        VectorLine vl = VectorLine.SetLine3D(Color.green, new Vector3[]{ 
            new Vector3(0f, -5f, 0f),
            new Vector3(0f, 5f, 0f),
            new Vector3(10f, 5f, 0f),
            new Vector3(0f, -5f, 0f)});
        vl.joins = Joins.Fill;
        vl.lineType = LineType.Continuous;
    }

    protected void Update()
    {
    }
}
