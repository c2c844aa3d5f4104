/*
 * Times the player from the first trigger entry and draws the time as H:MM:SS. Outside level3 it
 * counts up; in level3 it counts down from ten minutes. Once the level3 display reaches 0:00:00,
 * Update raises eruption once and stops the clock.
 */
using System;
using UnityEngine;

public class timer : MonoBehaviour
{
	public string textTime;
	private float startTime;
	public bool timerStart;
	public GUIStyle timerStyle;
	public float guiTime;
	public bool timerstop = true;
	public bool eruption;
	public bool eruptionStop;
	public bool timerIsOngoing;

	public string LevelName2;
	public int hours;
	public int minutes;
	public int seconds;
	public int fraction;

	public virtual void Start()
	{
		LevelName2 = Application.loadedLevelName;
		eruptionStop = true;
		if (Screen.width == 480 && Screen.height == 320)
			timerStyle.fontSize = 12;
		else if (Screen.width < 1024 && Screen.width > 480 && Screen.height <= 600 && Screen.height > 320)
			timerStyle.fontSize = 24;
		else if (Screen.width <= 1280 && Screen.width >= 1025 && Screen.height <= 800 && Screen.height >= 600)
			timerStyle.fontSize = 36;
		else if (Screen.width > 1280 && Screen.height > 720)
			timerStyle.fontSize = 52;
		else if (Screen.width == 1024 && Screen.height <= 768 && Screen.height >= 500)
			timerStyle.fontSize = 30;
		else if (Screen.width == 320 && Screen.height == 240)
			timerStyle.fontSize = 8;
	}

	public virtual void OnGUI()
	{
		// Until a trigger starts the timer, startTime follows the clock, so guiTime stays 0.
		if (timerStart == false)
		{
			startTime = Time.time;
		}

		guiTime = Time.time - startTime;

		// The text is formatted before this call's values are computed, so it always shows the
		// previous call's time.
		textTime = String.Format("{0:0}:{1:00}:{2:00}", hours, minutes, seconds);

		GUI.Label(new Rect(Screen.width/2 - Screen.width/10, (Screen.height/1.1f) - Screen.height/24, (Screen.width/4.5f), (Screen.height/12)), textTime, timerStyle);

		if (LevelName2 != "level3")
		{
			// For example, a guiTime of 3725 gives 1:02:05.
			hours = (int)(guiTime / 3600);
			minutes = (int)(guiTime / 60) % 60;
			seconds = (int)(guiTime % 60);
			fraction = (int)((guiTime * 100) % 100);
		}
		else if (timerStart == true)
		{
			hours = (int)(guiTime / 3600);
			// Countdown example: guiTime 5 gives 9 minutes and 55 seconds, that is 0:09:55, and
			// guiTime 599.5 gives 0:00:00.
			minutes = (int)(10 - guiTime / 60);
			seconds = (int)(60 - guiTime % 60);
			fraction = (int)((guiTime * 100) % 100);
		}

		// Seeing 0:09:55 arms the eruption check. Before the timer starts, level3 reads 0:00:00,
		// which would otherwise trigger the eruption at once.
		if (textTime == "0:09:55")
		{
			timerIsOngoing = true;
		}
	}

	public virtual void Update()
	{
		if (timerIsOngoing == true && eruptionStop == true &&
			LevelName2 == "level3" && textTime == "0:00:00")
		{
			eruption = true;
			eruptionStop = false;
			timerStart = false;
		}
	}

	/// <summary>
	/// Any collider entering this object's trigger starts the timer; further entries change nothing
	/// while it runs.
	/// </summary>
	public virtual void OnTriggerEnter(Collider collision)
	{
		timerStart = true;
	}
}
