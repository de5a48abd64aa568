/*
 * Draws the title panel, an exit prompt and a level grid with Unity's immediate-mode GUI, rebuilt
 * on every OnGUI call from three panel flags, where each panel clears the other two flags. The
 * highest unlocked level is read from the saved int "level" on each call, and it decides which
 * level buttons load and which get their alternate texture. A chosen level sets either a scene
 * index or a scene name, raises noload to hide the grid, and starts Load. Load stops the music,
 * plays a start sound and loads the scene one second later.
 */
using UnityEngine;
using System.Collections;

public class mainmenu : MonoBehaviour {
	/// <summary>
	/// The layout unit is one tenth of the screen width (xs) and height (ys), recomputed in each
	/// OnGUI so every Rect below scales with the screen.
	/// </summary>
	private float xs;
	private float ys;
	/// <summary>
	/// When true, the grid shows only levels 1 to 5 and a full-version button is drawn.
	/// </summary>
	public bool demo ;
	public Texture title; 
	public Texture ingame; 
	public Texture exitT;
	public Texture ExitQuestionImage;
	public Texture yes;
	public Texture NoImage;
	public Texture mainm;
	public Texture full;
	/// <summary>
	/// These are the panel flags, and main starts true so the menu opens on the title panel.
	/// </summary>
	private bool main = true; 
	private bool levels; 
	private bool exit ;
	/// <summary>
	/// Set once a level is chosen, it hides the grid, blocks further level clicks and shows the
	/// loading label; no code in this class clears it, so it lasts until the scene changes.
	/// </summary>
	private bool noload;
	/// <summary>
	/// Button textures for levels 1 to 30 are held by index, with level n at n-1, and levend holds
	/// the textures that replace them once the next level is reached. Both need 30 entries when
	/// demo is false and 5 when it is true.
	/// </summary>
	public Texture[] LevelImages;
	public Texture[] levend;
	/// <summary>
	/// The highest unlocked level as saved in PlayerPrefs.
	/// </summary>
	private int Levelcur ;
	private int levelIndex;
	private bool fadel ;
	private string stlevel;
	public AudioClip StartSound;
	public AudioClip none;
	public GameObject MusicObject;
	public Texture HeyzapImage;

	public virtual void Awake () {
	
		// Load waits with WaitForSeconds, which counts scaled time, so a time scale of 0 would
		// stall it before the scene loads.
		Time.timeScale = 1;
		Screen.sleepTimeout = 0;
	}
	
	
	
	public virtual void OnGUI () {
		// Screen.height / 10 is integer division done before the float assignment, so a
		// 725-pixel-high screen gives ys 72, not 72.5.
		ys = Screen.height / 10	;
		xs = Screen.width / 10;
		
		// GetInt returns 0 when the key is missing, so with nothing saved only the level 1 button
		// loads.
		Levelcur = PlayerPrefs.GetInt("level");
		
		// The title panel clears the other two flags at the start of each pass, so they turn true
		// only through its own buttons in this same pass.
		if (main ) {
		exit = false ;
		levels = false;
		
		
		GUI.Box (new Rect (xs * 2.5f, ys * 3.125f, xs * 5, ys * 3.125f),"");
		GUI.Label (new Rect (xs * 3.125f, ys * 3.125f, xs * 3.75f, ys* 4.166f),title);
		// Setting levels here lets the grid block further down draw in this same pass and clear
		// main, so the title panel is gone from the next pass on.
		if (GUI.Button (new Rect (xs * 2.8125f, ys * 4.6875f, xs * 1.875f, ys * 1.041f),ingame))
		levels = true;
		if (GUI.Button (new Rect (xs * 5.3125f, ys * 4.6875f, xs * 1.875f , ys * 1.041f),exitT))
		exit = true;
		
		}
		
		// In the exit prompt, Yes quits the application and No sets main back so the next pass
		// shows the title panel again.
		if (exit) {
		
		main = false ;
		 levels = false;
		 
		 
		 GUI.Box (new Rect (xs * 2.5f, ys * 3.125f, xs * 5, ys * 3.125f),"");
		
		 GUI.Label (new Rect (xs * 3.125f, ys * 3.125f, xs * 3.75f, ys * 4.166f),ExitQuestionImage);
		if (GUI.Button (new Rect (xs * 2.8125f, ys * 4.6875f, xs * 1.875f, ys * 1.041f),yes))
		 Application.Quit();
		if (GUI.Button (new Rect (xs * 5.3125f, ys * 4.6875f, xs * 1.875f , ys * 1.041f),NoImage))
		 main = true ;
		}
		
		// The level grid has 30 buttons in three rows of ten at ys 1.5, 3.5 and 5.5, spaced xs
		// 0.75 apart from xs 1.375. The whole block is skipped once noload is set, so no second
		// Load can start from it.
		if (levels && !noload) {
		main = false ;
		 exit = false;
		 GUI.Box (new Rect (xs * 0.625f, ys * 1, xs * 8.75f, ys * 7.894f),"");
		 // Level 1 has no unlock check and loads the scene named fade1 rather than an index.
		 if (GUI.Button (new Rect (xs * 1.375f, ys * 1.5f, xs * 0.5f, ys * 1),LevelImages[0])) 
		 {
		 fadel = true;
		 stlevel = "fade1";
		 noload = true;
		 StartCoroutine("Load");
		 }
		 // The texture swap comes after the button is drawn, so the new look appears from the next
		 // OnGUI pass. The assignment overwrites LevelImages itself, so the old texture does not
		 // come back while this component lives.
		 if (Levelcur >= 2) 
		 LevelImages[0] = levend[0];
		 // Each later button n loads only if Levelcur >= n and otherwise plays the none clip. The
		 // else belongs to the inner if, so nothing plays without a click. With Levelcur 3,
		 // buttons 1 to 3 load, button 4 plays none, and the textures of levels 1 and 2 are
		 // swapped.
		 if (GUI.Button (new Rect (xs * 2.125f , ys * 1.5f, xs * 0.5f, ys * 1),LevelImages[1])) 
		 if (Levelcur >= 2) {
		 // levelIndex is the scene index that Load passes to LoadLevel, so build order must match
		 // level numbers.
		 levelIndex = 2 ;
		 noload = true;
		 StartCoroutine("Load");
		 } else audio.PlayOneShot (none);
		 
		 	 if (Levelcur >= 3) 
		 	 LevelImages[1] = levend[1];
		 if (GUI.Button (new Rect (xs * 2.875f, ys * 1.5f, xs * 0.5f, ys * 1),LevelImages[2])) 
		  if (Levelcur >= 3) {
		 levelIndex = 3 ;
		 noload = true;
		 StartCoroutine("Load");
		 } else audio.PlayOneShot (none);
		 	 if (Levelcur >= 4) 
		 LevelImages[2] = levend[2];
		 if (GUI.Button (new Rect (xs * 3.625f, ys * 1.5f, xs * 0.5f, ys * 1),LevelImages[3])) 
		  if (Levelcur >= 4) {
		 levelIndex = 4 ;
		 noload = true;
		 StartCoroutine("Load");
		 } else audio.PlayOneShot (none);
		 	 if (Levelcur >= 5) 
		 LevelImages[3] = levend[3];
		 if (GUI.Button (new Rect (xs * 4.375f, ys * 1.5f, xs * 0.5f, ys * 1),LevelImages[4])) 
		  if (Levelcur >= 5) {
		 levelIndex = 5 ;
		 noload = true;
		 StartCoroutine("Load");
		 } else audio.PlayOneShot (none);
		 	 if (Levelcur >= 6) 
		 	 LevelImages[4] = levend[4];
		 	 // In demo mode the grid stops here, and the buttons for levels 6 to 30 and their
		 	 // texture swaps are not drawn.
		 	 if (!demo) {
		 if (GUI.Button (new Rect (xs * 5.125f, ys * 1.5f, xs * 0.5f, ys * 1),LevelImages[5])) 
		  if (Levelcur >= 6) {
		 levelIndex = 6 ;
		 noload = true;
		 StartCoroutine("Load");
		 } else audio.PlayOneShot (none);
		 	 if (Levelcur >= 7) 
		 LevelImages[5] = levend[5];
		 if (GUI.Button (new Rect (xs * 5.875f, ys * 1.5f, xs * 0.5f, ys * 1),LevelImages[6])) 
		  if (Levelcur >= 7) {
		 levelIndex = 7 ;
		 noload = true;
		 StartCoroutine("Load");
		 } else audio.PlayOneShot (none);
		 	 if (Levelcur >= 8) 
		 LevelImages[6] = levend[6];
		 if (GUI.Button (new Rect (xs * 6.625f, ys * 1.5f, xs * 0.5f, ys * 1),LevelImages[7])) 
		  if (Levelcur >= 8) {
		 levelIndex = 8 ;
		 noload = true;
		 StartCoroutine("Load");
		 } else audio.PlayOneShot (none);
		 	 if (Levelcur >= 9) 
		 LevelImages[7] = levend[7];
		 if (GUI.Button (new Rect (xs * 7.375f, ys * 1.5f, xs * 0.5f, ys * 1),LevelImages[8])) 
		  if (Levelcur >= 9) {
		 levelIndex = 9 ;
		 noload = true;
		 StartCoroutine("Load");
		 } else audio.PlayOneShot (none);
		 	 if (Levelcur >= 10) 
		 LevelImages[8] = levend[8];
		 // Like level 1, level 10 loads by scene name, here fade2, and level 20 uses fade3.
		 if (GUI.Button (new Rect (xs * 8.125f, ys * 1.5f, xs * 0.5f, ys * 1),LevelImages[9])) 
		  if (Levelcur >= 10) {
		 fadel = true;
		 stlevel = "fade2";
		 noload = true;
		 StartCoroutine("Load");
		 } else audio.PlayOneShot (none);
		 	 if (Levelcur >= 11) 
		 	 LevelImages[9] = levend[9];
		 if (GUI.Button (new Rect (xs * 1.375f, ys * 3.5f, xs * 0.5f, ys * 1),LevelImages[10])) 
		  if (Levelcur >= 11) {
		 levelIndex = 11 ;
		 noload = true;
		 StartCoroutine("Load");
		 } else audio.PlayOneShot (none);
		 	 if (Levelcur >= 12) 
		 LevelImages[10] = levend[10];
		 if (GUI.Button (new Rect (xs * 2.125f , ys * 3.5f, xs * 0.5f, ys * 1),LevelImages[11])) 
		  if (Levelcur >= 12) {
		 levelIndex = 12 ;
		 noload = true;
		 StartCoroutine("Load");
		 } else audio.PlayOneShot (none);
		 	 if (Levelcur >= 13) 
		 LevelImages[11] = levend[11];
		 if (GUI.Button (new Rect (xs * 2.875f, ys * 3.5f, xs * 0.5f, ys * 1),LevelImages[12])) 
		  if (Levelcur >= 13) {
		 levelIndex = 13 ;
		 noload = true;
		 StartCoroutine("Load");
		 } else audio.PlayOneShot (none);
		 	 if (Levelcur >= 14) 
		 	 LevelImages[12] = levend[12];
		 if (GUI.Button (new Rect (xs * 3.625f, ys * 3.5f, xs * 0.5f, ys * 1),LevelImages[13])) 
		  if (Levelcur >= 14) {
		 levelIndex = 14 ;
		 noload = true;
		 StartCoroutine("Load");
		 } else audio.PlayOneShot (none);
		 	 if (Levelcur >= 15) 
		 LevelImages[13] = levend[13];
		 if (GUI.Button (new Rect (xs * 4.375f, ys * 3.5f, xs * 0.5f, ys * 1),LevelImages[14])) 
		  if (Levelcur >= 15) {
		 levelIndex = 15 ;
		 noload = true;
		 StartCoroutine("Load");
		 } else audio.PlayOneShot (none);
		 	 if (Levelcur >= 16) 
		 	 LevelImages[14] = levend[14];
		 if (GUI.Button (new Rect (xs * 5.125f, ys * 3.5f, xs * 0.5f, ys * 1),LevelImages[15])) 
		  if (Levelcur >= 16) {
		 levelIndex = 16 ;
		 noload = true;
		 StartCoroutine("Load");
		 } else audio.PlayOneShot (none);
		 	 if (Levelcur >= 17) 
		 LevelImages[15] = levend[15];
		 if (GUI.Button (new Rect (xs * 5.875f, ys * 3.5f, xs * 0.5f, ys * 1),LevelImages[16])) 
		  if (Levelcur >= 17) {
		 levelIndex = 17 ;
		 noload = true;
		 StartCoroutine("Load");
		 } else audio.PlayOneShot (none);
		 	 if (Levelcur >= 18) 
		 	 LevelImages[16] = levend[16];
		 if (GUI.Button (new Rect (xs * 6.625f, ys * 3.5f, xs * 0.5f, ys * 1),LevelImages[17])) 
		  if (Levelcur >= 18) {
		 levelIndex = 18 ;
		 noload = true;
		 StartCoroutine("Load");
		 } else audio.PlayOneShot (none);
		 	 if (Levelcur >= 19) 
		 LevelImages[17] = levend[17];
		 if (GUI.Button (new Rect (xs * 7.375f, ys * 3.5f, xs * 0.5f, ys * 1),LevelImages[18])) 
		  if (Levelcur >= 19) {
		 levelIndex = 19 ;
		 noload = true;
		 StartCoroutine("Load");
		 } else audio.PlayOneShot (none);
		 	 if (Levelcur >= 20) 
		 LevelImages[18] = levend[18];
		 if (GUI.Button (new Rect (xs * 8.125f, ys * 3.5f, xs * 0.5f, ys * 1),LevelImages[19])) 
		 if (Levelcur >= 20) {
		 fadel = true;
		 stlevel = "fade3";
		 noload = true;
		 StartCoroutine("Load");
		 } else audio.PlayOneShot (none);
		 	 if (Levelcur >= 21) 
		 	 LevelImages[19] = levend[19];
		 if (GUI.Button (new Rect (xs * 1.375f, ys * 5.5f, xs * 0.5f, ys * 1),LevelImages[20])) 
		  if (Levelcur >= 21) {
		 levelIndex = 21 ;
		 noload = true;
		 StartCoroutine("Load");
		 } else audio.PlayOneShot (none);
		 	 if (Levelcur >= 22) 
		 LevelImages[20] = levend[20];
		 if (GUI.Button (new Rect (xs * 2.125f , ys * 5.5f, xs * 0.5f, ys * 1),LevelImages[21])) 
		  if (Levelcur >= 22) {
		 levelIndex = 22 ;
		 noload = true;
		 StartCoroutine("Load");
		 } else audio.PlayOneShot (none);
		 	 if (Levelcur >= 23) 
		 LevelImages[21] = levend[21];
		 if (GUI.Button (new Rect (xs * 2.875f, ys * 5.5f, xs * 0.5f, ys * 1),LevelImages[22])) 
		  if (Levelcur >= 23) {
		 levelIndex = 23 ;
		 noload = true;
		 StartCoroutine("Load");
		 } else audio.PlayOneShot (none);
		 	 if (Levelcur >= 24) 
		 	 LevelImages[22] = levend[22];
		 if (GUI.Button (new Rect (xs * 3.625f, ys * 5.5f, xs * 0.5f, ys * 1),LevelImages[23])) 
		  if (Levelcur >= 24) {
		 levelIndex = 24 ;
		 noload = true;
		 StartCoroutine("Load");
		 } else audio.PlayOneShot (none);
		 	 if (Levelcur >= 25) 
		 LevelImages[23] = levend[23];
		 if (GUI.Button (new Rect (xs * 4.375f, ys * 5.5f, xs * 0.5f, ys * 1),LevelImages[24])) 
		  if (Levelcur >= 25) {
		 levelIndex = 25 ;
		 noload = true;
		 StartCoroutine("Load");
		 } else audio.PlayOneShot (none);
		 	 if (Levelcur >= 26) 
		 	 LevelImages[24] = levend[24];
		 if (GUI.Button (new Rect (xs * 5.125f, ys * 5.5f, xs * 0.5f, ys * 1),LevelImages[25])) 
		  if (Levelcur >= 26) {
		 levelIndex = 26 ;
		 noload = true;
		 StartCoroutine("Load");
		 } else audio.PlayOneShot (none);
		 	 if (Levelcur >= 27) 
		 LevelImages[25] = levend[25];
		 if (GUI.Button (new Rect (xs * 5.875f, ys * 5.5f, xs * 0.5f, ys * 1),LevelImages[26])) 
		  if (Levelcur >= 27) {
		 levelIndex = 27 ;
		 noload = true;
		 StartCoroutine("Load");
		 } else audio.PlayOneShot (none);
		 	 if (Levelcur >= 28) 
		 	 LevelImages[26] = levend[26];
		 if (GUI.Button (new Rect (xs * 6.625f, ys * 5.5f, xs * 0.5f, ys * 1),LevelImages[27])) 
		  if (Levelcur >= 28) {
		 levelIndex = 28 ;
		 noload = true;
		 StartCoroutine("Load");
		 } else audio.PlayOneShot (none);
		 	 if (Levelcur >= 29) 
		 LevelImages[27] = levend[27];
		 if (GUI.Button (new Rect (xs * 7.375f, ys * 5.5f, xs * 0.5f, ys * 1),LevelImages[28])) 
		  if (Levelcur >= 29) {
		 levelIndex = 29 ;
		 noload = true;
		 StartCoroutine("Load");
		 } else audio.PlayOneShot (none);
		 	 if (Levelcur >= 30) 
		 LevelImages[28] = levend[28];
		 if (GUI.Button (new Rect (xs * 8.125f, ys * 5.5f, xs * 0.5f, ys * 1),LevelImages[29])) 
		  if (Levelcur >= 30) {
		 levelIndex = 30 ;
		 noload = true;
		 StartCoroutine("Load");
		 } else audio.PlayOneShot (none);
		 	 if (Levelcur >= 31) 
		 LevelImages[29] = levend[29];
		 }
		 	// This button is drawn only in the grid, and setting main makes the title panel clear
		 	// levels on the next pass.
		 	if (GUI.Button (new Rect (xs * 3.75f, ys * 7.57f, xs * 2.5f, ys * 1),mainm)) 
		 		main = true;
		 	
		 }	
		 // This sits outside every panel, so in demo mode the full-version button shows on the
		 // title, exit, grid and loading screens alike; it opens a store page.
		 if (demo)
		if (GUI.Button (new Rect (xs * 7, ys * 8, xs * 2.5f, ys * 1),full)) 
		 		Application.OpenURL("market://details?id=com.example.musclecar");
		 	// The if above governs only the full-version button, so this button is drawn in every
		 	// mode and on every panel.
		 	if (GUI.Button (new Rect (xs * 1, ys * 8, xs * 2.5f, ys * 1),HeyzapImage)) 
		 		HeyzapLib.checkin() ;
		 

		 	// The label shows from the pass in which a level is chosen until the new scene
		 	// replaces this one.
		 	if (noload)
		 	GUI.Label (new Rect (xs * 4.6f, ys * 4.6f, xs * 3.75f, ys* 4.166f	),"LOADING...");
		 		
		 	}
	/// <summary>
	/// The coroutine is started by name from every level button, each of which sets levelIndex, or
	/// fadel and stlevel, before the call.
	/// </summary>
	public virtual IEnumerator Load ()
{
	print(levelIndex);
	// StopAud goes to the music object by message, and DontRequireReceiver means no error is
	// raised if nothing there handles it.
	MusicObject.SendMessage("StopAud",SendMessageOptions.DontRequireReceiver);
	audio.PlayOneShot(StartSound);
	// The one-second wait lets StartSound play before the scene changes.
	yield return new WaitForSeconds(1);
	print(Levelcur);
	print("load");
	// fadel selects a load by scene name (stlevel) over a load by index (levelIndex).
	if (!fadel)
	Application.LoadLevel(levelIndex);
	else 
	Application.LoadLevel(stlevel);
}
}
