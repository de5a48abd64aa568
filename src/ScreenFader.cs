/*
 * Shows each image in turn, fading its alpha up to 0.5, holding sec seconds (default 5) and fading
 * back, then shows a loading label and loads level LevelIndex.
 */
using UnityEngine;
using System.Collections;
public class ScreenFader:MonoBehaviour{
 public Texture[] images;
 public float sec;
 public int LevelIndex;
 bool load;
 float xs;float ys;
 public IEnumerator Start(){
  foreach (var image in images){
   guiTexture.texture=image;
   yield return StartCoroutine(Fade(0,0.5f,1));
   yield return new WaitForSeconds(sec);
   yield return StartCoroutine(Fade(0.5f,0,1));
   print(images.Length);
  }load=true;
  Application.LoadLevel(LevelIndex);
 }
 public void Awake(){
  Time.timeScale=1;
 }
 public IEnumerator Fade(float start,float end,float length){
  // i grows by deltaTime/length each frame, so length 1 takes about one second.
  for(float i=0;i<1f;i+=Time.deltaTime * (1/length)){
   var color=guiTexture.color;
   color.a=Mathf.Lerp (start,end,i);
   guiTexture.color=color;
   yield return null;
  }
 }
 public void OnGUI(){
   ys=Screen.height/10;xs=Screen.width/10;
   if(load)GUI.Label(new Rect(xs*4.6f,ys*4.6f,xs*3.75f,ys*4.166f),"LOADING...");
  }
 public ScreenFader (){
  sec=5.0f;
 }
}
