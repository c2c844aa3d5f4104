/*
 * Keeps a table of the two fastest finish times for each level in PlayerPrefs and flags when a run
 * beats the best one. When something enters this object's trigger, the time and its text are read
 * from the linked timer, the pause flag on the GUI script is set, the timer component is switched
 * off, and AddScore inserts the time into the current level's table. Each level is matched by its
 * loaded scene name and stores its slots under its own key suffix. UpdateHScore, called from
 * Start, copies slot 0 of the current level into FirstScore and FirstScoreString.
 */
using UnityEngine;

public class EndTimer2 : MonoBehaviour
{
	public GUIscript2 script;

	public timer script2;

	public float score;

	public string scoreHMS;

	public string newScoreHMS;

	/// <summary>
	/// Best time as read in Start. AddScore does not refresh it, so it still holds the value from
	/// before this finish.
	/// </summary>
	public float FirstScore;

	public string FirstScoreString;

	public string oldScoreString;

	public float newScore;

	public float oldScore;

	public bool EndOfLevel;

	/// <summary>
	/// Set true when an AddScore call displaces a stored slot 0 time. Start clears it, and so does
	/// a first finish on a level.
	/// </summary>
	public bool newRecord;

	/// <summary>
	/// Loop counter shared by every level branch of AddScore. After a call it holds the slot where
	/// the loop broke, or 2 if no slot was empty.
	/// </summary>
	public int i;

	/// <summary>
	/// Reads the stored best before any finish in this run can change it.
	/// </summary>
	public virtual void Start()
	{
		UpdateHScore();
		newRecord = false;
	}

	public virtual void OnTriggerEnter(Collider collision)
	{
		EndOfLevel = true;
		score = script2.guiTime;
		scoreHMS = script2.textTime;
		script.pausefunction = true;
		script2.enabled = false;
		AddScore(score, scoreHMS);
	}

	/// <summary>
	/// Lower times rank higher. With stored slots of 50 and 60, a finish of 40 takes slot 0 and
	/// flags a record, and 50 moves to slot 1. The 60 is carried past the last slot and is no
	/// longer stored. A finish of 55 instead leaves slot 0 at 50, puts 55 in slot 1 and drops the
	/// 60. A level name that matches no branch stores nothing.
	/// </summary>
	public virtual void AddScore(float score, string scoreHMS)
	{
		newScore = score;
		newScoreHMS = scoreHMS;
		string loadedLevelName = Application.loadedLevelName;
		if (loadedLevelName == "level1")
		{
			// Keys are the slot index followed by a suffix, as in "0HScore" and "1HScore"; slot 0
			// is the best time. A carried time is compared against every later slot until an empty
			// slot takes it.
			for (i = 0; i < 2; i++)
			{
				if (PlayerPrefs.HasKey(i + "HScore"))
				{
					// The comparison is strict, so a time equal to a stored one leaves that slot
					// as it is and is tried against the next slot.
					if (PlayerPrefs.GetFloat(i + "HScore") > newScore)
					{
						oldScore = PlayerPrefs.GetFloat(i + "HScore");
						oldScoreString = PlayerPrefs.GetString(i + "HScoreString");
						PlayerPrefs.SetFloat(i + "HScore", newScore);
						PlayerPrefs.SetString(i + "HScoreString", newScoreHMS);
						// The displaced time and its text become the values carried into the next
						// slot.
						newScore = oldScore;
						newScoreHMS = oldScoreString;
						Debug.Log("New Record ?");
						if (i == 0)
						{
							newRecord = true;
						}
					}
				}
				else
				{
					// An empty slot takes whatever time is being carried, and nothing is left to
					// carry. A first finish fills slot 0 alone.
					PlayerPrefs.SetFloat(i + "HScore", newScore);
					PlayerPrefs.SetString(i + "HScoreString", newScoreHMS);
					// A first finish is no record; beating slot 0 earlier in this call still is one.
					if (i == 0)
					{
						newRecord = false;
					}
					break;
				}
			}
		}
		// This branch and the three below repeat the level1 insertion and differ only in the key
		// suffix. A change to the ranking rule has to be made in all five.
		if (loadedLevelName == "level0")
		{
			for (i = 0; i < 2; i++)
			{
				if (PlayerPrefs.HasKey(i + "HScoreHedge"))
				{
					if (PlayerPrefs.GetFloat(i + "HScoreHedge") > newScore)
					{
						oldScore = PlayerPrefs.GetFloat(i + "HScoreHedge");
						oldScoreString = PlayerPrefs.GetString(i + "HScoreStringHedge");
						PlayerPrefs.SetFloat(i + "HScoreHedge", newScore);
						PlayerPrefs.SetString(i + "HScoreStringHedge", newScoreHMS);
						newScore = oldScore;
						newScoreHMS = oldScoreString;
						Debug.Log("New Record ?");
						if (i == 0)
						{
							newRecord = true;
						}
					}
				}
				else
				{
					PlayerPrefs.SetFloat(i + "HScoreHedge", newScore);
					PlayerPrefs.SetString(i + "HScoreStringHedge", newScoreHMS);
					if (i == 0)
					{
						newRecord = false;
					}
					break;
				}
			}
		}
		if (loadedLevelName == "level_0_5_rainy")
		{
			for (i = 0; i < 2; i++)
			{
				if (PlayerPrefs.HasKey(i + "HScoreRainy"))
				{
					if (PlayerPrefs.GetFloat(i + "HScoreRainy") > newScore)
					{
						oldScore = PlayerPrefs.GetFloat(i + "HScoreRainy");
						oldScoreString = PlayerPrefs.GetString(i + "HScoreStringRainy");
						PlayerPrefs.SetFloat(i + "HScoreRainy", newScore);
						PlayerPrefs.SetString(i + "HScoreStringRainy", newScoreHMS);
						newScore = oldScore;
						newScoreHMS = oldScoreString;
						Debug.Log("New Record ?");
						if (i == 0)
						{
							newRecord = true;
						}
					}
				}
				else
				{
					PlayerPrefs.SetFloat(i + "HScoreRainy", newScore);
					PlayerPrefs.SetString(i + "HScoreStringRainy", newScoreHMS);
					if (i == 0)
					{
						newRecord = false;
					}
					break;
				}
			}
		}
		if (loadedLevelName == "level2_circle")
		{
			for (i = 0; i < 2; i++)
			{
				if (PlayerPrefs.HasKey(i + "HScoreCircle"))
				{
					if (PlayerPrefs.GetFloat(i + "HScoreCircle") > newScore)
					{
						oldScore = PlayerPrefs.GetFloat(i + "HScoreCircle");
						oldScoreString = PlayerPrefs.GetString(i + "HScoreStringCircle");
						PlayerPrefs.SetFloat(i + "HScoreCircle", newScore);
						PlayerPrefs.SetString(i + "HScoreStringCircle", newScoreHMS);
						newScore = oldScore;
						newScoreHMS = oldScoreString;
						Debug.Log("New Record ?");
						if (i == 0)
						{
							newRecord = true;
						}
					}
				}
				else
				{
					PlayerPrefs.SetFloat(i + "HScoreCircle", newScore);
					PlayerPrefs.SetString(i + "HScoreStringCircle", newScoreHMS);
					if (i == 0)
					{
						newRecord = false;
					}
					break;
				}
			}
		}
		if (loadedLevelName == "level3")
		{
			for (i = 0; i < 2; i++)
			{
				if (PlayerPrefs.HasKey(i + "HScoreVolcano"))
				{
					if (PlayerPrefs.GetFloat(i + "HScoreVolcano") > newScore)
					{
						oldScore = PlayerPrefs.GetFloat(i + "HScoreVolcano");
						oldScoreString = PlayerPrefs.GetString(i + "HScoreStringVolcano");
						PlayerPrefs.SetFloat(i + "HScoreVolcano", newScore);
						PlayerPrefs.SetString(i + "HScoreStringVolcano", newScoreHMS);
						newScore = oldScore;
						newScoreHMS = oldScoreString;
						Debug.Log("New Record ?");
						if (i == 0)
						{
							newRecord = true;
						}
					}
				}
				else
				{
					PlayerPrefs.SetFloat(i + "HScoreVolcano", newScore);
					PlayerPrefs.SetString(i + "HScoreStringVolcano", newScoreHMS);
					if (i == 0)
					{
						newRecord = false;
					}
					break;
				}
			}
		}
	}

	/// <summary>
	/// Reads only slot 0. For a level with no stored time PlayerPrefs returns its defaults, so
	/// FirstScore is 0 before that level's first finish. A scene name that matches no branch leaves
	/// both fields unchanged.
	/// </summary>
	public virtual void UpdateHScore()
	{
		string loadedLevelName = Application.loadedLevelName;
		if (loadedLevelName == "level1")
		{
			FirstScore = PlayerPrefs.GetFloat("0HScore");
			FirstScoreString = PlayerPrefs.GetString("0HScoreString");
		}
		if (loadedLevelName == "level0")
		{
			FirstScore = PlayerPrefs.GetFloat("0HScoreHedge");
			FirstScoreString = PlayerPrefs.GetString("0HScoreStringHedge");
		}
		if (loadedLevelName == "level_0_5_rainy")
		{
			FirstScore = PlayerPrefs.GetFloat("0HScoreRainy");
			FirstScoreString = PlayerPrefs.GetString("0HScoreStringRainy");
		}
		if (loadedLevelName == "level2_circle")
		{
			FirstScore = PlayerPrefs.GetFloat("0HScoreCircle");
			FirstScoreString = PlayerPrefs.GetString("0HScoreStringCircle");
		}
		if (loadedLevelName == "level3")
		{
			FirstScore = PlayerPrefs.GetFloat("0HScoreVolcano");
			FirstScoreString = PlayerPrefs.GetString("0HScoreStringVolcano");
		}
	}
}
