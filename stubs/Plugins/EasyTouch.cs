// Stands in for EasyTouch, the touch-gesture plug-in: its drag events, raised by EasyTouch.Drag (the start's drag
// command) in place of a finger.
using System;
using UnityEngine;

public class Gesture
{
	public GameObject pickObject;
	internal Vector3 position;

	// The touch point in the world, at the given depth.
	public Vector3 GetTouchToWordlPoint(float z)
	{
		return new Vector3(position.x, position.y, z);
	}
}

public static class EasyTouch
{
	public static event Action<Gesture> On_DragStart;
	public static event Action<Gesture> On_Drag;
	public static event Action<Gesture> On_DragEnd;

	// A whole drag of the picked object to the world point: drag start where it is, one drag move to the point, drag end.
	public static void Drag(GameObject pickObject, Vector3 to)
	{
		if (On_DragStart != null) On_DragStart(new Gesture { pickObject = pickObject, position = pickObject.transform.position });
		Gesture g = new Gesture { pickObject = pickObject, position = to };
		if (On_Drag != null) On_Drag(g);
		if (On_DragEnd != null) On_DragEnd(g);
	}
}
