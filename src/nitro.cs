/*
 * While any touch lies on this object's GUI texture and a ray from a wheel in Wells along the
 * car's local down axis hits within 0.9 units, it starts this object's audio and pushes the car
 * along its local right axis. timer drains miliseconds by one every 0.1 s, so 80 lasts eight
 * seconds, and it disables boosting at zero. AddNitro refills the charge to 80, and the gauge
 * texture's height follows the charge.
 */
using UnityEngine;
using System.Collections;




public class nitro : MonoBehaviour 

{
	public float BoostForce;
	public float test;
	public int miliseconds = 20; 
	public GameObject[] Wells;
	private Vector3 nitrodir;
	public GameObject car;
    private bool can ;
    private Vector3 cardir;
    private bool cannitro = true;
    private bool run = true;
    public GUITexture nscal;
    public AudioClip azot_up;
    public virtual void Update () {
    	
    	// At an 800-pixel screen height, 80 * 2.7 / 80 gives 2.7 px per unit, so a full charge of
    	// 80 gives 216 px.
    	float height =Screen.height/10*2.7f /80 *miliseconds;
    	Rect inset = nscal.pixelInset;
    	inset.height = height;
    	nscal.pixelInset = inset;
if(car!=null)		{
  		cardir = car.transform.TransformDirection (Vector3.down);
			nitrodir= car.transform.TransformDirection(Vector3.right);
		

	foreach (Touch touch in Input.touches) {
		Vector2 hitPos = touch.position;
		if ( guiTexture.HitTest (hitPos)) {
foreach (GameObject go in Wells )	
	{    	 
 if (Physics.Raycast (go.transform.position,cardir, 0.9f) && cannitro) {
 if (audio.isPlaying==false)
 	
 		audio.Play();
 		
  	StartCoroutine("timer");
 	 
 	
car.gameObject.rigidbody.AddForce((nitrodir)*BoostForce/Time.deltaTime); 	
 }
}
}}
	 if (Input.touchCount<1) {
 	StopCoroutine("timer");
 	run = true;
 	}
	}
}
 public virtual void OnGUI () {
 GUI.Label(new Rect(10,30,100,100),test.ToString());

 }
 public virtual IEnumerator timer ()
 {  
 
 // Started every boosting frame for each wheel; run lets only one timer drain at a time.
 if (!run) yield break;
 run = false;
 while  (miliseconds>=1){
 miliseconds--;
 yield return new WaitForSeconds (0.1f);
 }
 
 cannitro =false;
 run = true;
 }
 public virtual void AddNitro ()
 {
 audio.PlayOneShot(azot_up);
  miliseconds  = 80;
  cannitro = true; 
 }  
}
