/*
 * Declares enums for mouse axes, screen touch regions and target parameters, plus a struct holding
 * an index, distance and name.
 */
using UnityEngine;

public enum MouseCodeEnum {None, ScrollWheel, X, Y}

public enum TouchPosition
{
	Top, Middle, Bottom, TopLeft, TopRight, MiddleLeft, MiddleRight, BottomLeft, BottomRight, FreeStyle
}


internal struct casthit {
	public int index;
	public float distance;
	public string name; }
public enum TargetEnum { Height, Distance, PanX, PanY, Pivot }
