/*
 * Drives a flying enemy that a near trigger enables. It wakes when the player is within 30 units,
 * then bobs on a sine around its spawn height and patrols between walls or startx±dist. While
 * directly above the player it drops shots. Beyond 50 units it disables itself. Any fire, fireball
 * or ball hit destroys it at once, and player contact costs a life. Position and freeze state come
 * from static GameControl fields.
 */
using UnityEngine;

[System.Serializable]
public class eBat : MonoBehaviour
{
	public RaycastHit hit;
	private GameControl gc;
	private int mode = 0;
	private float bspeed;
	private float dis;
	private int dir = -1;
	private float pushx;
	private float sinus;
	/// <summary>
	/// Shots left in the current patrol leg; each turn refills it to 3.
	/// </summary>
	private int shot = 3;
	
	public PackedSprite sprite;
	public int dist = 0;
	
	private float startx;
	private float starty;
	
	private float timer;
	
	private SoundControl sc;
	
	//----------------------------------------------------------------------------
	
	void  Start()
	{
		GameControl.sn[79] = 1;
		GameControl.sn[4] = 1;
		GameControl.sn[8] = 1;
		GameControl.sn[20] = 1;
		
		sc = (SoundControl)GameObject.Find("SoundC").GetComponent(typeof(SoundControl));
		sc.batfire(GameControl.off-5, transform.position.y+2);

		startx = transform.position.x;
		starty = transform.position.y;
		sprite.SetColor(GameControl.levelcol);
		enabled = false;
	}
	
	//----------------------------------------------------------------------------
	
	void  Update()
	{
		if(GameControl.freeze == 0)
		{
			if(mode==0)
			{
				if(Vector3.Distance(transform.position, new Vector3(GameControl.px,GameControl.py,0))<30)
				{
					// The alert sound plays 15 units from the player, on the bat's side.
					if(transform.position.x > GameControl.px)sc.sfx(79, GameControl.px+15, GameControl.py);
					else sc.sfx(79, GameControl.px-15, GameControl.py);
					mode = 1;
					sprite.PlayAnim(0);
				}
			}
			else
			{
				if(!sprite.IsAnimating()){sprite.PlayAnim(0);sc.sfx(8, transform.position.x, transform.position.y);}
				
				Vector3 pos = transform.position;
				// Bob height follows the frame count, not Time.deltaTime: sinus gains 0.05 per
				// frame, so one full ±1.5 unit swing takes about 126 frames.
				pos.y = starty+Mathf.Sin(sinus)*1.5f;
				transform.position = pos;
				sinus+=0.05f;
				
				if(bspeed<5)bspeed+= ( (0.1f) );
				
				if (dir==-1) 
				{
					pos = transform.position;
					pos.x = pos.x + -bspeed*Time.deltaTime;
					transform.position = pos;
					// Knockback in pushx shifts the turn limits, and a wall within 3 units also
					// turns it; scale is set to an absolute ±1 rather than negated.
					if(Physics.Raycast(transform.position+new Vector3(0,0.5f,0), -Vector3.right, out hit) && hit.distance<3 || (transform.position.x < startx-dist+pushx  ) )
					{
						if(dir==-1)
						{
							Vector3 scale = sprite.transform.localScale;
							scale.x = -1;
							sprite.transform.localScale = scale;
							dir = 1;
							
						}
						shot = 3;
						bspeed = 0;
					}
				}
				
				if (dir==1) 
				{
					pos = transform.position;
					pos.x = pos.x + bspeed*Time.deltaTime;
					transform.position = pos;
					if(Physics.Raycast(transform.position+new Vector3(0,0.5f,0), Vector3.right, out hit) && hit.distance<3 || (transform.position.x > startx+dist +pushx ) )
					{
						if(dir==1)
						{
							Vector3 scale = sprite.transform.localScale;
							scale.x = 1;
							sprite.transform.localScale = scale;
							dir = -1;
						}
						shot = 3;
						bspeed = 0;
					}
				}	
				
		
				// Shoots only above the player and within 1 unit horizontally, at most every 0.25
				// s of real time. Hovering over the player gives 3 shots 0.25 s apart, then none
				// until the next turn refills shot.
				if(transform.position.y > GameControl.py)if(transform.position.x > GameControl.px-1)if(transform.position.x < GameControl.px+1)if(Time.realtimeSinceStartup > timer)if(shot>0){timer = Time.realtimeSinceStartup+0.25f;shot--;sc.batfire(transform.position.x, transform.position.y+2);sc.sfx(20, transform.position.x, transform.position.y);}
								
				pos = transform.position;
				pos.x = pos.x + (pushx*Time.deltaTime);
				transform.position = pos;
				// Knockback decays by 5% per frame.
				pushx*=0.95f;
				
				pos = transform.position;
				pos.z = 0;
				transform.position = pos;
				
				// With no OnTriggerExit here, this distance check is the only way back to mode 0.
				if(Vector3.Distance(transform.position, new Vector3(GameControl.px,GameControl.py,0))>50 )
				{
					mode = 0;
					sprite.StopAnim();
					enabled = false;
				}
			}
		}
	}
	
	//----------------------------------------------------------------------------
	
	void flap()
	{
		sc.sfx(8, transform.position.x, transform.position.y);
		sprite.PlayAnim(0);
	}
//---------------
	void OnTriggerEnter(Collider other) 
	{
		if(other.gameObject.tag == "near") enabled = true;
		
		if(GameControl.freeze == 0)
		{
			if(other.gameObject.tag=="Player")
			{
				sc.sfx(79, GameControl.px, GameControl.py);
				bspeed = 0;
				
				// Contact costs a life, pushes the bat 10 units away from the player and sets cdir
				// to the player's side.
				GameControl.lifes--;
				if(GameControl.px < transform.position.x) 
				{
					GameControl.cdir = -1;
					pushx = 10;
				}
				else 
				{
					GameControl.cdir = 1;
					pushx = -10;
				}
				GameControl.contact = 1;
			}
			
			// Any of these hits is fatal; a fireball is also moved to GameControl.off and a polar
			// effect is placed on the player's side.
			if(other.gameObject.tag=="fire" || other.gameObject.tag=="fireball" || other.gameObject.tag=="ball")
			{
				if(other.gameObject.tag=="fireball" ){
					Vector3 otherPos = other.gameObject.transform.position;
					otherPos.x=GameControl.off;
					other.gameObject.transform.position = otherPos;
				
					if(GameControl.px < transform.position.x) sc.polar(transform.position.x+1, transform.position.y);
					else sc.polar(transform.position.x-1, transform.position.y);
				}
				
				sc.flame(transform.position.x, transform.position.y);
				sc.sfx(4, transform.position.x, transform.position.y);
				sc.goldrain(4,transform.position.x, transform.position.y);	
				gameObject.active=false;
			}
		}
	}
}
