/*
 * Tracks one task's progress, cup count, start date and whether the last update earned a cup.
 * Check_Expired resets progress after the task's time limit, and SetProgress turns completed
 * progress into a cup.
 */
using System;

[Serializable]
public class TaskProfile : Model {

	public int progress = 0;
	public int cups = 0;

	public long lastDate = 0;
	public string id;
	public bool newCup;

	public TaskProfile(){}

	public void CheckSetLastDate () {
		if (lastDate == 0) {
			lastDate = Utils.GetTodayUTC ();
		}
	}

	public void Check_Expired (Task task) {
		long crrTime = Utils.GetTodayUTC ();
		// The limit is days times 86400; for example, 2 days gives 172800. A limit of 0 turns
		// expiry off. A negative difference also resets progress and restarts the date.
		int timeLimit = task.days*24 * 3600;
		long dif = Utils.GetDateDif (crrTime, lastDate);
		if (timeLimit != 0) {
			if(dif > timeLimit || dif < 0){
				progress = 0;
				lastDate = Utils.GetTodayUTC ();
			}
		}
	}

	/// <summary>
	/// win replaces progress rather than adding to it, and end forces completion. Reaching
	/// task.words resets progress to 0, adds a cup and sets newCup. The method always returns
	/// false.
	/// </summary>
	public bool SetProgress (Task task, bool end, int win) {
		progress = win;
		if (end) {
			progress = task.words;
		}
		if (progress >= task.words) {
			progress = 0;
			cups++;
			newCup = true;
		} else {
			newCup = false;
		}
		return false;
	}

}
