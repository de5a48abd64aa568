/*
 * An endless coroutine started in Start flickers the renderer every two seconds and plays the
 * lamp2 clip. StopAud, matching the message sent by mainmenu.Load, ends the loop and stops the
 * audio source.
 */
using UnityEngine;
using System.Collections;

public class muscle : MonoBehaviour 

{
//lights
	public AudioClip lamp2;
	public virtual void Start () {
		print ("START");
		StartCoroutine("Musk");	
	}
	public virtual IEnumerator Musk ()
{
//musle light
	while (true) {
		
 yield return new WaitForSeconds(2);
		print ("2");

 audio.PlayOneShot(lamp2);
renderer.enabled = false;
yield return new WaitForSeconds (0.02f);
renderer.enabled =true;
yield return new WaitForSeconds (0.05f);
renderer.enabled = false;
yield return new WaitForSeconds (0.02f);
 print ("002");
renderer.enabled = true;

yield return new WaitForSeconds (0.02f);
}
	
}
	public virtual void StopAud ()
	{
		StopCoroutine("Musk");
		audio.Stop();
	}
}
