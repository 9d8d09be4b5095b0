/*
 * Drives a ground enemy that, once woken by a "near" trigger and then by the player coming within
 * rad, paces between startx-dist and startx+dist. It turns at nearby walls or at the range edges,
 * follows ground found by a downward ray, and loses power to player contact and fire, fireball or
 * ball triggers. Hits set pushx for a knockback that decays by 0.9 per frame. Update runs only
 * while enabled and GameControl.freeze is 0.
 */
using UnityEngine;

public class eTurtle : MonoBehaviour {

 private RaycastHit hit;
 private GameControl gc;

 private int mode;
 public float rad = 50.0f;
 public PackedSprite sprite;
 public int dist;

 private float bspeed;
 private int dir = -1;
 public int power = 3;
 private int kill;
 private int isground;
 private float g;
 private float zrot;
 private float pushx;
 private float startx;
 private float lastcoly;
 float speedvari;
 private int flip = 1;

 private int shot;
 private SoundControl sc;
 void Start () {
  // Marks the sn entries for the ids this script later passes to sc.sfx.
  GameControl.sn[86] = 1;
  GameControl.sn[35] = 1;
  GameControl.sn[4] = 1;
  sc = (SoundControl) GameObject.Find("SoundC").GetComponent(typeof(SoundControl));
  startx = transform.position.x;
  sprite.SetColor(GameControl.levelcol);
  // A dist below 1, including the default 0, becomes 100, so the patrol range is never empty.
  if(dist < 1) dist = 100;
  // Adds 0 to 0.9 in steps of 0.1 to each frame's acceleration; the int overload of Random.Range
  // excludes 10.
  speedvari = Random.Range(0,10)*0.1f;
  transform.position = new Vector3(transform.position.x, transform.position.y, 0);
  // Starts disabled until a "near" trigger enables it.
  enabled = false;
 }

 void Update () {
 if(GameControl.freeze == 0) {
  flip *= -1;
  if(mode == 0 ) { //proximity detection
  if( Vector3.Distance(transform.position, 
    new Vector3(GameControl.px, GameControl.py, 0)) < rad ) {
      mode = 1;
      sprite.PlayAnim(0);
    }
  } else {
   if(!sprite.IsAnimating()) sprite.PlayAnim(0);
   // Only checked before adding, so bspeed can overshoot 5, e.g. 4.95 + 0.1 + 0.9 = 5.95.
   if(bspeed < 5 ) bspeed += 0.1f+speedvari;

  if(dir == -1) {
   // A ray from 2 units up hitting within 2 units, or passing the left edge, turns it right; &&
   // binds tighter than ||, so the edge test stands alone. A leftward push over 0.1 is reversed
   // and halved, e.g. -10 becomes 5.
   if(Physics.Raycast(transform.position + new Vector3(0,2,0), 
     -Vector3.right, out hit) && 
		hit.distance < 2 || 
		transform.position.x < startx - dist + pushx)
   {
    sprite.transform.localScale = new Vector3(-1, sprite.transform.localScale.y, sprite.transform.localScale.z);
    sprite.PlayAnim(0);
    bspeed = 0;
    dir = 1;
    if(pushx < -0.1) pushx *= -0.5f;
   } else {
     if(isground == 1){ 
      transform.position += new Vector3(-bspeed*Time.deltaTime, 0, 0);
      transform.position += new Vector3(pushx*Time.deltaTime, 0, 0);
     } else if(dir == -1 && isground != 1) {
      transform.position += new Vector3((pushx)*Time.deltaTime, 0, 0);
     }
   }
  }
	if(dir == 1) {
	if(Physics.Raycast(transform.position + new Vector3(0,2,0), 
	  Vector3.right, out hit) && 
		 hit.distance < 2 ||	
		transform.position.x > startx + dist + pushx )
	{
 		shot = -1;
		sprite.transform.localScale = new Vector3(1, sprite.transform.localScale.y, sprite.transform.localScale.z);
      		sprite.PlayAnim(0);
     		 dir = -1;
     		 bspeed = 0;
		if(pushx > 0.1) pushx *= -0.5f;
	} else {
	  if(isground == 1){
		transform.position += new Vector3(bspeed*Time.deltaTime, 0, 0);
		transform.position += new Vector3(pushx*Time.deltaTime, 0, 0);
	  } else if(dir == 1 && isground != 1) {
		transform.position += new Vector3((bspeed)*Time.deltaTime*0.25f, 0, 0);
		transform.position += new Vector3(pushx*Time.deltaTime, 0, 0);
	  }
        }
	}
	// Ground counts within 2.75 below the ray start; a fall with g above 2 plays the landing sound
	// before g resets.
	if(Physics.Raycast(transform.position + new Vector3(0,2,0), 
	   -Vector3.up, out hit) && hit.distance < 2.75 ) { // ground detect
	   if(g > 2 ) sc.sfx(86,transform.position.x,transform.position.y);
	   isground = 1;
	   zrot -= (zrot + Quaternion.FromToRotation(Vector3.down,hit.normal).w)/10;
	   g = 0;
	  // Closes a tenth of the gap to 0.5 below the hit point per frame, e.g. a gap of 1 becomes
	  // 0.9.
	  transform.position -= new Vector3(0, (transform.position.y - (hit.point.y -.5f))/10, 0);
	  sprite.transform.rotation = new Quaternion(sprite.transform.rotation.x, sprite.transform.rotation.y, zrot, sprite.transform.rotation.w);
	} else {
	   isground = 0;
	   g += GameControl.grav * Time.deltaTime;

	   transform.eulerAngles = new Vector3(0,0,bspeed*2 - pushx*2);
	}
	// The else pairs with the kill test: heading right, kill takes sc.into's result until nonzero,
	// then counts up and deactivates the object at 20.
	if(dir == 1) if(kill == 0) kill = sc.into(transform.position.x,transform.position.y); else { kill++; if(kill>=20) gameObject.active = false; }
	pushx *= 0.9f;
	// Hits set g negative, so the turtle rises before gravity pulls it back down.
	transform.position -= new Vector3(0, g*Time.deltaTime, 0);
 }
 }
 }

 void OnTriggerEnter (Collider other) {

    if(other.gameObject.tag == "near") enabled = true;

 if(GameControl.freeze == 0) {

    if(other.gameObject.tag == "Player"){
     bspeed = 0;
     sprite.PlayAnim(0);
    sc.sfx(35,transform.position.x,transform.position.y);
     GameControl.lifes--;
     g += -5;
     transform.position += new Vector3(0, 1, 0);
	// Pushes the turtle away from the player: +10 when the player is on its left.
	if(GameControl.px < transform.position.x) {
	  GameControl.cdir = -1;
	  pushx = 10;
	} else {
	  GameControl.cdir = 1;
	  pushx = -10;
	}

     GameControl.contact = 1;
    }

    // A fireball costs 2 power, fire 1, and a ball 1 plus 4; with the default 3, only a ball ends
    // it in one hit. The ball block overrides the else branch's pushx, and its g and lift add on.
    if(other.gameObject.tag == "fire" || other.gameObject.tag == "fireball" || 
		other.gameObject.tag == "ball"){
	if(other.gameObject.tag == "fireball") {
	 if(GameControl.px < transform.position.x) sc.polar(transform.position.x+1,transform.position.y);
	  else sc.polar(transform.position.x-1,transform.position.y);
	 other.gameObject.transform.position = new Vector3(GameControl.off, other.gameObject.transform.position.y, other.gameObject.transform.position.z);
	 sprite.PlayAnim(0);
   	 power -= 2;
   	 bspeed = 0;
    	 g += -6;
    	 transform.position += new Vector3(0, 1, 0);	
	if(GameControl.px < transform.position.x) pushx = 10; else pushx = -10;
	} else {
	 sprite.PlayAnim(0);
	 power--;
    	 bspeed = 0;
    	 g += -3;
    	 transform.position += new Vector3(0, 1, 0);	
	if(GameControl.px < transform.position.x) pushx = 7; else pushx = -7;
	}
    if(other.gameObject.tag == "ball") {
	 sprite.PlayAnim(0);
    	 power -= 4;
    	 bspeed = 0;
    	 g += -8;
    	 transform.position += new Vector3(0, 1, 0);
	if(GameControl.px < transform.position.x) pushx = 15; else pushx = -15;	
     }
     if(power <= 0) {
      sc.flame(transform.position.x,transform.position.y);
      sc.sfx(4,transform.position.x,transform.position.y);
      sc.goldrain(3,transform.position.x,transform.position.y);
      gameObject.active = false;
     } else sc.sfx(35,transform.position.x,transform.position.y);
     // Runs on every such hit, including the final one after goldrain(3).
     sc.goldrain(1,transform.position.x,transform.position.y);
    }
   }
 }

 void OnTriggerExit(Collider other) {

    // Resetting mode makes the player come within rad again after re-entry.
    if(other.gameObject.tag == "near") {
	mode = 0;
	sprite.StopAnim();
  	enabled = false;
    }

 }

}
