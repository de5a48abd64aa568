/*
 * While a touch hits this GUI texture, pushes the car by the speed vector times frame time if the
 * ground check passes.
 */
using UnityEngine;
public class control:MonoBehaviour{
public float speedx;public float speedy;public float speedz;public GameObject[] Wells;public GameObject car;
bool can;Vector3 cardir;
public void Awake(){} 
public void Update(){
 if(car!=null){cardir=car.transform.TransformDirection(Vector3.down);
  foreach (Touch touch in Input.touches){
   if(guiTexture.HitTest(touch.position)){
    foreach(GameObject wheel in Wells){
     // can is overwritten for each wheel, so only the last wheel's raycast decides.
     if(Physics.Raycast(wheel.transform.position,cardir,5))
      can=true;else can=false;
    } if(can)car.gameObject.rigidbody.AddForce(new Vector3(speedx,speedy,speedz)*Time.deltaTime);
   }
  }
 }
}
public void OnGUI(){}
}
