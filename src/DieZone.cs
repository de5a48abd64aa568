/*
 * Spawns a splash where the player enters this trigger and sends the main camera Stop and Dief,
 * which camera and Main_Logik define.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class DieZone : MonoBehaviour
{
    public GameObject Splash;

    public IEnumerator OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Player")
        {
            UnityEngine.Object.Instantiate(Splash, col.gameObject.transform.position, this.transform.rotation);

            var cam = GameObject.FindGameObjectWithTag("MainCamera");

            cam.gameObject.SendMessage("Stop", SendMessageOptions.DontRequireReceiver);
            cam.gameObject.SendMessage("Dief", SendMessageOptions.DontRequireReceiver);
        }

        // The two-second wait and the destroy run for every collider that enters, not only the
        // player.
        yield return new WaitForSeconds(2);
        UnityEngine.Object.Destroy(col.gameObject);
    }
}
