// Adds a schedule or team-history list to another, keeping the order of the given list.
using System.Collections.Generic;
using Defines;

public static class ListExtension
{
	// The lists given are already ordered (schedules by time, history newest season first), and the screens read them by position.
	public static void AddSchedule(this List<STSchedule> list, List<STSchedule> listAdd)
	{
		list.AddRange(listAdd);
	}

	public static void AddTeamHistory(this List<STTeamHistory> list, List<STTeamHistory> listAdd)
	{
		list.AddRange(listAdd);
	}
}
