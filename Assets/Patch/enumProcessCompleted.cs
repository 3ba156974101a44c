/*
 * ERROR is -1, and the processing stages count up from 0.
 */
namespace Patch
{
	public enum enumProcessCompleted
	{
		ERROR = -1,
		PROCESSING = 0,
		UNPACK_SAVE,
		SAVE
	}

	
}
