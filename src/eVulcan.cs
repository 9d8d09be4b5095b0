/*
 * Fires magma from a vent once a "near" trigger enables it and the player is within rad and
 * between 5 below and 10 above. It then spawns magma, plays the flame and sound every wait seconds
 * of real time, and idles when the player is over 20 away or the trigger is left.
 */
using UnityEngine;

public class eVulcan : MonoBehaviour {

 public GameObject magma;
 private GameControl gc;
 public PackedSprite flamm;
 public PackedSprite sprite;
 private float timer;
 public float rad = 25;
 public int wait = 2;

 private int mode;
 private int flip = 1;
 private SoundControl sc;
 void Start () {
  GameControl.sn[32] = 1;
  sc = (SoundControl) GameObject.Find("SoundC").GetComponent(typeof(SoundControl));
  // A wait of 0 becomes 3, so bursts never fire every frame.
  if(wait == 0) wait = 3;
  sc.makemagma(1,GameControl.off-5,0);
  sc.fxsmoke(GameControl.off-5,0);
  timer = Time.realtimeSinceStartup + wait;
  sprite.SetColor(GameControl.levelcol);
  enabled = false;
 }

 void Update () {
  if(GameControl.freeze == 0) {

  flip *= -1;

  // flip alternates, so the checks run on every other frame.
  if(flip == 1){
  if(mode == 0 ) { //proximity detection
  if(GameControl.py > transform.position.y - 5) {
  if(GameControl.py < transform.position.y + 10)
  if( Vector3.Distance(transform.position, 
	 new Vector3(GameControl.px, GameControl.py, 0)) < rad ) 
      mode = 1; 
  }
  } else if( mode == 1) {

   // Real time ignores Time.timeScale, and timer starts at Start, so a late first approach can
   // fire at once.
   if(Time.realtimeSinceStartup > timer) {
      timer = Time.realtimeSinceStartup + wait;
	sc.makemagma(3,transform.position.x,transform.position.y + 2.5f);
      flamm.PlayAnim(0);
      sc.sfx(32,transform.position.x,transform.position.y);
   }
   if( Vector3.Distance(transform.position, 
	new Vector3(GameControl.px, GameControl.py, 0)) > 20 )
	   mode = 0; 
  }
  }
 }
 }

 void OnTriggerEnter (Collider other) {
 if(other.gameObject.tag == "near") enabled = true;
 }

 void OnTriggerExit(Collider other) {
 if(other.gameObject.tag == "near") {
	mode = 0;
  	enabled = false;
    }

 }

}
