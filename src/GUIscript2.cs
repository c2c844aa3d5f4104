/*
 * Drives the immediate-mode screens for the maze scenes. In the menu these are a main menu, level
 * select, high scores and scrolling credits; in levels they are a pause button with an exit
 * dialog, the level3 volcano warning and eruption dialog, and a loading screen. OnGUI mostly flips
 * boolean flags when buttons are pressed. Update turns the mute and pause flags into audio volume,
 * time scale and button styles through one-shot latches, and picks up the eruption signal. Scene
 * changes go through the LoadALevel coroutine, whose pending operation switches OnGUI to the
 * loading screen.
 */
using System.Collections;
using UnityEngine;

public class GUIscript2 : MonoBehaviour
{
	public GUIStyle buttonStajl;
	public GUIStyle asking;
	public GUIStyle yesno;
	public GUIStyle procenty;
	public GUIStyle maze3d;
	public GUIStyle resumeStyle;
	public GUIStyle menu2Style;
	/// <summary>
	/// True while the main menu buttons show; each submenu button clears it and each way back sets
	/// it again.
	/// </summary>
	public bool menuStart = true;
	public bool chooseLevel;
	public bool willLoad;
	/// <summary>
	/// Start sets this again on every scene load, so in level3 the warning shows from the start
	/// until it is closed.
	/// </summary>
	public bool volcanoPopup = true;
	public bool volcanoPopupOff;
	public bool HighScoreMenu;
	public bool CreditsMenu;
	/// <summary>
	/// Latch for SoundsMute that alternates with each mute change, so the PlayerPrefs write, volume
	/// and style switch run once per change instead of every frame.
	/// </summary>
	public bool stopMassMute;
	/// <summary>
	/// Latch for the pause block in Update, working the same way as stopMassMute.
	/// </summary>
	public bool stopMassPause;

	public Rect touchinfoZone;
	public Texture2D askingBackgr;
	public Texture2D loadingBackground;
	public Texture2D emptyProgressBar;
	public Texture2D fullProgressBar;

	/// <summary>
	/// Set by LoadALevel and never cleared here; once non-null, OnGUI draws the loading screen on
	/// every call.
	/// </summary>
	private AsyncOperation async;
	private string CreditsTxt = "\n\nCREATED BY\nALEX\n\nMUSIC\n\nSAM RIVERS\nSAMRIVERS.EXAMPLE/\nMUSIC/,SOUNDMAKER01\nWWW.FREE\nSOUND.ORG/PEOPLE/\nSOUNDMAKER01/SOUNDS/\n198896/ \n\n SOUNDS\n\n NOISEFAN\nWWW.FREESOUND.ORG/\nPEOPLE/NOISEFAN\n/SOUNDS/ \n\nONE OR MORE TEXTURE\nS ON THIS 3D MODEL\nHAVE BEEN CREATED\nWITH IMAGES FROM\nCGTEXTURES.COM.\nTHESE IMAGES MAY\nNOT BE REDISTRIBU\nTED BY DEFAULT\nPLEASE VISIT\nWWW.CGTEXTURES.COM\nFOR MORE INFORMATION\n\nCONTACT@MAZEGAME.EXAMPLE";
	/// <summary>
	/// Vertical position of the credits label inside its clipping area; it is reset to 0 whenever
	/// the main menu draws, so the credits restart from the top each time.
	/// </summary>
	public float offset;
	public float speed = 2f;
	/// <summary>
	/// Height of the credits label, which must hold all of CreditsTxt; Start sets it from the
	/// screen height, and sizes matching no branch there keep the inspector value.
	/// </summary>
	public float heightCredits;

	public bool isMuted;
	public bool pausefunction;
	public bool exitToMM;
	public bool exitToMMvolcano;

	/// <summary>
	/// Assigned only in SoundsMute, which runs only in the menu scene, the one scene where the
	/// sound button is drawn.
	/// </summary>
	private GUIStyle soundStyleSwitch;
	public GUIStyle soundStyle;
	public GUIStyle soundStyleMuted;
	/// <summary>
	/// Set by the pause latch in Update: pauseStyle while running, playStyle while paused. The
	/// submenu back button in the menu scene is drawn with it too.
	/// </summary>
	private GUIStyle pauseStyleSwitch;
	public GUIStyle pauseStyle;
	public GUIStyle playStyle;
	public GUIStyle MenuStyle;

	public string whatLevelIsLoaded;

	public GameObject LeftJoy;
	public GameObject RightJoy;
	public EndTimer2 scriptEndTimer;

	/// <summary>
	/// Unlocked captions, copied over the locked ones below once the score key of the previous
	/// level exists.
	/// </summary>
	private string Level1Gray = "LEVEL 1";
	private string Level2Gray = "LEVEL 2";
	private string Level3Gray = "LEVEL 3";
	private string Level4Gray = "LEVEL 4";
	private string Level5Gray = "LEVEL 5";

	/// <summary>
	/// Captions used by level select; once replaced with the unlocked text they stay that way while
	/// this object lives.
	/// </summary>
	private string Level1 = "LEVEL 1";
	private string Level2 = "LEVEL 2 - LOCKED";
	private string Level3 = "LEVEL 3 - LOCKED";
	private string Level4 = "LEVEL 4 - LOCKED";
	private string Level5 = "LEVEL 5 - LOCKED";

	/// <summary>
	/// Restores mute from whether the Mute key exists, and resets popup, menu and pause state. The
	/// latch values set here make the first Update apply the current mute and pause state once,
	/// which is also what first assigns the button styles.
	/// </summary>
	public virtual void Start()
	{
		if (PlayerPrefs.HasKey("Mute"))
		{
			AudioListener.volume = 0;
			isMuted = true;
			stopMassMute = true;
		}
		else
		{
			stopMassMute = false;
		}

		whatLevelIsLoaded = Application.loadedLevelName;

		volcanoPopup = true;
		chooseLevel = false;
		stopMassPause = false;
		// Time.timeScale is global and persists across scene loads, so a pause left at 0 when
		// leaving a level is undone here.
		Time.timeScale = 1;
		if (whatLevelIsLoaded == "menu")
		{
			menuStart = true;
		}

		// The first matching branch wins. For example, 800x480 takes the second branch, 1280x720
		// the third and 1920x1080 the fourth. 1024x768 reaches only the fifth, because the second
		// needs a width under 1024 and the third needs at least 1025.
		if (Screen.width <= 480 && Screen.height <= 320)
		{
			heightCredits = Screen.height * 1.8f;
			asking.fontSize = 16;
			yesno.fontSize = 16;
			maze3d.fontSize = 40;
			procenty.fontSize = 28;
		}
		else if (Screen.width < 1024 && Screen.width > 480 && Screen.height <= 600 && Screen.height > 320)
		{
			asking.fontSize = 30;
			yesno.fontSize = 30;
			maze3d.fontSize = 70;
			procenty.fontSize = 50;
			heightCredits = Screen.height * 2.5f;
		}
		else if (Screen.width <= 1280 && Screen.width >= 1025 && Screen.height <= 800 && Screen.height >= 600)
		{
			yesno.fontSize = 44;
			asking.fontSize = 44;
			maze3d.fontSize = 110;
			procenty.fontSize = 75;
			heightCredits = Screen.height * 2.5f;
		}
		else if (Screen.width > 1280 && Screen.height > 720)
		{
			yesno.fontSize = 56;
			asking.fontSize = 52;
			maze3d.fontSize = 150;
			procenty.fontSize = 100;
			heightCredits = Screen.height * 2.5f;
		}
		else if (Screen.width == 1024 && Screen.height <= 768 && Screen.height >= 500)
		{
			asking.fontSize = 33;
			yesno.fontSize = 33;
			maze3d.fontSize = 80;
			procenty.fontSize = 55;
			heightCredits = Screen.height * 2.5f;
		}
	}

	public virtual void Update()
	{
		// Outside the menu scene, scriptEndTimer and its script2 must be set, because the eruption
		// check reads them every frame.
		if (whatLevelIsLoaded == "menu")
		{
			SoundsMute();
		}
		else if (scriptEndTimer.script2.eruption == true)
		{
			// The timer reports the end of level3's countdown once; the eruption dialog takes it.
			exitToMMvolcano = true;
			scriptEndTimer.script2.eruption = false;
		}

		// Each branch runs once per change of pausefunction. Unpausing restores time, shows the
		// pause icon and closes the exit dialog; pausing stops time and swaps in the play icon.
		// Changes made by OnGUI or by Escape below take effect on the next frame.
		if (pausefunction == false && stopMassPause == false)
		{
			stopMassPause = true;
			Time.timeScale = 1;
			pauseStyleSwitch = pauseStyle;
			exitToMM = false;
		}
		else if (pausefunction == true && stopMassPause == true)
		{
			stopMassPause = false;
			Time.timeScale = 0;
			pauseStyleSwitch = playStyle;
		}

		// In a level, Escape always pauses and opens the exit dialog. In level3 it also dismisses
		// the volcano warning. While the eruption dialog is up, it drops the exit dialog and loads
		// the menu scene directly.
		if (Input.GetKeyUp(KeyCode.Escape) == true &&
			whatLevelIsLoaded != "menu")
		{
			pausefunction = true;
			exitToMM = true;
			if (volcanoPopup == true && whatLevelIsLoaded == "level3")
			{
				CloseVolcanoPopup();
			}
			if (exitToMMvolcano == true && whatLevelIsLoaded == "level3")
			{
				exitToMM = false;
				exitToMMvolcano = false;
				StartCoroutine(LoadALevel(0));
			}
		}
	}

	/// <summary>
	/// IMGUI calls this once per event, several times a frame. That is why key checks test
	/// Event.current and why the credits step is tied to repaint. Blocks drawn later paint over
	/// earlier ones, so the loading screen and volcano warning come last.
	/// </summary>
	public virtual void OnGUI()
	{
		if (whatLevelIsLoaded == "menu" && menuStart == true)
		{
			// Escape on the main menu quits, while on each submenu the same key returns here.
			if (Event.current.type == EventType.KeyDown && Event.current.keyCode == KeyCode.Escape)
			{
				Application.Quit();
			}

			offset = 0;
			yesno.normal.textColor = Color.black;
			GUI.Label(new Rect((Screen.width/2.35f), (Screen.height/15), (Screen.width/2), (Screen.height/5)), "3D MAZE", maze3d);

			GUILayout.BeginArea(new Rect(Screen.width/85.4f, Screen.height/48, Screen.width/13.34f, Screen.height/7.5f), string.Empty);
			GUILayout.BeginHorizontal();
			// Only flips isMuted; SoundsMute in Update applies the change on the next frame.
			if (GUI.Button(new Rect(0, 0, Screen.width/13.34f, Screen.height/7.5f), string.Empty, soundStyleSwitch))
			{
				isMuted = !isMuted;
			}
			GUILayout.EndHorizontal();
			GUILayout.EndArea();
			GUILayout.BeginArea(new Rect(Screen.width/2+Screen.width/16,	Screen.height/1.5f-Screen.height/3,
									 Screen.width/2f,		Screen.height/2));
			GUILayout.BeginHorizontal();
			if (GUI.Button(new Rect(0, 0, Screen.width/2.6f, Screen.height/6), "PLAY", yesno))
			{
				chooseLevel = true;
				menuStart = false;
			}
			if (GUI.Button(new Rect(0, Screen.height/6, Screen.width/2.4f, Screen.height/6), "HIGH SCORES", yesno))
			{
				menuStart = false;
				HighScoreMenu = true;
			}
			if (GUI.Button(new Rect(0, Screen.height/6*2, Screen.width/2.6f, Screen.height/6), "CREDITS", yesno))
			{
				menuStart = false;
				CreditsMenu = true;
			}
			GUILayout.EndHorizontal();
			GUILayout.EndArea();
		}

		if (HighScoreMenu == true)
		{
			if (Event.current.type == EventType.KeyDown && Event.current.keyCode == KeyCode.Escape)
			{
				HighScoreMenu = false;
				menuStart = true;
			}
			// Saved score texts in level order, so hs1 belongs to level 1; the level select below
			// uses the matching keys without the String suffix.
			string hs1 = PlayerPrefs.GetString("0HScoreStringHedge");
			string hs2 = PlayerPrefs.GetString("0HScoreString");
			string hs3 = PlayerPrefs.GetString("0HScoreStringRainy");
			string hs4 = PlayerPrefs.GetString("0HScoreStringCircle");
			string hs5 = PlayerPrefs.GetString("0HScoreStringVolcano");
			GUI.DrawTexture(new Rect(Screen.width/2 - Screen.width/2.5f, Screen.height/2 - Screen.height/2.5f, Screen.width/1.25f, Screen.height/1.25f), askingBackgr);
			yesno.normal.textColor = Color.white;
			GUILayout.BeginArea(new Rect(Screen.width/2 - Screen.width/3, Screen.height/2 - Screen.height/3.6f, Screen.width/1.5f, Screen.height/1.8f), "", asking);
			GUILayout.BeginVertical();
			GUI.Label(new Rect(0, 0, Screen.width/1.5f, Screen.height/6), "HIGH SCORES\n", yesno);
			GUI.Label(new Rect(0, Screen.height/8, Screen.width/1.5f, Screen.height/6), "LEVEL 1....." + hs1, yesno);
			GUI.Label(new Rect(0, Screen.height/4.8f, Screen.width/1.5f, Screen.height/6), "LEVEL 2....." + hs2, yesno);
			GUI.Label(new Rect(0, Screen.height/3.45f, Screen.width/1.5f, Screen.height/6), "LEVEL 3....." + hs3, yesno);
			GUI.Label(new Rect(0, Screen.height/2.7f, Screen.width/1.5f, Screen.height/6), "LEVEL 4....." + hs4, yesno);
			GUI.Label(new Rect(0, Screen.height/2.22f, Screen.width/1.5f, Screen.height/6), "LEVEL 5....." + hs5, yesno);
			GUILayout.EndVertical();
			GUILayout.EndArea();
		}

		if (CreditsMenu == true)
		{
			if (Event.current.type == EventType.KeyDown && Event.current.keyCode == KeyCode.Escape)
			{
				CreditsMenu = false;
				menuStart = true;
			}
			// A falling offset moves the label up inside the area, which clips it. It falls on the
			// repaint event alone, once a frame, so the text scrolls at speed pixels per second.
			if (Event.current.type == EventType.Repaint)
			{
				offset -= Time.deltaTime * speed;
			}
			GUI.DrawTexture(new Rect(Screen.width/2 - Screen.width/2.5f, Screen.height/2 - Screen.height/2.5f, Screen.width/1.25f, Screen.height/1.25f), askingBackgr);
			yesno.normal.textColor = Color.white;
			GUILayout.BeginArea(new Rect(Screen.width/2 - Screen.width/3, Screen.height/2 - Screen.height/3.6f, Screen.width/1.5f, Screen.height/1.8f), "", asking);
			GUILayout.BeginVertical();
			GUI.Label(new Rect(0, offset, Screen.width/1.5f, heightCredits), CreditsTxt, yesno);
			GUILayout.EndVertical();
			GUILayout.EndArea();
		}

		// Back button for the submenus. It sits where the sound button is on the main menu, which
		// is hidden while any submenu shows.
		if (chooseLevel == true || HighScoreMenu == true || CreditsMenu == true)
		{
			GUILayout.BeginArea(new Rect(Screen.width/85.4f, Screen.height/48, Screen.width/13.34f, Screen.height/7.5f), string.Empty);
			GUILayout.BeginHorizontal();
			if (GUI.Button(new Rect(0, 0, Screen.width/13.34f, Screen.height/7.5f), string.Empty, pauseStyleSwitch))
			{
				chooseLevel = false;
				HighScoreMenu = false;
				CreditsMenu = false;
				menuStart = true;
			}
			GUILayout.EndHorizontal();
			GUILayout.EndArea();
		}

		if (chooseLevel == true)
		{
			if (Event.current.type == EventType.KeyDown && Event.current.keyCode == KeyCode.Escape)
			{
				chooseLevel = false;
				menuStart = true;
			}
			GUI.DrawTexture(new Rect(Screen.width/2 - Screen.width/2.5f, 	Screen.height/2 - Screen.height/2.5f,
								 Screen.width/1.25f, Screen.height/1.25f), askingBackgr);
			yesno.normal.textColor = Color.white;
			// A level unlocks when the score key of the level before it exists; level 1 has no
			// check.
			if (PlayerPrefs.HasKey("0HScoreHedge"))
			{
				Level2 = Level2Gray;
			}
			if (PlayerPrefs.HasKey("0HScore"))
			{
				Level3 = Level3Gray;
			}
			if (PlayerPrefs.HasKey("0HScoreRainy"))
			{
				Level4 = Level4Gray;
			}
			if (PlayerPrefs.HasKey("0HScoreCircle"))
			{
				Level5 = Level5Gray;
			}

			GUILayout.BeginArea(new Rect	(Screen.width/2 	- Screen.width/3, 	Screen.height/1.5f	- Screen.height/2,
									 	Screen.width/1.5f,	 				Screen.height/1.1f),			asking);
			GUILayout.BeginHorizontal();
			GUI.Label(new Rect(0, 0, Screen.width/1.5f, Screen.height/13), "SELECT LEVEL", yesno);
			if (GUI.Button(new Rect(0, Screen.height/8, Screen.width/1.5f, Screen.height/13), Level1, yesno))
			{
				StartCoroutine(LoadALevel(1));
				chooseLevel = false;
				willLoad = true;
			}

			// GUI.Button is evaluated first, so a locked button is still drawn and takes the
			// click, and the key check then keeps that click from loading anything.
			if (GUI.Button(new Rect(0, Screen.height/4.5f, Screen.width/1.5f, Screen.height/12.5f),
							Level2, yesno) && PlayerPrefs.HasKey("0HScoreHedge"))
			{
				StartCoroutine(LoadALevel(2));
				chooseLevel = false;
				willLoad = true;
			}

			if (GUI.Button(new Rect(0, Screen.height/3.1f, Screen.width/1.5f, Screen.height/12.5f),
							Level3, yesno) && PlayerPrefs.HasKey("0HScore"))
			{
				StartCoroutine(LoadALevel(3));
				chooseLevel = false;
				willLoad = true;
			}

			if (GUI.Button(new Rect(0, Screen.height/2.35f, Screen.width/1.5f, Screen.height/12.5f),
							Level4, yesno) && PlayerPrefs.HasKey("0HScoreRainy"))
			{
				StartCoroutine(LoadALevel(4));
				chooseLevel = false;
				willLoad = true;
			}

			if (GUI.Button(new Rect(0, Screen.height/1.89f, Screen.width/1.5f, Screen.height/12.5f),
							Level5, yesno) && PlayerPrefs.HasKey("0HScoreCircle"))
			{
				StartCoroutine(LoadALevel(5));
				chooseLevel = false;
				willLoad = true;
			}
			GUILayout.EndHorizontal();
			GUILayout.EndArea();
		}

		// In-level controls, hidden once scriptEndTimer reports the end of the level. The pause
		// button toggles pausefunction but always sets exitToMM. When the press resumes play, the
		// pause latch clears exitToMM on the next frame and the dialog closes.
		if (scriptEndTimer.EndOfLevel == false && whatLevelIsLoaded != "menu")
		{
			if (GUI.Button(new Rect(0, Screen.height/1.15f, Screen.width/13.34f, Screen.height/7.5f), string.Empty, pauseStyleSwitch))
			{
				pausefunction = !pausefunction;
				exitToMM = true;
			}

			if (exitToMM == true)
			{
				GUILayout.BeginArea(new Rect(Screen.width/2 - 	Screen.width/6,
											Screen.height/2 - 	Screen.height/6,
											Screen.width/3,
											Screen.height/3),
											string.Empty,
											asking);
				GUILayout.BeginHorizontal();

				if (GUI.Button(new Rect(Screen.width/57, Screen.height/30,
									Screen.width/6.67f, Screen.height/3.75f),
									string.Empty, menu2Style))
				{
					StartCoroutine(LoadALevel(0));
					scriptEndTimer.script2.enabled = false;
				}

				if (GUI.Button(new Rect(Screen.width/6, Screen.height/30,
									Screen.width/6.67f, Screen.height/3.75f),
									string.Empty, resumeStyle))
				{
					// Clearing pausefunction lets the pause latch restore the time scale on the
					// next Update.
					exitToMM = false;
					pausefunction = false;
				}

				GUILayout.EndHorizontal();
				GUILayout.EndArea();
			}

			// Eruption dialog with two choices: load the menu, or restart by reloading the current
			// scene by name. The restart does not go through LoadALevel, so no loading screen is
			// shown for it.
			if (exitToMMvolcano == true)
			{
				GUILayout.BeginArea(new Rect(Screen.width/2 - 	Screen.width/6,
											Screen.height/2 - 	Screen.height/6,
											Screen.width/3,
											Screen.height/3),
											string.Empty,
											asking);
				GUILayout.BeginHorizontal();

				if (GUI.Button(new Rect(Screen.width/57, Screen.height/30,
									Screen.width/6.67f, Screen.height/3.75f),
									string.Empty, menu2Style))
				{
					StartCoroutine(LoadALevel(0));
					scriptEndTimer.script2.enabled = false;
				}

				if (GUI.Button(new Rect(Screen.width/6, Screen.height/30,
									Screen.width/6.67f, Screen.height/3.75f),
									string.Empty, buttonStajl))
				{
					Application.LoadLevel(whatLevelIsLoaded);
				}

				GUILayout.EndHorizontal();
				GUILayout.EndArea();
			}
		}

		// Drawn after the menus and dialogs so it covers them; async stays set, so this keeps
		// showing once any load has started.
		if (async != null)
		{
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), loadingBackground);
			GUI.Label(new Rect(Screen.width/2 - Screen.width/4, Screen.height/2 - Screen.height/4, (Screen.width/2), (Screen.height/2)), "LOADING...", procenty);
		}
		if (whatLevelIsLoaded == "level3" && volcanoPopup == true)
		{
			// GUIStyle is a reference type, so this offset stays on asking for every later use,
			// including the exit and eruption dialogs.
			Vector2 contentOffset = asking.contentOffset;
			contentOffset.y = Screen.height/20;
			asking.contentOffset = contentOffset;
			GUILayout.BeginArea(new Rect(Screen.width/2 - Screen.width/4, Screen.height/2 - Screen.height/4.8f, (Screen.width/2), (Screen.height/1.8f)), "YOU HAVE 10 MINUTES TO VOLCANO ERUPTION\nHURRY UP!", asking);
			GUILayout.BeginHorizontal();
			if (GUI.Button(new Rect(Screen.width/2-Screen.width/3.1f, Screen.height/3,
									Screen.width/6.67f, Screen.height/3.75f),
									string.Empty, MenuStyle))
			{
				CloseVolcanoPopup();
			}
			GUILayout.EndHorizontal();
			GUILayout.EndArea();
		}
	}

	/// <summary>
	/// Starts an async load of the given build index and stores the operation, which switches OnGUI
	/// to the loading screen; the coroutine resumes once loading finishes. Indexes 1 to 5 first
	/// write the LoadALevel key, so that marker is set for level loads but not for the menu at
	/// index 0.
	/// </summary>
	public virtual IEnumerator LoadALevel(int index)
	{
		if (index == 1 || index == 2 || index == 3 || index == 4 || index == 5)
		{
			PlayerPrefs.SetString("LoadALevel", "lal");
			async = Application.LoadLevelAsync(index);
			yield return async;
		}
		else
		{
			async = Application.LoadLevelAsync(index);
			yield return async;
		}
	}

	/// <summary>
	/// Hides the level3 warning and activates both joystick objects along with all their children;
	/// called from the warning's button and from Escape.
	/// </summary>
	public virtual void CloseVolcanoPopup()
	{
		volcanoPopup = false;
		volcanoPopupOff = true;
		LeftJoy.SetActiveRecursively(true);
		RightJoy.SetActiveRecursively(true);
	}

	/// <summary>
	/// Applies isMuted once per change, guided by the stopMassMute latch. Unmuting deletes the Mute
	/// key and sets volume 1; muting stores the key and sets volume 0; each branch also picks the
	/// sound button style. Start reads the key's presence on the next scene load. Starting unmuted,
	/// isMuted false with the latch false runs the first branch once, and the latch then stays true
	/// until the button sets isMuted.
	/// </summary>
	public virtual void SoundsMute()
	{
		if (isMuted == false && stopMassMute == false)
		{
			PlayerPrefs.DeleteKey("Mute");
			soundStyleSwitch = soundStyle;
			stopMassMute = true;
			AudioListener.volume = 1;
		}
		else if (isMuted == true && stopMassMute == true)
		{
			PlayerPrefs.SetString("Mute", "Muting");
			soundStyleSwitch = soundStyleMuted;
			stopMassMute = false;
			AudioListener.volume = 0;
		}
	}
}
