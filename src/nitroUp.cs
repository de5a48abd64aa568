using UnityEngine;

/// <summary>
/// Nitro pickup. It refills the object tagged "nitro" and then removes itself.
/// </summary>
public class nitroUp : MonoBehaviour {
	private GameObject cam;
	public virtual void Awake ()
	{
		cam = GameObject.FindGameObjectWithTag("nitro");
	}
	public virtual void OnTriggerEnter (Collider col)
{

		// Only the player collects it. Other colliders pass through and leave it in place.
		if	(col.gameObject.tag == "Player") 
   		{
   		cam.gameObject.SendMessage("AddNitro", SendMessageOptions.DontRequireReceiver);
  	 	 Destroy(gameObject);
  	 	}
}
}
