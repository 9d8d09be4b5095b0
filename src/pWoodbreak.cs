/*
 * Makes a breakable wooden platform. While a grounded player stands on it, OnTriggerStay sets mode
 * 1 and Update steps the break animation every 0.1 s, moving the sprite to x GameControl.off after
 * frame 8. The crack sound plays once per contact.
 */
using UnityEngine;

[System.Serializable]
public class pWoodbreak : MonoBehaviour {
public PackedSprite sprite;
public RaycastHit hit; 
private int mode;
public void Start () {
		GameControl.sn[47] = 1;
		sc = (SoundControl)GameObject.Find ("SoundC").GetComponent(typeof(SoundControl));
		sprite.PlayAnim(0);
		sprite.SetColor(GameControl.levelcol);
		enabled = false;
}

private GameControl gc;
private float timer;
private int sound = 1;
private int ani;
private SoundControl sc;

public void Update () {
	if (GameControl.freeze == 0) {
	if (mode == 1) {
	if (Time.realtimeSinceStartup > timer) {
	timer = Time.realtimeSinceStartup +0.1f;
	if (ani < 8) {ani = ani + 1; sprite.PlayAnim(ani); }else{
	Vector3 pos = sprite.gameObject.transform.position;
	pos.x = GameControl.off;
	sprite.gameObject.transform.position = pos;
	}
	}
	}
	// mode is cleared every frame, so breaking advances only while OnTriggerStay keeps reporting
	// the player on top; stepping off pauses it at the current frame.
	mode = 0;
	// Beyond 40 units, the animation resets to frame 0 and Update switches off.
	if (Vector3.Distance (transform.position,new Vector3 (GameControl.px,GameControl.py,0)) > 40) {
	ani = 0;
	sprite.PlayAnim(0);
	enabled = false;
	}
	}	
}
public void OnTriggerEnter (Collider other) {
    if (other.gameObject.tag == "near") {
		enabled = true;	
		}
		
	if (other.gameObject.tag == "Player") {
		enabled = true;	
		}	
}

public void OnTriggerStay(Collider other) {
     if (other.gameObject.tag == "Player") { 
	    bool grounded = Physics.Raycast (new Vector3(GameControl.px,GameControl.py,0),-Vector3.up, out hit); 

	    if (grounded) {
		if (hit.distance < 2.2f) {
		if (mode != 1) {		
		if (hit.collider.gameObject.tag == "platte") {
		// Only a player above the object's centre counts, so touching it from below does not break
		// it.
		if (GameControl.py > transform.position.y) {
		if (sound == 1) { sc.sfx(47,transform.position.x,transform.position.y); sound = 0; }
		mode = 1;
		}
		}
		}
		}
		}
		}
    
}

public void OnTriggerExit(Collider other) {
     if (other.gameObject.tag == "Player") { 
     		enabled = false;
     		// Re-arms the crack sound for the next contact.
     		sound = 1;
     		}
}
}
