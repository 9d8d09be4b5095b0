/*
 * Drives a boulder that starts rolling once it is within rad of px/py and py is below its y plus
 * 8. It then bounces off walls, speeds up downhill and eventually stops or is deactivated. Start
 * hides it and disables the component. A "near" trigger shows it and enables Update, and Update
 * disables itself, resetting mode to 0, when it is more than 50 units from px/py. A fast contact
 * with a "trigger"-tagged collider either hits the player or nudges the boulder, and a fireball is
 * moved out to GameControl.off.
 */
using UnityEngine;

[System.Serializable]
public class eRollingStone : MonoBehaviour {
	
	//PUBLIC

	public PackedSprite sprite;
	public float rad = 50;

	//PRIVATE

	private RaycastHit hit;
	private GameControl gc;
	private int mode;
	private float bspeed;
	private int dir=-1;
	private float g;
	private float zrot;

	private float pushx;
	private float lastcoly;
	private int kill;
	private int stopslow;
	private int rollsound=1;

	private int flip=1;
	private int gwait;
	
	private SoundControl sc;	
		
	public virtual void Start () {
		GameControl.sn[72]=1;
		GameControl.sn[46]=1;
		GameControl.sn[84]=1;
		sc = (SoundControl) GameObject.Find("SoundC").GetComponent(typeof(SoundControl));
		sprite.SetColor(GameControl.levelcol);
		// The starting speed is dir, so with dir at -1 the boulder first moves left.
		bspeed = dir;
		sprite.Hide(true);	
		enabled = false;
	}
	
	public virtual void Update () {
		//Far from player so disabled.
		if(Vector3.Distance(transform.position , new Vector3(GameControl.px , GameControl.py , 0)) > 50) {
			enabled = false;
			mode=0;
		}
		
		if(GameControl.freeze == 0) {
			gwait-=1;
			flip=flip*-1;
			//If in sight fall down an move.
			if(mode == 0) {
				if(Vector3.Distance(transform.position , new Vector3(GameControl.px , GameControl.py , 0)) < rad) {
					if(GameControl.py < transform.position.y+8) {
						// rollsound is never set back to 1 in this class, so sfx 72 is called only
						// the first time the boulder starts moving.
						if(rollsound==1) {
							rollsound=0;
							if(transform.position.x <= GameControl.px) {
								sc.sfx(72 , GameControl.px+28 , GameControl.py);
							}
							else {
								sc.sfx(72 , GameControl.px-28 , GameControl.py);
							}
						}
						mode = 1;
					}
				}
			}
			//Moving
			else {
				//Wall collision
				if(bspeed < 0 && flip==1) {
					bool hitLeft = Physics.Raycast(transform.position+new Vector3(0 , 1 , 0) , -Vector3.right , out hit);
					if(hitLeft && hit.distance < 2.5f) {
						g = -4;
						bspeed *= -1;
						sc.sfx(46 , transform.position.x , transform.position.y);
					}
				}
				if(bspeed > 0 && flip==1) { 
					bool hitRight = Physics.Raycast(transform.position+new Vector3(0 , 1 , 0) , Vector3.right , out hit);
					if(hitRight && hit.distance < 2.5f) {
						g = -4;
						bspeed *= -1;
						sc.sfx(46 , transform.position.x , transform.position.y);
					}
				}
				
				//Make it roll on the angle on the ground. And fall.
				bool hitDown = Physics.Raycast(transform.position+new Vector3(0 , 1 , 0) , -Vector3.up , out hit);
				if(hitDown && hit.distance < 3) {
					//Thud sound when landing.
					if(g > 5) {
						sc.sfx(46 , transform.position.x,transform.position.y);
					}
					g = 0;
					//To stop it sliding into the rock.
					gwait = 3;
					Vector3 pos = transform.position;
					// The centre eases a fifth of the way toward 1.5 above the hit point each
					// frame; for example, y 10 over ground at 7 moves to 9.7.
					pos.y = transform.position.y - (transform.position.y-(hit.point.y+1.5f))/5;
					transform.position = pos;
				}
				if(gwait < 0) {
					g+=GameControl.grav*1.5f*Time.deltaTime;
				}
				zrot -= bspeed*30*Time.deltaTime;
				// The slope of the last ground hit nudges speed downhill, and a 1% drag per frame
				// slows the boulder down.
				bspeed += Quaternion.FromToRotation(Vector3.down , hit.normal).w*Mathf.Sign(hit.normal.x)*1.25f;
				bspeed*=0.99f;
				if(flip==-1) {
					// This check runs on alternate frames. After 15 slow checks in a row the
					// boulder stops, after 25 the component disables itself, and any faster check
					// resets the count.
					if(Mathf.Abs(bspeed) < 0.3f) {
							stopslow+=1;
							if(stopslow >= 15) {
								bspeed=0;
							}
							if(stopslow >= 25) {
								enabled = false;
							}
					}
					else {
						stopslow = 0;
					}
				}
				sprite.transform.rotation = Quaternion.Euler(0 , 0 , zrot);
				pushx*=0.9f;
				transform.position = transform.position + new Vector3(bspeed*Time.deltaTime + pushx*Time.deltaTime , -g*Time.deltaTime , 0);
				if(flip==-1) {
					if(kill==0) {
						// kill stays 0 until sc.into returns nonzero. From then on it counts up
						// from that value on alternate frames, and the object is deactivated at
						// 20.
						kill=sc.into(transform.position.x,transform.position.y);
					}
					else {
						kill++;
						if(kill >= 20) {
							gameObject.active = false;				
						}
					}
				}
			}
			
		}
	}
	
	public virtual void OnTriggerEnter (Collider other) {
		//Make the sprite visible.
		if(other.gameObject.tag == "near") {
			sprite.Hide(false);
			enabled = true;
			return;
		}
		if(GameControl.freeze == 0) {
		//Detects a collision with the player.
			if(other.gameObject.tag == "trigger") {
				enabled = true;
				stopslow=0;
				if(Mathf.Abs(bspeed) > 2) {
					if(GameControl.py < transform.position.y+4.5f) {
						// The player is hit only when on the side the boulder is moving toward.
						// The boulder then rebounds at half speed and is thrown up with g at -5.
						if(GameControl.px < transform.position.x && bspeed<0 || GameControl.px > transform.position.x && bspeed>0) {
							sc.sfx(84 , transform.position.x , transform.position.y);
							bspeed *= -0.5f;
							GameControl.lifes--;
							g=-5;
							if(GameControl.px < transform.position.x) {
								GameControl.cdir = -1;
							}
							else {
								GameControl.cdir = 1;
							}
							GameControl.contact = 1;
						}
					}
					else {
						// When py is 4.5 or more above the boulder, there is no hit; speed instead
						// shifts by 0.5 away from px.
						if(GameControl.px < transform.position.x) {
							bspeed += 0.5f;
						}
						else {
							bspeed -= 0.5f;
						}
					}
				}
			}	
					
			//Hit by fire/fireball			
			if(other.gameObject.tag == "fire" || other.gameObject.tag == "fireball") {
				if(other.gameObject.tag == "fireball") {
						if(GameControl.px < transform.position.x) {
							sc.polar(other.transform.position.x + 1 , other.transform.position.y);
						}
						else {
							sc.polar(other.transform.position.x - 1 , other.transform.position.y);
						}					
					
						Vector3 ballpos = other.gameObject.transform.position;
						ballpos.x = GameControl.off;
						other.gameObject.transform.position = ballpos;
				}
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
