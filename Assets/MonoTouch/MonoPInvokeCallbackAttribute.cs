/*
 * Marks static methods handed to native code as callbacks; the constructor discards its Type.
 */
using System;

namespace MonoTouch
{
	public sealed class MonoPInvokeCallbackAttribute : Attribute
	{
		public MonoPInvokeCallbackAttribute(Type t)
		{
		}
	}
}
