/*
 * Drives the player car: tilt input becomes torque, a downward ray decides grounded or airborne,
 * and speed sets engine volume and pitch. Air time and level time are counted in 0.1 second ticks.
 * Collisions drain energy, and below zero the car explodes and messages the main camera. Stat
 * reports the totals to the camera object.
 */
using System;
using System.Collections.Generic;
using Boo.Lang;
using UnityEngine;
using System.Collections;

[Serializable]
public class car_control : MonoBehaviour 
{
    public float Anglespeed;
    private Vector3 cardir;
    public static RaycastHit hit;
    public static object angle;
    public bool can;
    float speed;
    public AudioClip[] crush;
    bool run;
    float damage;
    public float energy;
    public GUITexture GUILive;
    float airbonus;
    int tempair;
    float topspeed;
    float leveltime;
    float levelseconds;
    GameObject cam;
    public GameObject expl;
    public GameObject Demcar;

    public GUIStyle st;
    public GUIStyle st2;
    public Texture texspeed;
    float ys;
    float xs;

    public Texture upt;
    public float upw;
    public float uph;
    public float upx;
    public float upy;

    public car_control()
    {
        this.Anglespeed = 10f;
        this.run = true;
        this.energy = 100;
    }

    public void Awake()
    {
        this.audio.PlayOneShot(this.crush[UnityEngine.Random.Range(0, this.crush.Length)], 0);
        this.cam = GameObject.FindGameObjectWithTag("MainCamera");
    }
    
    public void Update()
    {
        if (Input.GetButton("Jump"))
        {
            Application.CaptureScreenshot("Screenshot.png");
        }
        
        this.speed = this.rigidbody.velocity.magnitude;
                
        // Volume and pitch both rise with speed: at 20 units per second, volume is 0.7 and pitch
        // is 1.2.
        this.audio.volume = 0.5f + this.speed / 100;
        this.audio.pitch = 1 + (this.speed / 100);

        this.rigidbody.maxAngularVelocity = 2;

        Vector3 localAngular = Vector3.zero;

        angle = this.rigidbody.angularVelocity;

        localAngular.z = Input.acceleration.y;

        // Only the z component is set, so normalizing just clamps the tilt to ±1 before scaling by
        // frame time and Anglespeed.
        if(localAngular.sqrMagnitude > 1) localAngular.Normalize();
        
        localAngular *= Time.deltaTime;

        this.rigidbody.AddTorque(localAngular * this.Anglespeed);

        this.cardir = this.transform.TransformDirection(Vector3.down);

        // The ray points straight down in world space, not along the car; a hit within 1.5 units
        // counts as grounded.
        if (Physics.Raycast(this.transform.position, Vector3.down, 1.5f))
        {
            // Landing stops the timer, adds its ticks to airbonus and re-arms run so the next
            // flight can start a new count.
            this.StopCoroutine("Airtimer");
            this.airbonus += this.tempair;
            this.tempair = 0;
            this.run = true;
        }
        else
        {
            // Called on every airborne frame, but run lets only the first call count; later ones
            // end at once.
            this.StartCoroutine("Airtimer");
        }

        if (this.speed > this.topspeed)
        {
            this.topspeed = this.speed;
        }
    }

    public IEnumerator Airtimer()
    {
        if (this.run == true)
        {
            this.run = false;
            for (; ; )
            {
                this.tempair += 1;
                // Twenty ticks is two seconds in the air, which sends avia to the camera object.
                if (this.tempair == 20)
                {
                    this.cam.gameObject.SendMessage("avia", SendMessageOptions.DontRequireReceiver);
                } 
                
                print(this.tempair);

                yield return new WaitForSeconds(0.1f);
            }
        }
    }

    public void OnCollisionEnter(Collision col)
    {
        // Impacts at 7 or less do nothing; an impact of 12 costs 1.2 energy and plays a crash at
        // volume 0.8.
        if (col.relativeVelocity.magnitude > 7)
        {
            this.damage = col.relativeVelocity.magnitude / 10;

            this.energy -= this.damage;

            this.audio.PlayOneShot(this.crush[UnityEngine.Random.Range(0, this.crush.Length)], col.relativeVelocity.magnitude / 15);

            // The bar goes from yellow at 100 energy toward red, and its width is 2.56 pixels per
            // energy point, 256 at full.
            this.GUILive.color = new Color(1, this.energy / 100, 0, 1);

            this.GUILive.pixelInset = new Rect(-400, 167, this.energy * 2.56f, 64);

            // Exactly zero energy does not destroy the car; only a negative value does.
            if (this.energy < 0)
            {
                Instantiate(this.expl, this.transform.position, this.transform.rotation);
                Instantiate(this.Demcar, this.transform.position, this.transform.rotation);
 
                this.cam.gameObject.SendMessage("Stop", SendMessageOptions.DontRequireReceiver);
                this.cam.gameObject.SendMessage("Dief", SendMessageOptions.DontRequireReceiver);
                Destroy(this.gameObject);
            }
        }
    }

    public void OnGUI()
    {
        this.ys = Screen.height / 10;
        this.xs = Screen.width / 10;

        if (GUI.Button(new Rect(this.xs * this.upx, this.ys * this.upy, this.xs * this.uph, this.ys * this.upw), this.upt))
        {
            Application.LoadLevel(Application.loadedLevel);
        }

        GUI.Label(new Rect(this.xs * 4, this.ys * 10 - 50, 100, 100), Mathf.CeilToInt(this.speed).ToString(), this.st);
        GUI.Label(new Rect(this.xs * 5, this.ys * 10 - 30, 100, 100), "km/h");
      
        GUI.Label(new Rect(this.xs * 8, this.ys * 1, 100, 100), this.levelseconds.ToString(), this.st2);
    }

    public IEnumerator StartLevel()
    {
        for (; ; )
        {
            // levelseconds is set before the increment, so it stays one tick behind leveltime.
            this.levelseconds = this.leveltime / 10;
            this.leveltime += 1;
            yield return new WaitForSeconds(0.1f);
        }
    }

    /// <summary>
    /// Runs on the Stat message from Main_Logik.Winl; the camera object receives the totals.
    /// </summary>
    public void Stat()
    {
       this.cam.SendMessage("statair", this.airbonus, SendMessageOptions.DontRequireReceiver);
       this.cam.SendMessage("statspeed", this.topspeed, SendMessageOptions.DontRequireReceiver);
       this.cam.SendMessage("stattime", this.levelseconds, SendMessageOptions.DontRequireReceiver);
    }

    public void playa()
    {
        print("Play");
        if (!this.audio.isPlaying)
        {
            this.audio.Play();
        }
    }
 
    public void stopa()
    {
        this.audio.Stop();
    }
}
