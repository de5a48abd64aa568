using UnityEngine;

/// <summary>
/// Empty per-frame hook; the component currently has no behaviour.
/// </summary>
public class endgame : MonoBehaviour 
{
	
	// Update is called once per frame
	public virtual void  Update (){
	
		
	}
}
