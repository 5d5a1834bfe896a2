// Stand-in for Vectrosity's VectorLine: a 3D line that holds its colour, points, joins and type.
using System.Collections.Generic;
using UnityEngine;

namespace Vectrosity
{
	public enum Joins { Fill }
	public enum LineType { Continuous }

	public class VectorLine
	{
		public Joins joins;
		public LineType lineType;
		public readonly Color color;
		public readonly Vector3[] points;
		/// <summary>Every line drawn, so the host can see what is on screen.</summary>
		public static readonly List<VectorLine> Drawn = new List<VectorLine>();

		VectorLine(Color color, Vector3[] points)
		{
			this.color = color;
			this.points = points;
		}

		public static VectorLine SetLine3D(Color color, params Vector3[] points)
		{
			var line = new VectorLine(color, points);
			Drawn.Add(line);
			return line;
		}
	}
}
