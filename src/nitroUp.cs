/*
 * When a Player-tagged collider enters its trigger, it sends AddNitro to the object tagged nitro,
 * found once in Awake, and then destroys itself.
 */
using UnityEngine;

public class nitroUp : MonoBehaviour {
	private GameObject nitroButton;
	public virtual void Awake ()
	{
		nitroButton = GameObject.FindGameObjectWithTag("nitro");
	}
	public virtual void OnTriggerEnter (Collider col)
{

		if	(col.gameObject.tag == "Player") 
   		{
   		nitroButton.gameObject.SendMessage("AddNitro", SendMessageOptions.DontRequireReceiver);
  	 	 Destroy(gameObject);
  	 	}
}
}
