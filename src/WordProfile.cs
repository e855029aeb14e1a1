/*
 * Counts wins toward a word goal; reaching maxWin restarts the count at 0 and reports success.
 */
using System;

[Serializable]
public class WordProfile : Model
{
	public string letter;
	public int numLetters;
	public int numWin;

	public WordProfile(){}

	// return true success
	public bool SetProgress(int maxWin)
	{
		numWin++;
		if (numWin >= maxWin) {
			numWin = 0; 
			return true;
		}
		return false;
	}
}
