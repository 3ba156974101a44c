// Stand-in for the Growthy SDK's client-info proxy (GrowthyInfo): wraps the handle the glue returns.
using System;

namespace Growthy
{
	public class GrowthyInfo
	{
		readonly IntPtr _ptr;
		readonly bool _bOwn;

		public GrowthyInfo(IntPtr cPtr, bool cMemoryOwn)
		{
			_ptr = cPtr;
			_bOwn = cMemoryOwn;
		}
	}
}
