/*
 * The first player entry into this trigger plays its sound and sends StartLevel to the player; the
 * can flag ignores every later entry.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class Start : MonoBehaviour 
{
    private bool can;

    public Start()
    {
        this.can = true;
    }

    public void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Player" && this.can)
        {
            this.can = false;
            this.audio.Play();
            print("Start");
            col.gameObject.SendMessage("StartLevel", SendMessageOptions.DontRequireReceiver);
        }
    }
}
