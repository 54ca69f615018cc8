// Stand-in for the CAD host's math library functions drad() and dgrad(): the factors that turn
// degrees into radians and radians into degrees.
using System;

internal partial class Module1
{
	internal static double drad()
	{
		return Math.PI / 180.0;
	}

	internal static double dgrad()
	{
		return 180.0 / Math.PI;
	}
}
