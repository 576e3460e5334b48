using UnityEngine;

namespace PlaygroundSplines
{
	#region Enumerations
	
	/// <summary>
	/// Bezier control point mode.
	/// </summary>
	public enum BezierControlPointMode { Aligned, Mirrored, Free };

	/// <summary>
	/// Spline mode.
	/// </summary>
	public enum SplineMode { Vector3, Transform };
	
	#endregion 
}
