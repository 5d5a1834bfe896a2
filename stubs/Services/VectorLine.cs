// Stand-in for Vectrosity's VectorLine: a 3D line that holds its colour, points, joins and type.
using UnityEngine;

namespace Vectrosity
{
	public enum Joins { Fill }
	public enum LineType { Continuous }

	public class VectorLine
	{
		public Joins joins;
		public LineType lineType;
		readonly Color color;
		readonly Vector3[] points;

		VectorLine(Color color, Vector3[] points)
		{
			this.color = color;
			this.points = points;
		}

		public static VectorLine SetLine3D(Color color, params Vector3[] points) { return new VectorLine(color, points); }
	}
}
