/*
 * Switches global gravity to grav when a Player-tagged object enters this trigger.
 */
using UnityEngine;
public class gravit:MonoBehaviour{
    public Vector3 grav;
void OnTriggerEnter  (Collider other){
if(other.gameObject.tag=="Player")
Physics.gravity=grav;
}
}
