/*
 * A Player-tagged collider entering the trigger plays this object's audio and sends Winl to the
 * MainCamera-tagged object; the object is not destroyed, so it can fire again.
 */
using UnityEngine;

public class win : MonoBehaviour {
	private GameObject cam;
	public virtual void Awake ()
	{
		cam = GameObject.FindGameObjectWithTag("MainCamera");
	}
	public virtual void OnTriggerEnter (Collider col)
{

		if	(col.gameObject.tag == "Player") {
  		audio.Play();
   		 cam.gameObject.SendMessage("Winl", SendMessageOptions.DontRequireReceiver);
  	 	}
}
}
