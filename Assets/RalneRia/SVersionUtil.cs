/*
 * Fixed limits for commands, quick search lists and profile interval; search lists are capped at
 * six.
 */
using System;

namespace RalneRia
{
public class SVersionUtil
{
	public const int SEND_COMMAND_MAX = 3;
	public const int QUICK_SEARCH_LIST_MAX = 2;
	public const float PROFILE_REFRESH_INTERVAL_TIME_S = 10;
	
	public static int ChangeSearchListMaxByVersionType(int listCount)
	{
		return Math.Min(6, listCount);
	}
}
}
