// Stand-in for the HOTween tween library: the enums the game names.
using System;

namespace Holoville.HOTween
{
	// Ease curves; Linear is 0, so a literal 0 given as ease means Linear.
	public enum EaseType
	{
		Linear,
		EaseOutQuad,
		EaseOutSine,
		EaseInOutSine,
		EaseInBack,
		EaseOutBack
	}

	public enum LoopType
	{
		// Each loop starts again from the start value.
		Restart,
		// Every second loop plays backwards.
		Yoyo
	}

	// Rotation axes kept as they are when a path orients its target.
	[Flags]
	public enum Axis
	{
		None = 0,
		X = 1,
		Y = 2,
		Z = 4
	}

	public enum PathType
	{
		// Straight lines between the points.
		Linear,
		// A Catmull-Rom curve through the points.
		Curved
	}
}
