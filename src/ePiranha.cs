/*
 * Drives an enemy that rests at its start height and, once px/py come within rad, repeatedly leaps
 * up and falls back. Start disables the component. A "near" trigger enables Update, and leaving it
 * resets height and mode and disables it again. In Update, mode 0 waits, mode 1 pauses until
 * timer, and mode 2 is the leap. Touching the player above the start height costs a life. A fire,
 * fireball or ball hit drops it back to the start height with a 2.5 s pause.
 */
using UnityEngine;

[System.Serializable]
public class ePiranha : MonoBehaviour {

	//PUBLIC

	public PackedSprite sprite;
	public int dist = 18;
	public float nexttime = 1f;
	public float rad = 50;
	
	//PRIVATE
	
	private RaycastHit hit;
	private GameControl gc;
	
	private int starty;
	private float g;
	private int mode;
	private float timer;
	private float rotz;
	private int water = 1;
	private int revert;
	private int alive = 1;
	private int flip = 1;
	private float bspeed;
	
	private SoundControl sc;
		
	public virtual void Start () {
		GameControl.sn[4]=1;
		GameControl.sn[24]=1;
		GameControl.sn[25]=1;
		GameControl.sn[74]=1;
		sc = (SoundControl) GameObject.Find("SoundC").GetComponent(typeof(SoundControl));
		// The start height is truncated to an int, so the landing test compares against a whole
		// number; for example, a start of 3.7 lands below 3.
		starty = (int) transform.position.y;
		sprite.SetColor(GameControl.levelcol);
		enabled = false;
	}
	
	public virtual void Update () {
		if(GameControl.freeze == 0) {
			// flip alternates between 1 and -1 on each unfrozen frame, so the launch check and the
			// water raycast run only on every other frame.
			flip=flip*-1;
			//Waiting for the player to approach.
			if(mode == 0) {
				if(Vector3.Distance(transform.position , new Vector3(GameControl.px , GameControl.py , 0)) < rad) {
					mode = 1;
					sprite.PlayAnim(0);
				}
			}
			
			//Player has approached.
			else {

				//Moving up and down.
				if(flip==1) {
					if(!sprite.IsAnimating()) {
						sprite.PlayAnim(0);
					}
					if(mode == 1 && Time.realtimeSinceStartup > timer) {
						rotz = 0;
						g=dist;
						alive=1;
						water=1;
						mode = 2;
					}
				}
				if( mode == 2) {
					// g starts at dist and loses 15 per second, so with the default dist of 18 it
					// rises for about 1.2 s before g turns negative and it falls.
					g-=15*Time.deltaTime;
					Vector3 pos = transform.position;
					pos.y += g*Time.deltaTime;
					transform.position = pos;
					// Once g is below 2, near and past the peak, the sprite spins one degree per
					// frame. While rising, it eases toward 180 by a tenth of the gap each frame.
					if(g < 2) {
						rotz += 1;
					}
					else {							
						rotz -= (rotz-180)/10;
					}
					if(transform.position.y < starty) {
						timer = Time.realtimeSinceStartup + nexttime;
						water = 1;
						mode = 1;
					}
					sprite.transform.rotation = Quaternion.Euler(0 , 0 , rotz);
				}
				
				if(flip==1) {
					//Makes the sounds for splash. Green flame sound.
					bool hitUp = Physics.Raycast(new Vector3(transform.position.x , transform.position.y , 0) , Vector3.up, out hit);
					if(hitUp && hit.distance < 2) {
						if(hit.collider.gameObject.tag == "water") { 
							// water is cleared after one splash and reset to 1 at launch and
							// landing, so each crossing of a water surface less than 2 units above
							// gives a single splash.
							if(mode==2 && water==1) {
								sc.splash(transform.position.x , hit.point.y);
								sc.sfx(24 , transform.position.x , transform.position.y);
							water=0;
							}
							if(mode==1 && water==1) {
								sc.splash(transform.position.x , hit.point.y);
								sc.sfx(25 , transform.position.x , transform.position.y);
							water=0;							
							}
						}
					}	
				}			
			}
		}
	}
	
	public virtual void OnTriggerEnter (Collider other) {
		//Make the sprite visible.
		if(other.gameObject.tag == "near") {
			enabled = true;
		}
		
		if(GameControl.freeze == 0) {
			//Detects a collision with the player.
			if(transform.position.y > starty && other.gameObject.tag == "Player") {
				bspeed = 0;
				GameControl.lifes--;
				sc.sfx(74 , GameControl.px+20 , GameControl.py);
				if(GameControl.px < transform.position.x) {
					GameControl.cdir = -2;
				}
				else {
					GameControl.cdir = 2;
				}
				GameControl.contact = 1;
			}	
					
			//Hit by fire/fireball/ball
			if(other.gameObject.tag == "fire" || other.gameObject.tag == "fireball" || other.gameObject.tag == "ball") {
				if(alive == 1) {
					alive=0;
					//Polar POV for fire
					if(other.gameObject.tag == "fire") {
						if(GameControl.px < transform.position.x) {
							sc.polar(transform.position.x + 1 , transform.position.y);
						}
						else {
							sc.polar(transform.position.x - 1 , transform.position.y);
						}						
					}
					sc.sfx(4 , transform.position.x,transform.position.y);
					sc.flame(transform.position.x , transform.position.y);
					timer = Time.realtimeSinceStartup + 2.5f;
					mode = 1;
					Vector3 pos = transform.position;
					pos.y = starty;
					transform.position = pos;
				}
			}		
		}
	}
	
	public virtual void OnTriggerExit (Collider other) {	
		//Make the sprite invisible.
		if(other.gameObject.tag == "near") {
			sprite.StopAnim();
			Vector3 pos = transform.position;
			pos.y = starty;
			transform.position = pos;
			mode = 0;
			enabled = false;
		}
	}
}
