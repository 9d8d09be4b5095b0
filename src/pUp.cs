/*
 * Runs a lift between its start height and dis above it. When a grounded player lands on it, mode
 * 1 carries it out, it waits 2 s, mode 2 brings it back, mode 3 waits another 2 s, and then mode 0
 * accepts a new ride. While ridden, it pins the player through GameControl.fixy and hover. Moving
 * more than 35 units away resets it to the start and disables Update.
 */
using UnityEngine;

[System.Serializable]
public class pUp : MonoBehaviour {
public void Start () {
		GameControl.sn[50] = 1;
		sc = (SoundControl)GameObject.Find ("SoundC").GetComponent(typeof(SoundControl));
		sprite.SetColor(GameControl.levelcol);
		tar1y = transform.position.y;
		// A negative dis makes tar2y lower, so the lift goes down first; the two direction
		// branches below mirror each other.
		tar2y = transform.position.y+dis;
		enabled = false;
		
}
public RaycastHit hit; 
private GameControl gc;
private int dir = -1;
private int mode;
private float bspeed;
public float dis = 12;
private float tar1y;
private float tar2y;
private float timer;
private int onit;
public int donttouch;
public PackedSprite sprite;
private SoundControl sc;

public void Update () {
	Vector3 pos;
	if (GameControl.freeze == 0) {
	if (mode == 1) {
	// Speed ramps by 0.1 per frame from 0 and reaches 5 after about 50 frames.
	if (bspeed < 5) {bspeed = bspeed + 0.1f; }
	if (tar2y > tar1y) {
	pos = transform.position;
	pos.y = transform.position.y + (bspeed*Time.deltaTime);
	transform.position = pos;
	if (transform.position.y > tar2y) { 
	// The 2 s pause uses real time, so it keeps counting while GameControl.freeze halts movement.
	timer = Time.realtimeSinceStartup+2;
	bspeed = 0;
	mode = 2;
	}
	}
	if (tar2y < tar1y) {
	pos = transform.position;
	pos.y = transform.position.y - (bspeed*Time.deltaTime);
	transform.position = pos;
	if (transform.position.y < tar2y) { 
	timer = Time.realtimeSinceStartup+2;
	bspeed = 0;
	mode = 2;
	}	
	}
	}
	if ((mode == 2) && (Time.realtimeSinceStartup > timer)) {
	// bspeed is 0 only on the first return frame, so the return sound plays once.
	if (bspeed == 0) { 	sc.sfx(50,transform.position.x,transform.position.y); }
	if (bspeed < 5) {bspeed = bspeed + 0.1f; }
	if (tar2y > tar1y) {
	pos = transform.position;
	pos.y = transform.position.y - (bspeed*Time.deltaTime);
	transform.position = pos;
	if (transform.position.y < tar1y) { 
	timer = Time.realtimeSinceStartup+2;
	mode = 3;
	}
	}
	if (tar2y < tar1y) {
		pos = transform.position;
		pos.y = transform.position.y + (bspeed*Time.deltaTime);
		transform.position = pos;
	if (transform.position.y > tar1y) { 
	timer = Time.realtimeSinceStartup+2;
	mode = 3;
	}	
	}
	}
	
	if (onit == 1) {
	if (GameControl.isjumping <= 0) {
	if (Vector3.Distance (transform.position,new Vector3 (GameControl.px,GameControl.py,0)) < 5) {
	bool grounded = Physics.Raycast (new Vector3(GameControl.px,GameControl.py+0.5f,0),-Vector3.up, out hit); 
	    if (grounded) {
		if (hit.distance < 3.25f) {
		if (hit.collider.gameObject.tag == "pup") {
		// Holds the rider 0.25 below the lift's current y on each frame they are within 5 units
		// and not jumping.
		GameControl.fixy = transform.position.y - 0.25f;
		GameControl.hover = 2;
		}
		}
		}		
		}
		}
		}
	if ((mode == 3) && (Time.realtimeSinceStartup > timer)) { mode = 0; }	
	if (Vector3.Distance (transform.position,new Vector3 (GameControl.px,GameControl.py,0)) > 35) {
		onit = 0;
		mode = 0;
		pos = transform.position;
		pos.y  = tar1y;
		transform.position = pos;
		enabled = false;
	}
	}		
}

public void OnTriggerStay(Collider other) { 
     if (other.gameObject.tag == "Player") { 
	 enabled = true;
	 bool grounded = Physics.Raycast (new Vector3(GameControl.px,GameControl.py,0),-Vector3.up, out hit); 
	    if (grounded) {
		if (hit.distance < 2.3f) {
		if (hit.collider.gameObject.tag == "pup") {
		// Only an idle lift in mode 0 starts a ride, so standing on it during the return or the
		// final pause does nothing.
		if (mode == 0) {
		onit = 1;
		GameControl.hover = 2;
		sc.sfx(50,transform.position.x,transform.position.y);
		bspeed = 0;		
		mode = 1;			
		}
		}
		}		
		}
		}
		}
public void OnTriggerExit(Collider other) {
     if (other.gameObject.tag == "Player") { 
	     		onit = 0;
     }
}	 
}
