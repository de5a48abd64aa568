/*
 * When the player reaches this trigger, it sends Winl to the main camera object and then destroys
 * the finish object, so the trigger cannot fire again.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class Finish : MonoBehaviour
{
    GameObject cam;

    public void Awake()
    {
        this.cam = GameObject.FindGameObjectWithTag("MainCamera");
    }

    public void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Player")
        {
            this.cam.gameObject.SendMessage("Winl", SendMessageOptions.DontRequireReceiver);
            UnityEngine.Object.Destroy(this.gameObject);
        }
    }
}
