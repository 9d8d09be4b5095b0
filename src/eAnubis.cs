/*
 * Drives a ground enemy that a near trigger enables. It waits until the player is within rad, then
 * patrols back and forth around its spawn x, hugging the ground or falling under gravity.
 * OnTriggerEnter handles player contact and fire, fireball and ball hits, and stores knockback in
 * pushx and upward speed in g for Update to apply. The player position, freeze flag and life count
 * come from static GameControl fields.
 */
using UnityEngine;

[System.Serializable]
public class eAnubis : MonoBehaviour
{
	public RaycastHit hit;
	private GameControl gc;
	/// <summary>
	/// 0 means waiting for the player to come within rad, and 1 means patrolling; only leaving the
	/// near trigger sets it back to 0.
	/// </summary>
	private int mode = 0;
	private float bspeed;
	private int dir = -1;
	/// <summary>
	/// Subtracted from y each frame, so the negative values that hits add lift the body.
	/// </summary>
	private float g;
	private float zrot;
	private float pushx;
	
	public PackedSprite sprite;
	
	public int dist = 0;
	
	public float rad = 50;
	/// <summary>
	/// Fire costs 1, fireball 2 and ball 3, so with the default 3 one ball or two fireballs destroy
	/// it.
	/// </summary>
	public int power = 3;
	
	private float startx;
	private int revert;
	private float lastcoly;
	
	private int kill;
	private int flip = 1;
	private int shot;
	
	private SoundControl sc;
	
	//----------------------------------------------------------------------------
	
	void  Start()
	{
		GameControl.sn[30] = 1;
		GameControl.sn[4] = 1;
		GameControl.sn[3] = 1;
		
		sc = (SoundControl)GameObject.Find("SoundC").GetComponent(typeof(SoundControl));

		startx = transform.position.x;
		sprite.SetColor(GameControl.levelcol);
		// A dist below 1 would leave no patrol range, so it defaults to 100 units either side of
		// startx.
		if(dist<1)dist = 100;
		enabled = false;
	}
	
	//----------------------------------------------------------------------------
	
	void  Update()
	{
		if(GameControl.freeze == 0)
		{
			flip*=-1;
			
			if(mode==0)
			{
				if(Vector3.Distance(transform.position, new Vector3(GameControl.px,GameControl.py,0))<rad)
				{
					mode = 1;
					sprite.PlayAnim(0);
				}
			}
			else
			{
				if(!sprite.IsAnimating())sprite.PlayAnim(0);
				
				// Speed restarts at 0 after each turn and ramps by 0.2 per frame, reaching 8 after
				// about 40 frames.
				if(bspeed<8)bspeed+= ( (0.2f) );
				
				Vector3 pos;
				
				if (dir==-1) 
				{
					 // Turns on a wall within 2 units, cast from 2.5 above the pivot, or past
					 // startx-dist; a leftward knockback is reversed and halved, so -10 becomes 5.
					 if(Physics.Raycast(transform.position+new Vector3(0,2.5f,0), -Vector3.right, out hit) && hit.distance<2 || (transform.position.x < startx-dist ) )
					{
						Vector3 scale = sprite.transform.localScale;
						scale.x = -scale.x;
						sprite.transform.localScale = scale;
						sprite.PlayAnim(0);
						bspeed = 0;
						dir = 1;
						if(pushx<-0.1f)pushx*=-0.5f;
					}
					else
					{
						pos = transform.position;
						pos.x = pos.x + -bspeed*Time.deltaTime;
						transform.position = pos;
						pos = transform.position;
						pos.x = pos.x + (pushx*Time.deltaTime);
						transform.position = pos;
					}
				}
				
				if (dir==1) 
				{
					if(Physics.Raycast(transform.position+new Vector3(0,2.5f,0), Vector3.right, out hit) && hit.distance<2 || (transform.position.x > startx+dist)  )
					{
						shot = -1;
						Vector3 scale = sprite.transform.localScale;
						scale.x = -scale.x;
						sprite.transform.localScale = scale;
						sprite.PlayAnim(0);
						dir = -1;
						bspeed = 0;
						if(pushx>0.1f)pushx*=-0.5f;
					}
					else
					{
						pos = transform.position;
						pos.x = pos.x + bspeed*Time.deltaTime;
						transform.position = pos;
						pos = transform.position;
						pos.x = pos.x + (pushx*Time.deltaTime);
						transform.position = pos;
					}
				}
				
				// Ground counts only within 0.5 below the pivot; y then eases a tenth of the gap
				// toward 0.25 below the hit, so y 5 over a hit at 4.25 moves to 4.9.
				if(Physics.Raycast(transform.position+new Vector3(0,3,0), Vector3.down, out hit) && hit.distance<3.5f)
				{
					zrot-= ( zrot + Quaternion.FromToRotation(Vector3.down, hit.normal).w) / 10;
					g = 0;
					pos = transform.position;
					pos.y = pos.y - (((pos.y-(hit.point.y-(0.25f)))/10));
					transform.position = pos;
					Quaternion rotation = sprite.transform.rotation;
					rotation.z = zrot*0.5f;
					sprite.transform.rotation = rotation;
				}
				else
				{
					// In the air it may not sink below lastcoly, the ray point stored on the
					// previous airborne frame; a zero lastcoly turns this clamp off.
					if(lastcoly!=0 && transform.position.y < lastcoly)
					{
						pos = transform.position;
						pos.y = lastcoly;
						transform.position = pos;
					}
					lastcoly = hit.point.y;
					g +=  GameControl.grav * Time.deltaTime;
					transform.eulerAngles = new Vector3(0, 0, bspeed*2-pushx*1);
				}
				
				// flip alternates every frame, so this block runs every second frame; once sc.into
				// returns nonzero, kill counts up and the object deactivates at 20.
				if(flip==1)if(kill==0){kill = sc.into(transform.position.x, transform.position.y);}else  {
					kill++;
					if(kill>=20)gameObject.active=false;
				}
				
				pushx*=0.88f;
				pos = transform.position;
				pos.y = pos.y - g*Time.deltaTime;
				transform.position = pos;
				
				pos = transform.position;
				pos.z = 0;
				transform.position = pos;
			}
		}
	}
	
	//----------------------------------------------------------------------------
	
	void OnTriggerEnter(Collider other) 
	{
		if(other.gameObject.tag == "near") enabled = true;
		
		if(GameControl.freeze == 0)
		{
			if(other.gameObject.tag=="Player")
			{
				bspeed = 0;
				sprite.PlayAnim(1);
				sc.sfx(30, transform.position.x, transform.position.y);
				
				// Contact costs a life, pushes the enemy 10 away from the player and sets cdir to
				// -1 when the player is on the left.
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
			
			if(other.gameObject.tag=="fire" || other.gameObject.tag=="fireball" || other.gameObject.tag=="ball")
			{
				if(other.gameObject.tag=="fireball" ){if(GameControl.px < transform.position.x) sc.polar(transform.position.x+1, transform.position.y);	else sc.polar(transform.position.x-1, transform.position.y);
					Vector3 otherPos = other.gameObject.transform.position;
					otherPos.x=GameControl.off;
					other.gameObject.transform.position = otherPos;
					sprite.PlayAnim(1);
					power-=2;					
					bspeed = 0;
					g+= -3;
					Vector3 pos = transform.position;
					pos.y=pos.y+1;
					transform.position = pos;
					if(GameControl.px < transform.position.x) pushx = 14;else pushx = -14;
				}else{
					sprite.PlayAnim(1);
					power-=1;					
					bspeed = 0;
					g+= -3;
					Vector3 pos = transform.position;
					pos.y=pos.y+1;
					transform.position = pos;
					if(GameControl.px < transform.position.x) pushx = 10;else pushx = -10;
				}
				
				if(other.gameObject.tag=="ball"  ){
					sprite.PlayAnim(1);
					power-=2;
					bspeed = 0;
					g+= -8;
					Vector3 pos = transform.position;
					pos.y=pos.y+1;
					transform.position = pos;
					if(GameControl.px < transform.position.x) pushx = 15;else pushx = -15;
				}
				
				if(power<=0)
				{
					sc.flame(transform.position.x, transform.position.y);	
					sc.sfx(4, transform.position.x, transform.position.y);
					sc.goldrain(3,transform.position.x, transform.position.y);	
					gameObject.active=false;
				}
				else 	sc.sfx(30, transform.position.x, transform.position.y);
				// This runs on every hit, including the fatal one, because the else covers only
				// the sfx call.
				sc.goldrain(1,transform.position.x, transform.position.y);	
			}
		}
	}
	
	//----------------------------------------------------------------------------
	
	void OnTriggerExit(Collider other) 
	{
		if(other.gameObject.tag=="near")
		{
			mode = 0;
			sprite.StopAnim();
			enabled = false;
		}
	}
}
