/*
 * Declares small shared enums and a parameterless callback delegate type.
 */
using UnityEngine;

public enum FlipMode{
	RightToLeft,
	LeftToRight,
}

public enum LeanProp{
	position,localPosition,x,y,z,localX,localY,localZ,scale,color
}

public enum Asse{
	x,y,z,
}

public delegate void Invokable();
