/*
 * A stationary hazard whose sprite is visible only while a "near"-tagged trigger overlaps it. When
 * it touches a "Player"-tagged collider while GameControl.freeze is 0, it calls sc.sfx, sets cdir
 * away from itself, and requests message 6 if that message is not done and no message is showing.
 */
using UnityEngine;

[System.Serializable]
public class ePickel : MonoBehaviour {
	
	//PUBLIC
	
	public PackedSprite sprite;
	
	
	//PRIVATE

	private GameControl gc;
	private float lasthittime;

	private SoundControl sc;
	
	
	public virtual void Start () {
		GameControl.sn[71]=1;
		sc = (SoundControl) GameObject.Find("SoundC").GetComponent(typeof(SoundControl));
		sprite.Hide(true);	
		sprite.SetColor(GameControl.levelcol);	
	}
	
	public virtual void OnTriggerEnter (Collider other) {
		//Make the sprite visible.
		if(other.gameObject.tag == "near") {
			sprite.Hide(false);	
		}
		
		//Detects a collision with the player.
		if(GameControl.freeze == 0 && other.gameObject.tag == "Player") {
			sc.sfx(71 , transform.position.x , transform.position.y);
			if(GameControl.px < transform.position.x) {
				GameControl.cdir = -2;
			}
			else {
				GameControl.cdir = 2;
			}
			if(Time.realtimeSinceStartup > lasthittime) {
				// Storing the deadline rather than the time of the last hit means further contact
				// within 0.5 s of real time after a hit costs no life.
				lasthittime = Time.realtimeSinceStartup + 0.5f;
				GameControl.lifes--;
				GameControl.contact = 1;			
			}
			if(GameControl.messagedone[6]==0 && GameControl.showmessage == 0) {
				GameControl.message = 6;
				GameControl.showmessage = 1;
			}
		}
	}
	
	public virtual void OnTriggerExit (Collider other) {	
		//Make the sprite invisible.
		if(other.gameObject.tag == "near") {
			sprite.Hide(true);	
		}
	}
}
