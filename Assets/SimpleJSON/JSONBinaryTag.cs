/*
 * Node-kind tags numbered 1 to 7, with 0 left unassigned.
 */
using System;

namespace SimpleJSON
{
	public enum JSONBinaryTag : int
	{
		Array = 1,
		Class = 2,
		Value = 3,
		IntValue = 4,
		DoubleValue = 5,
		BoolValue = 6,
		FloatValue = 7,
	}
}
