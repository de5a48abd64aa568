/*
 * Holds the level's state and draws its menus: other scripts send Dief, Winl, Star, avia and the
 * stat messages, which set flags or values, and each OnGUI pass draws the panel those flags
 * select. Death, pause and win halt time with Time.timeScale 0. PlayerPrefs key "level" keeps the
 * highest level index reached. Panel rectangles are multiples of a tenth of the screen width and
 * height.
 */
using System;
using Boo.Lang;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class Main_Logik : MonoBehaviour
{
    /// <summary>
    /// Found again on each OnGUI pass; Dief and Winl use it.
    /// </summary>
    GameObject car;
    public bool endgame;
    public bool pause;
    public bool die;
    /// <summary>
    /// Cleared by death and win so the Pause button can no longer open the pause panel.
    /// </summary>
    public bool canpause;
    public bool win;

    public Texture exit;
    public Texture cont;
    public Texture again;

    public Texture paus;
    public Texture lost;
    public Texture wintex;
    public Texture timeinair;
    public Texture topspeed;
    public Texture leveltime;

    GameObject cameram;

    public int stars;
    public AudioClip star;
    float ys;
    float xs;
    float airticks;
    float maxspeed;
    float levelseconds;
    
    public AudioClip avi;

    public GUIStyle scin;

    /// <summary>
    /// Set by Continue on an endgame level; it hides the win panel and shows LOADING.
    /// </summary>
    bool noload;

    /// <summary>
    /// With fadel set, continuing after a win loads stlevel by name instead of the next build
    /// index.
    /// </summary>
    public bool fadel;

    public string stlevel;

    public Texture hay;

    public Main_Logik()
    {
        this.canpause = true;
    }
    
    public void Awake()
    {
        // The stored value only grows: with 3 saved, loading level 5 stores 5.
        if (PlayerPrefs.GetInt("level") <= Application.loadedLevel)
            PlayerPrefs.SetInt("level", Application.loadedLevel);

        this.cameram = GameObject.FindGameObjectWithTag("MainCamera");
    }

    public void OnGUI()
    {
        // Integer division sets the unit: an 800 by 480 screen gives xs 80 and ys 48.
        ys = Screen.height / 10;
        xs = Screen.width / 10;

        this.car = GameObject.FindGameObjectWithTag("Player");

        if (canpause && Input.GetButton("Pause"))
        {

            this.pause = true;
        }

        

        // The death panel is redrawn every pass while die holds; Again reloads the current level
        // and Exit loads mainmenu.
        if (die)
        {
            canpause = false;
            Time.timeScale = 0;

            this.cameram.SendMessage("Stop", SendMessageOptions.DontRequireReceiver);

            if (GUI.Button(new Rect(this.xs * 8, this.ys * 5, this.xs * 1.5f, this.ys * 2), hay))
            {
                HeyzapLib.checkin();
            }

             GUI.Box(new Rect(this.xs * 2.5f, this.ys * 3.125f, this.xs * 5, this.ys * 3.125f), string.Empty);
             GUI.Label(new Rect(this.xs * 3.125f, this.ys * 3.125f, this.xs * 3.75f, this.ys * 4.166f), this.lost);
             
             if (GUI.Button(new Rect(this.xs * 2.8125f, this.ys * 4.6875f, this.xs * 1.875f, this.ys * 1.041f), this.again))
             {
                 Application.LoadLevel(Application.loadedLevel);
             }

             if (GUI.Button(new Rect(this.xs * 5.3125f, this.ys * 4.6875f, this.xs * 1.875f, this.ys * 1.041f), this.exit))
             {
                 Application.LoadLevel("mainmenu");
             }
        }

        // Pausing also stops the car's audio through stopa, and Continue restarts it through
        // playa.
        if (pause)
        {
            Time.timeScale = 0;

            this.car.gameObject.SendMessage("stopa", SendMessageOptions.DontRequireReceiver);

            if (GUI.Button(new Rect(this.xs * 8, this.ys * 5, this.xs * 1.5f, this.ys * 2), hay))
            {
                HeyzapLib.checkin();
            }


            GUI.Box(new Rect(this.xs * 2.5f, this.ys * 3.125f, this.xs * 5, this.ys * 3.125f), string.Empty);
            GUI.Label(new Rect(this.xs * 3.125f, this.ys * 3.125f, this.xs * 3.75f, this.ys * 4.166f), this.paus);

            if (GUI.Button(new Rect(this.xs * 2.8125f, this.ys * 4.6875f, this.xs * 1.875f, this.ys * 1.041f), this.cont))
            {
                this.pause = false;
                this.car.gameObject.SendMessage("playa", SendMessageOptions.DontRequireReceiver);
            }

            if (GUI.Button(new Rect(this.xs * 5.3125f, this.ys * 4.6875f, this.xs * 1.875f, this.ys * 1.041f), this.exit))
            {
                Application.LoadLevel("mainmenu");
            }

        }
        else if (!die)
        {
            // Time returns to 1 only without pause or death, so a pause ends on the pass after
            // Continue.
            Time.timeScale = 1;
        }


        // This block runs after the pause block, so its timeScale of 0 overrides the 1 set there
        // on each pass.
        if (win && !this.noload)
        {
            // Unlocks the next level index, for example finishing level 4 with 4 saved stores 5; a
            // higher saved value is left alone.
            if (PlayerPrefs.GetInt("level") <= Application.loadedLevel)
                PlayerPrefs.SetInt("level", Application.loadedLevel + 1);

            canpause = false;
            Time.timeScale = 0;

            if (GUI.Button(new Rect(this.xs * 8, this.ys * 5, this.xs * 1.5f, this.ys * 2), hay))
            {
                HeyzapLib.checkin();
            }

            // Taller than the other panels (6.25 tenths) to hold the three stat rows below the win
            // image.
            GUI.Box(new Rect(this.xs * 2.5f, this.ys * 3.125f, this.xs * 5, this.ys * 6.25f), string.Empty);

            GUI.Label(new Rect(this.xs * 3.125f, this.ys * 3.125f, this.xs * 3.75f, this.ys * 4.166f), this.wintex);
            
            GUI.Label(new Rect(this.xs * 1.8f, this.ys * 4, this.xs * 3.75f, this.ys * 4.166f), this.timeinair);
            // airticks is air time counted in 0.1 s ticks from the car, shown in seconds.
            GUI.Label(new Rect(this.xs * 5.5f, this.ys * 4.3f, this.xs * 3.75f, this.ys * 4.166f), airticks / 10 + " Sec", scin);

            GUI.Label(new Rect(this.xs * 1.8f, this.ys * 5, this.xs * 3.75f, this.ys * 4.166f), this.topspeed);
            GUI.Label(new Rect(this.xs * 5.5f, this.ys * 5.3f, this.xs * 3.75f, this.ys * 4.166f), Mathf.CeilToInt(maxspeed) + " km/h", scin);

            GUI.Label(new Rect(this.xs * 1.8f, this.ys * 6, this.xs * 3.75f, this.ys * 4.166f), this.leveltime);
            // levelseconds already holds tenths divided by 10, for example 35 ticks gives 3.5.
            GUI.Label(new Rect(this.xs * 5.5f, this.ys * 6.3f, this.xs * 3.75f, this.ys * 4.166f), levelseconds + " Sec", scin);
            
            if (GUI.Button(new Rect(this.xs * 2.8125f, this.ys * 7.8125f, this.xs * 1.875f, this.ys * 1.041f), this.again))
            {
                Application.LoadLevel(Application.loadedLevel);
            }

            if (GUI.Button(new Rect(this.xs * 5.3125f, this.ys * 7.8125f, this.xs * 1.875f, this.ys * 1.041f), this.cont))
            {
                if (this.endgame)
                {
                    this.noload = true;
                    Application.LoadLevel("titri");
                }
                if (!this.endgame)
                {
                    if (!fadel)
                    {
                        Application.LoadLevel(Application.loadedLevel + 1);
                    }
                    else
                    {
                        Application.LoadLevel(stlevel);
                    }
                }
            }
        }

        if (noload == true)
        {
            GUI.Label(new Rect(this.xs * 4.6f, this.ys * 4.6f, this.xs * 3.75f, this.ys * 4.166f), "LOADING...");
        }
    }

    /// <summary>
    /// Sent by DieZone and by the car when its energy drops below zero; stops the car's audio and
    /// raises die.
    /// </summary>
    public void Dief()
    {
        this.car.gameObject.SendMessage("stopa", SendMessageOptions.DontRequireReceiver);
        this.die = true;
    }


    /// <summary>
    /// Stat makes the car send air, speed and time back through the three stat setters before win
    /// shows them.
    /// </summary>
    public void Winl()
    {
        this.car.gameObject.SendMessage("stopa", SendMessageOptions.DontRequireReceiver);
        this.car.gameObject.SendMessage("Stat", SendMessageOptions.DontRequireReceiver);
        this.win = true;
    }

    public void Star()
    {
        this.audio.PlayOneShot(this.star);
        this.stars = this.stars + 1;
    }


    /// <summary>
    /// The three stat setters only store what car_control.Stat sends; OnGUI formats them on the win
    /// panel.
    /// </summary>
    public void statair(float airticks)
    {
        this.airticks = airticks;
    }

    public void statspeed(float maxspeed)
    {
        this.maxspeed = maxspeed;
    }

    public void stattime(float levelseconds)
    {
        this.levelseconds = levelseconds;
    }

    public void avia()
    {
        this.audio.PlayOneShot(this.avi);
    }
}
