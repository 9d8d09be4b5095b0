/*
 * Drives a walking enemy that stays disabled until a "near" collider enables it, then wakes once
 * the player is within rad and patrols left and right around its spawn x. Each frame it snaps
 * toward ground found by a downward raycast, or falls with growing speed g when none is close.
 * Touching the player either destroys it, when the player is well above it, or schedules a delayed
 * hit that costs a life and pushes both apart. Fire, fireball and ball triggers cut power, knock
 * it back and spawn effects through the SoundControl found in Start, and the object deactivates at
 * zero power.
 */
using UnityEngine;

[System.Serializable]
public class eMummy : MonoBehaviour
{
	RaycastHit hit;
	GameControl gc;
	int mode = 0;
	float bspeed = 0;
	public PackedSprite sprite;
	public int dist;
	public float pushx;
	public int power = 3;
	int dir = -1;
	public float rad = 50;
	float startx;
	float g = 0;
	int isground = 0;
	float zrot = 0;
	int revert = 0;
	float lastcoly = 0;
	float boxen = 0;
	int kill = 0;
	int flip = 1;
	int shot = 0;
	SoundControl sc;

	public void Start()
	{
		// Flags entries 4, 86 and 31 of GameControl.sn, the same numbers this class later passes
		// to sc.sfx.
		GameControl.sn[4] = 1;	//sfx
		GameControl.sn[86] = 1;	//sfx
		GameControl.sn[31] = 1;	//sfx
		sc = (SoundControl)GameObject.Find("SoundC").GetComponent(typeof(SoundControl));
		
		startx = transform.position.x;
		sprite.SetColor(GameControl.levelcol);
		transform.position = new Vector3(transform.position.x, transform.position.y, 0);
		// Update stays idle until OnTriggerEnter meets a "near" collider and turns the component
		// back on.
		this.enabled = false;
	}
	
	public void Update()
	{
		if(GameControl.freeze == 0) {
			// flip alternates between -1 and 1, so walking and the sc.into check run only on every
			// other frame; the first frame gets -1.
			flip *= -1;
			if(mode == 0) {
				if(Vector3.Distance(transform.position, new Vector3(GameControl.px, GameControl.py, 0)) < rad) { mode = 1; }
			} else {
				
				// Speed ramps by 0.2 per frame up to 5 and drops to 0 whenever it turns or is hit.
				if(bspeed < 5) bspeed += 0.2f;
				
				if(flip == 1) {
					if(!sprite.IsAnimating()) sprite.PlayAnim(0);
					if(dir == -1) {
						var hitLeft = Physics.Raycast(transform.position + new Vector3(0, 2.5f, 0), -Vector3.right, out hit);
						// Turns when a wall is within 2 units at 2.5 above its origin, or when it
						// walks past startx-dist (startx 100, dist 10 turns below x 90). Negating
						// localScale.x mirrors it, and a leftward push below -0.1 is reversed and
						// halved, so -4 becomes 2.
						if( (hitLeft && hit.distance < 2) || transform.position.x < startx-dist) {
							transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
							sprite.PlayAnim(0);
							bspeed = 0;
							dir = 1;
							if(pushx < -0.1f) pushx *= -0.5f;
						} else {
							transform.position = new Vector3(transform.position.x + -bspeed * Time.deltaTime, transform.position.y, transform.position.z);
							transform.position = new Vector3(transform.position.x + pushx * Time.deltaTime, transform.position.y, transform.position.z);
						}
					}
					if(dir == 1) {
						var hitRight = Physics.Raycast(transform.position+new Vector3(0, 2.5f, 0), Vector3.right, out hit);
						if( (hitRight && hit.distance < 2) || transform.position.x > startx+dist) {
							shot = -1;
							transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
							sprite.PlayAnim(0);
							dir = -1;
							bspeed = 0;
							if(pushx > 0.1f) pushx *= -0.5f;
						} else {
							if(dir == 1) {
								transform.position = new Vector3(transform.position.x + bspeed * Time.deltaTime, transform.position.y, transform.position.z);
								transform.position = new Vector3(transform.position.x + pushx * Time.deltaTime, transform.position.y, transform.position.z);
							}
						}
					}
				}
				// Casts from 3 units above the origin, so a hit under 3.5 means ground no more
				// than 0.5 below the origin.
				var hitGround = Physics.Raycast(transform.position + new Vector3(0, 3, 0), Vector3.down, out hit);
				if(hitGround && hit.distance < 3.5f) {
					// The landing sound plays only when the fall speed had passed 2.
					if(g > 2) sc.sfx(86, transform.position.x, transform.position.y);
					isground = 1;
					// Half of the smoothed zrot is written straight into the z component of the
					// sprite's rotation quaternion.
					zrot = (zrot -  Quaternion.FromToRotation(Vector3.down, hit.normal).w) / 10;
					g = 0;
					// Moves a tenth of the way toward 0.25 below the ground point; with y 5 and
					// ground at 4 the target is 3.75 and y becomes 4.875.
					transform.position = new Vector3(transform.position.x, transform.position.y - (transform.position.y - (hit.point.y-0.25f)) / 10, transform.position.z);
					Quaternion spriteRot = sprite.transform.rotation;
					spriteRot.z = zrot*0.5f;
					sprite.transform.rotation = spriteRot;
				} else {
					transform.eulerAngles = new Vector3(0, 0, -bspeed*2 - pushx);
					isground = 0;
					// g keeps growing while airborne and is applied as downward motion at the end
					// of Update; hits make it negative, lifting the body.
					g += GameControl.grav * Time.deltaTime;
				}
				if(flip == 1) {
					// While sc.into returns 0 kill stays 0; once nonzero it counts up on each
					// moving frame and the object deactivates at 20.
					if(kill == 0) kill = sc.into(transform.position.x, transform.position.y);
					else {
						kill ++;
						if(kill >= 20) gameObject.active = false;
					}
				}
				// boxen is a deadline set 0.1 s after touching the player; once passed, one life
				// is lost, cdir sends the player away and pushx sends this body the other way, and
				// zeroing boxen keeps it from firing twice.
				if(Time.realtimeSinceStartup > boxen && boxen != 0) {
					bspeed = 0;
					GameControl.lifes -= 1;
					sc.sfx(31, transform.position.x, transform.position.y);
					if(GameControl.px < transform.position.x) {
						GameControl.cdir = -1;
						pushx = 20;
					} else {
						GameControl.cdir = 1;
						pushx = -20;
					}
					boxen = 0;
					GameControl.contact = 1;
				}
				// Push decays by a tenth per frame, 20 becoming 18 and then 16.2.
				pushx *= 0.9f;
				
				transform.position = new Vector3(transform.position.x, transform.position.y - g * Time.deltaTime, transform.position.z);
			}
		}
	}
	
	
	
	public void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag == "near")
		{
			enabled = true;
		}
		
		if(GameControl.freeze == 0) {
			if(other.gameObject.tag == "Player") {
				// A player more than 3.5 units above it with GameControl.rv under 0.5 destroys it
				// at once.
				if(GameControl.py > transform.position.y + 3.5f && GameControl.rv < 0.5f) {
					sc.flame(transform.position.x, transform.position.y);
					sc.sfx(4, transform.position.x, transform.position.y-1);
					GameControl.onenem = 1;
					gameObject.active = false;
				} else {
					sprite.PlayAnim(1);
					boxen = Time.realtimeSinceStartup + 0.1f;
				}
			}
			// A ball is not a fireball, so it runs the plain branch first (power -1, g -3, up 1)
			// and then its own block (power -4, g -8, up 1). A ball costs 5 in total and kills a
			// default power of 3 outright, while a fireball costs 2 and leaves 1.
			if(other.gameObject.tag == "fire" || other.gameObject.tag == "fireball" || other.gameObject.tag == "ball") {
				if(other.gameObject.tag == "fireball") {
					if(GameControl.px < transform.position.x) sc.polar(transform.position.x+1, transform.position.y);
					else sc.polar(transform.position.x-1, transform.position.y);
					if(GameControl.px > transform.position.x) sc.polar(transform.position.x+1, transform.position.y);
					else sc.polar(transform.position.x-1, transform.position.y);
					// The fireball is moved to x GameControl.off.
					other.gameObject.transform.position = new Vector3(GameControl.off, other.gameObject.transform.position.y, other.gameObject.transform.position.z);
					sprite.PlayAnim(1);
					power -= 2;
					bspeed = 0;
					g += -4;
					if(isground == 1) transform.position = new Vector3(transform.position.x, transform.position.y + 1, transform.position.z);
					if(GameControl.px >= transform.position.x) pushx = 10;
					else pushx = -10;
				} else {
					sprite.PlayAnim(0);
					power -= 1;
					bspeed = 0;
					g += -3;
					transform.position = new Vector3(transform.position.x, transform.position.y + 1, transform.position.z);
					if(GameControl.px >= transform.position.x) pushx = 10;
					else pushx = -10;
				}
				if(other.gameObject.tag == "ball") {
					sprite.PlayAnim(1);
					power -= 4;
					bspeed = 0;
					g += -8;
					transform.position = new Vector3(transform.position.x, transform.position.y + 1, transform.position.z);
					if(GameControl.px >= transform.position.x) pushx = 15;
					else pushx = -15;
				}
				if(power <= 0) {
					sc.flame(transform.position.x, transform.position.y);
					sc.sfx(4, transform.position.x, transform.position.y);
					sc.goldrain(3, transform.position.x, transform.position.y);
					gameObject.active = false;
				} else sc.sfx(31, transform.position.x, transform.position.y);
				// One coin burst follows every hit, including the killing one after the burst of
				// 3.
				sc.goldrain(1, transform.position.x, transform.position.y);
			}
		}
	}
	
	public void OnTriggerExit(Collider other)
	{
		// Leaving the "near" area resets mode to 0, so the player must come within rad again
		// before it moves.
		if(other.gameObject.tag == "near")
		{
			sprite.StopAnim();
			mode = 0;
			enabled = false;
		}
	}
	
}
