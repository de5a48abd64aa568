/*
 * A Player-tagged collider entering the trigger sends Star to the MainCamera-tagged object found
 * in Awake, and then this object is destroyed.
 */
using UnityEngine;

public class star : MonoBehaviour {
	private GameObject cam;
	public virtual void Awake ()
	{
		cam = GameObject.FindGameObjectWithTag("MainCamera");
	}
	public virtual void OnTriggerEnter (Collider col)
{

		if	(col.gameObject.tag == "Player") {
  		 cam.gameObject.SendMessage("Star", SendMessageOptions.DontRequireReceiver);
   		Destroy(gameObject);
  	 	}
}
}
