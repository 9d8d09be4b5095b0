/*
 * Drives a flying enemy that fades in once the player comes within rad, which then widens to 40,
 * and picks between three behaviours. Mode 1 chases the player, mode 2 flies above a grounded
 * player and drops one of five pooled bombs, and mode 3 drifts faded to a random nearby point. A
 * "trigger" collider starts a slap that costs the player a life 0.3 s later if they are still
 * within 3 units. Fire, fireball and ball hits count only while alpha is above 0.4. At zero power
 * it moves pholonend to itself, lowers josygitter, sets GameControl.pholonisdead and
 * saveachievement, and deactivates.
 */
using UnityEngine;

[System.Serializable]
public class ePholon : MonoBehaviour
{
	GameControl gc;
	float sinus;
	int mode = 0;
	public int power = 3;
	int wait = 0;
	float down = 0;
	int dir = 1;
	float pushx;
	float bspeed = 0;
	int revert = 0;
	public float rad = 30;
	public PackedSprite sprite;
	float box;
	int slap;
	float aitime;
	RaycastHit  hit;
	float alpha=0;
	int i;
	public PackedSprite pbombsource;
	public PackedSprite[] pholonbomb;
	public PackedSprite josygitter;
	public GameObject pholonend;
	float tx, ty;
	int submode;
	float waitsome;
	int goaway = 0;
	
	public AudioClip[] audios;
	SoundControl sc;
	
	public void Start()
	{
		GameControl.sn[90] = 1;	//sfx
		GameControl.sn[45] = 1;	//sfx
		sc = (SoundControl)GameObject.Find("SoundC").GetComponent(typeof(SoundControl));
		
		sprite.SetColor(GameControl.levelcol);
		i = 0;
		// Pre-creates five bombs parked at x off-5; a bomb counts as free while its x is at or
		// below GameControl.off. The inspector array must already hold at least five slots, or
		// indexing throws.
		for (; i < 5; i++) {
			pholonbomb[i] = (PackedSprite)Instantiate(pbombsource, new Vector3(GameControl.off-5, 9, 0), Quaternion.Euler(0,0,0));
		}
		this.enabled = false;
	}
	
	public void Update()
	{
		if(GameControl.freeze == 0) {
			// Resets the colour to white with the current alpha each frame, replacing the level
			// colour set in Start.
			sprite.SetColor(new Color(1f, 1f, 1f, alpha));
			if(mode == 0) {
				if(Vector3.Distance(transform.position, new Vector3(GameControl.px, GameControl.py, 0)) < rad) {
					mode = 1;
					audio.PlayOneShot(audios[4]);
					sprite.PlayAnim(0);
					rad = 40;
				}
			} else if(mode == 1) {
				// Fades in by 0.1 per frame, reaching full opacity after about ten frames.
				if(alpha < 1) alpha += 0.1f;
				if(!sprite.IsAnimating()) sprite.PlayAnim(0);  
				// The 0.2 dead zone stops the sprite from flipping every frame while it hovers
				// over the player.
				if(GameControl.px > transform.position.x+0.2f) {
					if(dir == -1) {
						sprite.transform.localScale = new Vector3(1, sprite.transform.localScale.y, sprite.transform.localScale.z);
						dir = 1;
					}
				} else if(GameControl.px < transform.position.x-0.2f) {
					if(dir == 1) {
						sprite.transform.localScale = new Vector3(-1, sprite.transform.localScale.y, sprite.transform.localScale.z);
						dir = -1;
					}
				}
				if(bspeed < 5) bspeed += 2 * Time.deltaTime;
				// Within 0.2 of the player both moves apply and cancel out. Vertically it keeps to
				// a band 0.25 to 0.75 above py at half speed.
				if(transform.position.x > GameControl.px-0.2f) {
					transform.position = new Vector3(transform.position.x + -bspeed * Time.deltaTime, transform.position.y, transform.position.z);
				}
				if(transform.position.x < GameControl.px+0.2f) {
					transform.position = new Vector3(transform.position.x + bspeed * Time.deltaTime, transform.position.y, transform.position.z);
				}
				if(transform.position.y > GameControl.py+0.75f) transform.position = new Vector3(transform.position.x, transform.position.y - bspeed * 0.5f * Time.deltaTime, transform.position.z);
				if(transform.position.y < GameControl.py+0.25f) transform.position = new Vector3(transform.position.x, transform.position.y + bspeed * 0.5f * Time.deltaTime, transform.position.z);
				transform.position = new Vector3(transform.position.x + pushx * Time.deltaTime, transform.position.y, transform.position.z);
				
				// Pins z to 0 so the 3D distance checks measure only the x-y plane.
				transform.position = new Vector3(transform.position.x, transform.position.y, 0);
				pushx *= 0.95f;
				
				// After a hit sets goaway, it waits for the push to fall below 0.5 and then
				// retreats. Integer Random.Range(1,30) gives 1..29, so the offset on each axis is
				// -14..14.
				if(Mathf.Abs(pushx) < 0.5f && goaway == 1) {
					goaway = 0;
					tx = transform.position.x + Random.Range(1,30)-15;
					ty = transform.position.y + Random.Range(1,30)-15;
					audio.PlayOneShot(audios[3]);
					mode = 3;
				}
				
				// Resolves a slap started in OnTriggerStay; it lands only if the player is still
				// within 3 units when the 0.3 s window ends.
				if(Time.realtimeSinceStartup > box && slap == 1) {
					slap = 0;
					if(Vector3.Distance(transform.position, new Vector3(GameControl.px, GameControl.py, 0)) < 3) {
						bspeed = 2;
						audio.PlayOneShot(audios[1]);
						GameControl.lifes -= 1;
					if(GameControl.px < transform.position.x) {
						GameControl.cdir = -4;
						pushx = 10;
					} else {
						GameControl.cdir = 4;
						pushx = -10;
					}
					GameControl.contact = 1;
					}
				}
				
				if(dir == -1) transform.eulerAngles = new Vector3(0, 0, bspeed*5 - pushx);
				else transform.eulerAngles = new Vector3(0, 0, -bspeed*5 - pushx);
				
				// Integer Random.Range(1,2) is always 1, so the next decision comes one second
				// later, and Random.Range(1,4) picks mode 1, 2 or 3. Mode 2 aims 10 units above
				// the player and falls back to 1 when the player is airborne.
				if(Time.realtimeSinceStartup > aitime) {
					aitime = Time.realtimeSinceStartup + Random.Range(1, 2);
					mode = Random.Range(1,4);
					if(mode == 2) {
						if(GameControl.isground != 0) {
							tx = GameControl.px;
							ty = GameControl.py + 10; 
							submode = 0;
						} else mode = 1;
					}
					if(mode == 3) {
						audio.PlayOneShot(audios[3]);
						tx = transform.position.x + Random.Range(1,30)-15;
						ty = transform.position.y + Random.Range(1,30)-15;
					}
				}
			}
			// Mode 2 and 3 blocks follow the mode 1 block, so a mode picked above starts acting in
			// the same frame.
			if(mode == 2) {
				if(alpha < 1) alpha += 0.1f;
				if(submode == 0) {
					pushx *= 0.9f;
					bspeed *= 0.95f;
					// Closes a tenth of the remaining distance per frame; within 1 unit it plays
					// animation 3 and waits 0.5 s before dropping.
					transform.position = new Vector3(transform.position.x - (transform.position.x - tx) / 10, transform.position.y, transform.position.z);
					transform.position = new Vector3(transform.position.x, transform.position.y - (transform.position.y - ty) / 10, transform.position.z);
					transform.eulerAngles = new Vector3(0, 0, -bspeed*5 - pushx);
					if(Vector3.Distance(transform.position, new Vector3(tx, ty, 0)) < 1) {
						submode = 1;
						audio.PlayOneShot(audios[2]);
						waitsome = Time.realtimeSinceStartup + 0.5f;
						sprite.PlayAnim(3);
					}
				}
				if(submode == 1 && Time.realtimeSinceStartup > waitsome) {
					// Uses the first free bomb only; if none is free, none is dropped. Ground
					// within 20 below puts the bomb 1 under the hit point. Otherwise it goes to
					// ty-11, which is 1 below py when ty was py+10. Afterwards it returns to mode
					// 1 with 2 s before the next decision.
					for (i = 0; i < 5; i++) {
						if(pholonbomb[i].transform.position.x <= GameControl.off) {
							var hitGround = Physics.Raycast(transform.position, Vector3.down, out hit);
							Vector3 bombpos = pholonbomb[i].transform.position;
							if( (hitGround && hit.distance < 20)) {
								ty = hit.point.y;
								pholonbomb[i].transform.position = new Vector3(bombpos.x, ty-1, bombpos.z);
							} else {
								pholonbomb[i].transform.position = new Vector3(bombpos.x, ty-11, bombpos.z);
							}
							pholonbomb[i].transform.position = new Vector3(tx, pholonbomb[i].transform.position.y, pholonbomb[i].transform.position.z);
							break;
						}
					}
					submode = 2;
					mode = 1;
					aitime = Time.realtimeSinceStartup + 2;
				}
			}
			if(mode == 3) {
				// Fades down toward 0.25, below the 0.4 needed to take damage, and closes a
				// fifteenth of the distance per frame.
				if(alpha > 0.25f) alpha -= 0.05f;
				transform.position = new Vector3(transform.position.x - (transform.position.x - tx) / 15, transform.position.y, transform.position.z);
				transform.position = new Vector3(transform.position.x, transform.position.y - (transform.position.y - ty) / 15, transform.position.z);
				transform.eulerAngles = new Vector3(0, 0, -bspeed*5 - pushx);
				if(GameControl.px > transform.position.x+0.2f) {
					if(dir == -1) {
						sprite.transform.localScale = new Vector3(1, sprite.transform.localScale.y, sprite.transform.localScale.z);
						dir = 1;
					}
				} else if(GameControl.px < transform.position.x-0.2f) {
					if(dir == 1) {
						sprite.transform.localScale = new Vector3(-1, sprite.transform.localScale.y, sprite.transform.localScale.z);
						dir = -1;
					}
				}
				if(Vector3.Distance(transform.position, new Vector3(tx, ty, 0)) < 1) {
					mode = 1;
				}
			}
		}
	}
	
	
	
	
	public void OnTriggerStay(Collider other)
	{
		if(other.gameObject.tag == "trigger") {
			// A new slap starts only after the previous 0.3 s window has passed and none is
			// pending.
			if(Time.realtimeSinceStartup > box && slap != 1) {
				slap = 1;
				sprite.PlayAnim(1);
				box = Time.realtimeSinceStartup+0.3f;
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
			// Integer truncation makes the fire hit cost 1: (int)(3 - 0.5f) is 2. A ball runs that
			// branch and then its own block, losing 3 in total and killing a default power of 3 in
			// one hit, with a push of 35.
			if(alpha > 0.4f) {
				if(other.gameObject.tag == "fire" || other.gameObject.tag == "fireball" || other.gameObject.tag == "ball") {
					if(other.gameObject.tag == "fireball") {
						if(GameControl.px < transform.position.x) sc.polar(transform.position.x+1, transform.position.y);
						else sc.polar(transform.position.x-1, transform.position.y);
						if(GameControl.px > transform.position.x) sc.polar(transform.position.x+1, transform.position.y);
						else sc.polar(transform.position.x-1, transform.position.y);
						other.gameObject.transform.position = new Vector3(GameControl.off, other.gameObject.transform.position.y, other.gameObject.transform.position.z);
						sprite.PlayAnim(2);
						power -= 2;
						bspeed = 0;
						if(GameControl.px >= transform.position.x) pushx = 20;
						else pushx = -20;
						goaway = 1;
					} else {
						sprite.PlayAnim(2);
						power = (int)(power - 0.5f);
						bspeed = 0;
						if(GameControl.px >= transform.position.x) pushx = 20;
						else pushx = -20;
						goaway = 1;
						audio.PlayOneShot(audios[0]);
					}
					if(other.gameObject.tag == "ball") {
						sprite.PlayAnim(1);
						power -= 2;
						bspeed = 0;
						transform.position = new Vector3(transform.position.x, transform.position.y + 1, transform.position.z);
						if(GameControl.px >= transform.position.x) pushx = 35;
						else pushx = -35;
						goaway = 1;
				audio.PlayOneShot(audios[0]);
					}
					if(power <= 0) {
						// Moves pholonend to its x and y, keeping pholonend's own z.
						pholonend.transform.position = new Vector3(transform.position.x, pholonend.transform.position.y, pholonend.transform.position.z);
						pholonend.transform.position = new Vector3(pholonend.transform.position.x, transform.position.y, pholonend.transform.position.z);
						sc.flame(transform.position.x, transform.position.y);
						sc.sfx(90, transform.position.x+3, transform.position.y-1);
						sc.sfx(90, transform.position.x-5, transform.position.y+1);
						sc.goldrain(14, transform.position.x, transform.position.y);
						josygitter.transform.position = new Vector3(josygitter.transform.position.x, -12, josygitter.transform.position.z);
						GameControl.pholonisdead = 1;
						gameObject.active = false;
						GameControl.saveachievement = 9;
					} else sc.sfx(45, transform.position.x, transform.position.y);
					// A single coin burst follows every hit, the killing one included after the
					// burst of 14.
					sc.goldrain(1, transform.position.x, transform.position.y);
				}
			}
		}
	}
	
}
