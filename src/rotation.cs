/*
 * Rotates the object by x, y and z degrees each frame, so spin speed follows the frame rate.
 */
using UnityEngine;

public class rotation : MonoBehaviour {
	public float x;
	public float y;
	public float z;
	
	public virtual void Update () {
		transform.Rotate (x,y,z) ;
	}
}
