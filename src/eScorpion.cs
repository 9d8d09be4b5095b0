/*
 * Drives a scorpion that, once px/py are within rad, paces back and forth within dist of its start
 * x, falls under gravity and drifts with pushx knockback. A "near" trigger enables Update, and
 * leaving it resets mode and disables it. A player touch from above with rv under 0.5 deactivates
 * it. Any other touch costs a life and pushes the scorpion away. Fire, fireball and ball hits
 * drain power, and at 0 or less it is deactivated.
 */
using UnityEngine;

[System.Serializable]
public class eScorpion : MonoBehaviour {
	
	//PUBLIC

	public float rad = 50;
	public PackedSprite sprite;
	public int dist;
	public int power=3;
	
	//PRIVATE

	private RaycastHit hit;
	private GameControl gc;
	private int mode;
	private float bspeed;
	private float dis = 20;
	private int dir = -1;
	private float g;
	private float zrot;

	private float pushx;
	private float lastcoly;
	private int kill;
	private int isground;

	private float startx;
	private float speedvari;
	private int revert;

	private int flip=1;
	
	private int shot;
	
	private SoundControl sc;	
		
	public virtual void Start () {
		GameControl.sn[86]=1;
		GameControl.sn[4]=1;
		GameControl.sn[34]=1;
		sc = (SoundControl) GameObject.Find("SoundC").GetComponent(typeof(SoundControl));
		startx = transform.position.x;
		sprite.SetColor(GameControl.levelcol);
		// Integer Random.Range excludes 10, so speedvari is 0 to 0.9 in steps of 0.1, and each
		// scorpion accelerates at its own rate.
		speedvari = Random.Range(0 , 10)*0.1f;
		Vector3 pos = transform.position;
		pos.z = 0;
		transform.position = pos;
		enabled = false;
	}
	
	public virtual void Update () {
		if(GameControl.freeze == 0) {
			flip=flip*-1;
			//If in sight run around.
			if(mode == 0) {
				if(flip==1) {
					if(Vector3.Distance(transform.position , new Vector3(GameControl.px , GameControl.py , 0)) < rad) {
						mode = 1;
						sprite.PlayAnim(0);
					}
				}
			}
			//Moving
			else {
				//It's speed increase
				if(bspeed < 7.5f) {
					// Speed grows by 0.2 to 1.1 per frame until it reaches 7.5 or more, and it is
					// reset to 0 at every turn and every hit.
					bspeed += 0.2f + speedvari;
				}
	
				//Animate check
				if(flip==1) {
					if(!sprite.IsAnimating()) {
						sprite.PlayAnim(0);
					}
				}
				//Wall collision
				if(dir == -1) {
					bool hitLeft = Physics.Raycast(transform.position+new Vector3(0 , 2.5f , 0) , -Vector3.right , out hit);
					// It turns at a wall less than 2.5 units ahead or past the left bound, which
					// shifts with pushx; for example, startx 40, dist 10 and pushx 0 turn it below
					// x 30.
					if(hitLeft && hit.distance < 2.5f || transform.position.x < startx - dist + pushx) {
						Vector3 scale = sprite.transform.localScale;
						scale.x = -1;
						sprite.transform.localScale = scale;
						sprite.PlayAnim(0);
						bspeed=0;
						dir=1;
						if(pushx < -0.1f) {
							pushx*=-0.5f;
						}
					}	
					else {
						//If on the ground.
						if(isground == 1) {
							transform.position += new Vector3(-bspeed*Time.deltaTime , 0 , 0);
							transform.position += new Vector3(pushx*Time.deltaTime , 0 , 0);
						}
						else if(dir==1) {
							transform.position += new Vector3(pushx*Time.deltaTime , 0 , 0);
						}
					}
				}
				if(dir == 1) {
					bool hitRight = Physics.Raycast(transform.position+new Vector3(0 , 2.5f , 0) , Vector3.right , out hit);
					if(hitRight && hit.distance < 2.5f || transform.position.x > startx + dist + pushx) {
						shot=-1;
						Vector3 scale = sprite.transform.localScale;
						scale.x = 1;
						sprite.transform.localScale = scale;
						sprite.PlayAnim(0);
						dir=-1;
						bspeed=0;
						if(pushx > 0.1f) {
							pushx*=-0.5f;
						}
					}
					else {
						//If on the ground.
						if(isground == 1) {
							// Walking speed and pushx drift are applied only while isground is 1.
							// When it is airborne and moving right, only pushx moves it.
							transform.position += new Vector3(bspeed*Time.deltaTime , 0 , 0);
							transform.position += new Vector3(pushx*Time.deltaTime , 0 , 0);
						}
						else if(dir==1 && isground!=1) {
							transform.position += new Vector3(pushx*Time.deltaTime , 0 , 0);
						}
					}	
				}
				//Falling
				bool hitGround = Physics.Raycast(transform.position+new Vector3(0 , 2 , 0) , Vector3.down , out hit);
				if(hitGround && hit.distance < 2.75f) {
					//Thud sound when landing.
					if(g > 2) {
						sc.sfx(86 , transform.position.x,transform.position.y);
					}
					isground=1;
					zrot -= (zrot+Quaternion.FromToRotation(Vector3.down , hit.normal).w)/10;
					g = 0;
					Vector3 pos = transform.position;
					// y eases a fifth of the way toward 0.25 below the ground hit each frame, so
					// the scorpion settles onto slopes instead of snapping.
					pos.y = transform.position.y - (transform.position.y-(hit.point.y-0.25f))/5;
					transform.position = pos;
					Quaternion rot = sprite.transform.rotation;
					rot.z = zrot;
					sprite.transform.rotation = rot;
				}
				else {
					isground=0;
					g+=GameControl.grav*Time.deltaTime;
						// Once g exceeds 10, the body is tilted by its speed and drift.
						if(g > 10)
							transform.eulerAngles = new Vector3(0,0,bspeed*2-pushx*2);
				}
				//To destroy the scorpion after a while
				if(flip==1) {
					if(kill==0) {
						kill=sc.into(transform.position.x,transform.position.y);
					}
					else {
						kill++;
						if(kill >= 20) {
							gameObject.active = false;				
						}
					}
				}
				// pushx decays by 10% each frame, so a knockback of 15 is about 5.2 after ten
				// frames.
				pushx*=0.9f;
				transform.position -= new Vector3(0 , g*Time.deltaTime , 0);
			}
		}
	}
	
	public virtual void OnTriggerEnter (Collider other) {
		//Make the sprite visible.
		if(other.gameObject.tag == "near") {
			enabled = true;
			sprite.PlayAnim(0);
		}
		if(GameControl.freeze == 0) {
			//Detects a collision with the player.
			if(other.gameObject.tag == "Player") {
				//Hitting it
				if(GameControl.py > transform.position.y+2.2f && GameControl.rv < 0.5f) {
					sc.flame(transform.position.x , transform.position.y);
					sc.sfx(4 , transform.position.x,transform.position.y-1);
					GameControl.onenem=1;
					gameObject.active = false;
				}
				else {
					bspeed = 0;
					sprite.PlayAnim(1);
					sc.sfx(34 , transform.position.x , transform.position.y);
					GameControl.lifes--;
					if(GameControl.px < transform.position.x) {
						GameControl.cdir = -1;
						pushx = 15;
					}
					else {
						GameControl.cdir = 1;
						pushx = -15;
					}
					GameControl.contact = 1;
				}
			}
						
			//Hit by fire/fireball/ball
			if(other.gameObject.tag == "fire" || other.gameObject.tag == "fireball" || other.gameObject.tag == "ball") {
				// A fireball costs 2 power and is moved out to GameControl.off. Fire or ball costs
				// 1 in the else branch, and a ball then loses 4 more. With the default power of 3,
				// one ball, two fireballs or three fire hits remove it.
				if(other.gameObject.tag == "fireball") {
						if(GameControl.px < transform.position.x) {
							sc.polar(transform.position.x + 1 , transform.position.y);
						}
						else {
							sc.polar(transform.position.x - 1 , transform.position.y);
						}					
					
						Vector3 ballpos = other.gameObject.transform.position;
						ballpos.x = GameControl.off;
						other.gameObject.transform.position = ballpos;
					sprite.PlayAnim(1);
					power-=2;
					bspeed=0;
					g+=-5;
					transform.position += new Vector3(0 , 1 , 0);
					if(GameControl.px < transform.position.x) {
						pushx = 10;
					}
					else {
						pushx = -10;
					}
				}
				else {
					sprite.PlayAnim(1);
					power--;
					bspeed=0;
					g+=-5;
					transform.position += new Vector3(0 , 1 , 0);
					if(GameControl.px < transform.position.x) {
						pushx = 7;
					}
					else {
						pushx = -7;
					}
				}
				if(other.gameObject.tag == "ball") {
					sprite.PlayAnim(1);
					power-=4;
					bspeed=0;
					g+=-8;
					transform.position += new Vector3(0 , 1 , 0);
					if(GameControl.px < transform.position.x) {
						pushx = 15;
					}
					else {
						pushx = -15;
					}
				}
				if(power <= 0) {
					sc.flame(transform.position.x , transform.position.y);
					sc.sfx(4 , transform.position.x,transform.position.y);
					sc.goldrain(3 , transform.position.x , transform.position.y);
					gameObject.active = false;
				}
				else {
					sc.sfx(34 , transform.position.x , transform.position.y);
				}
				// goldrain(1) is called on every fire, fireball or ball hit, including the last
				// one, which also calls goldrain(3).
				sc.goldrain(1 , transform.position.x , transform.position.y);
			}		
		}
	}
	
	public virtual void OnTriggerExit (Collider other) {
		//Make the sprite invisible.
		if(other.gameObject.tag == "near") {
			// Resetting mode to 0 means it must find px/py within rad again before it moves.
			sprite.StopAnim();
			mode=0;
			enabled = false;
		}
	}
}
