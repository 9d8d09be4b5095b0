/*
 * Drives a coconut-throwing walker that wakes when the player comes within rad. It then paces
 * between startx-dist and startx+dist, turning at those limits or at a wall closer than 2.5. Mode
 * 1 walks. Modes 2 and 3 throw left or right: the coconut spawns 0.4 s into the throw, and the
 * walker returns to walking when the animation ends. Knockback in pushx, gravity in g and the
 * ground snap run every active frame. Trigger hits from the player or fire cost power until it is
 * removed, and leaving "near" resets it to idle and disables it.
 */
using UnityEngine;

public class eMonkey : MonoBehaviour {
	private RaycastHit hit;
	private GameControl gc;
	private int mode;
	private float bspeed;
	private int dir=-1;
	private int shot=-1;
	private float wait;
	private float g;
	private float zrot;
	public PackedSprite sprite;
	public int dist;
	private float pushx;
	private float startx;
	private int isground;
	public GameObject FXcocoL;
	public GameObject FXcocoR;
	public int power=3;
	public float rad=50;
	private int revert;
	private float lastcoly;
	private int kill;
	private int flip=1;
	
	SoundControl sc;
	public void Start () 
	{
		GameControl.sn[80]=1;GameControl.sn[81]=1;GameControl.sn[86]=1;GameControl.sn[13]=1;GameControl.sn[4]=1;GameControl.sn[70]=1;
		sc=(SoundControl)GameObject.Find("SoundC").GetComponent(typeof(SoundControl));
		startx=transform.position.x;
		sprite.SetColor(GameControl.levelcol);
		Vector3 pos=transform.position; pos.z=0; transform.position=pos;
		enabled=false;	
	}
	
	public void Update () {
		if (GameControl.freeze==0)
		{
			// flip alternates each frame, so the rad check and the sc.into check run only on every
			// second frame.
			flip*=-1;
			Vector3 pos;
			if (mode==0)//idle
			{
				if (flip==1 && Vector3.Distance (transform.position,new Vector3(GameControl.px,GameControl.py,0))<rad)
				{
					// The sound is placed 28 units from the player on the walker's side.
					if (transform.position.x<=GameControl.px)sc.sfx(80,GameControl.px-28,GameControl.py);
					else sc.sfx(80,GameControl.px+28,GameControl.py);
					mode=1;
					sprite.PlayAnim(0);
				}
			}
			else
			{
				//moving
				if (mode==1)
				{
					if (!sprite.IsAnimating())sprite.PlayAnim(0);
					// Speed grows by 0.1 per frame up to just over 7 and resets to 0 at each turn.
					if (bspeed<7 )bspeed+=0.1f;					
					if (dir==-1)
					{
						bool hitLeft=Physics.Raycast(transform.position+new Vector3(0,2,0),-Vector3.right,out hit);
						// The && binds first, so the walker turns on a near wall or when it passes
						// the left limit.
						if (hitLeft && hit.distance<2.5f || transform.position.x<startx-dist)
						{
							shot=-1;
							pos=sprite.transform.localScale; pos.x=-1; sprite.transform.localScale=pos;
							sc.sfx(81,transform.position.x,transform.position.y);
							sprite.PlayAnim(0);
							dir=1;
							bspeed=0;
							// Leftward knockback is reversed and halved so a turn does not keep
							// pushing into the wall.
							if (pushx<-0.1f)pushx*=-0.5f;
						}
						else
						{
							pos=transform.position; pos.x+=-bspeed*Time.deltaTime; transform.position=pos;
							// A throw needs the cooldown to have passed, the player ahead and
							// above y-4, and shot<0. shot is reset only on a turn or a hit, so
							// there is one throw per pass.
							if (Time.realtimeSinceStartup>wait)if (GameControl.px<transform.position.x)if (GameControl.py>transform.position.y-4)if (shot<0)
							{
								wait=Time.realtimeSinceStartup+0.4f;
								sprite.PlayAnim(1);
								shot=1;
								mode=2;
							}
						}
					}
					if (dir==1)
						{		
						bool hitRight=Physics.Raycast(transform.position+new Vector3(0,2,0),Vector3.right,out hit);
						if (hitRight && hit.distance<2.5f || transform.position.x>startx+dist)
						{
							shot=-1;
							pos=sprite.transform.localScale; pos.x=1; sprite.transform.localScale=pos;	
							sc.sfx(81,transform.position.x,transform.position.y);
							sprite.PlayAnim(0);
							dir=-1;
							bspeed=0;
							if (pushx>0.1f)pushx*=-0.5f;
						}
						else
						{
							pos=transform.position; pos.x+=bspeed*Time.deltaTime; transform.position=pos;
							if (Time.realtimeSinceStartup>wait)if (GameControl.px>transform.position.x)if (GameControl.py>transform.position.y-4)if (shot<0)
							{
								wait=Time.realtimeSinceStartup+0.4f;
								sprite.PlayAnim(1);
								shot=1;
								mode=3;
							}
						}
					}				
				}
	
				pos=transform.position; pos.x+=pushx*Time.deltaTime; transform.position=pos;
				//ground check
				bool hitGround=Physics.Raycast(transform.position+new Vector3(0,2,0),Vector3.down,out hit);
				if (hitGround && hit.distance<2)
				{
					if (g>2)sc.sfx(86,transform.position.x,transform.position.y); 
					isground=1;
					// zrot eases one tenth of the way toward a value from the ground normal, and y
					// eases a tenth toward 0.25 below the hit point each frame, rather than
					// snapping.
					zrot-=(zrot+Quaternion.FromToRotation (Vector3.down,hit.normal).w)/10;
					g=0;
					pos=transform.position; pos.y-=(transform.position.y-(hit.point.y-0.25f))/10; transform.position=pos;
					Quaternion rot=sprite.transform.rotation; rot.z=zrot*0.5f; sprite.transform.rotation=rot;
				}
				else
				{
					isground=0;
					// g counts downward speed: the last line subtracts g*deltaTime from y, so the
					// negative g set on hits lifts the walker.
					g+=GameControl.grav *Time.deltaTime;
					transform.eulerAngles=new Vector3(0,0,bspeed*2-pushx*2);
				}
				
				if (flip==1)
					if (kill==0)kill=sc.into(transform.position.x,transform.position.y);
					else
					{
						kill++;
						if (kill>=20)gameObject.active=false;
					}
				
				if (mode==2)
				{
					// wait=0 marks the coconut as already spawned for this throw.
					if (wait!=0 && Time.realtimeSinceStartup>wait)
					{
						sc.ecocoL(transform.position.x-1,transform.position.y+2);
						sc.sfx(13,transform.position.x,transform.position.y);
						wait=0;
					}
					if (!sprite.IsAnimating())
					{
						wait=Time.realtimeSinceStartup+0.75f;
						sprite.PlayAnim(0);
						mode=1;
					}
				}
				else if (mode==3)
				{
					if (wait!=0 && Time.realtimeSinceStartup>wait)
					{
						wait=0;
						sc.ecocoR(transform.position.x+1,transform.position.y+2);
						sc.sfx(13,transform.position.x,transform.position.y);
					}					
					if (!sprite.IsAnimating())
					{
						wait=Time.realtimeSinceStartup+0.75f;
						sprite.PlayAnim(0);
						mode=1;
					}
				}
					
				// Knockback decays to 90% each frame.
				pushx*=0.9f;
				pos=transform.position; pos.y-=g*Time.deltaTime; transform.position=pos;
			}
		}
	}
	public void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.tag=="near")enabled=true;
		if (GameControl.freeze==0)
		{
			Vector3 pos;
			if (other.gameObject.tag=="Player")
			{
				// A hit from above while GameControl.rv<0.5 defeats the walker outright. Any other
				// player contact costs a life and knocks the walker away by 10.
				if (GameControl.py>transform.position.y+2.5f && GameControl.rv<0.5f)
				{
					sc.flame(transform.position.x,transform.position.y);
					sc.sfx(4,transform.position.x,transform.position.y);
					GameControl.onenem=1;
					gameObject.active=false;
				}
				else
				{
					bspeed=0;
					sprite.PlayAnim(2);
					GameControl.lifes--;
					g=-5;
					if (GameControl.isground==1){pos=transform.position; pos.y+=1; transform.position=pos;}
					if (GameControl.px<transform.position.x)
					{
						GameControl.cdir=-1;
						pushx=10;
					}
					else
					{
						GameControl.cdir=1;
						pushx=-10;
					}
					GameControl.contact=1;
				}
				sc.sfx(70,transform.position.x,transform.position.y);				
				// This also delays the next throw by 0.5 s.
				wait=Time.realtimeSinceStartup+0.5f;
			}
			if (other.gameObject.tag=="fire"||other.gameObject.tag=="fireball"||other.gameObject.tag=="ball")
			{
				if (GameControl.px<transform.position.x)
				{
					// Knockback applies only if the ray finds a surface more than 2.5 away on the
					// far side. Both rays start from x+1.
					bool hitRight=Physics.Raycast(transform.position+new Vector3(1,2,0),Vector3.right ,out hit);
					if (hitRight && hit.distance>2.5f)
					{
						sprite.PlayAnim(2);
						pushx=10;
					}
				}
				else
				{
					bool hitLeft=Physics.Raycast(transform.position+new Vector3(1,2,0),-Vector3.right,out hit);
					if (hitLeft && hit.distance>2.5f)
					{	
						pushx=-10;
						sprite.PlayAnim(2);
					}
				}
				wait=Time.realtimeSinceStartup+0.5f;
				
				if (other.gameObject.tag=="fireball")
				{
					if (GameControl.px<transform.position.x)sc.polar(transform.position.x+1,transform.position.y);
					else sc.polar(transform.position.x-1,transform.position.y);
					pos=other.gameObject.transform.position; pos.x=GameControl.off; other.gameObject.transform.position=pos;
					// A fireball also parks itself at GameControl.off.
					power-=2;
					bspeed=0;
					g+=-3;
					if (isground==1){pos=transform.position; pos.y+=1; transform.position=pos;}
				}
				else
				{
					// "ball" also falls into this branch, so it costs 1 here plus 4 below. With
					// power 3, one ball, two fireballs or three fire hits remove the walker.
					sprite.PlayAnim(1);
					power--;
					bspeed=0;
				}
				
				if (other.gameObject.tag=="ball")
				{
					sprite.PlayAnim(1);
					power-=4;
					bspeed=0;
					g+=-8;
					pos=transform.position; pos.y+=1; transform.position=pos;
					if (GameControl.px<transform.position.x)pushx=15;else pushx=-15;
				}
				
				if (power<=0) 
				{
					sc.flame(transform.position.x,transform.position.y);
					sc.sfx(4,transform.position.x,transform.position.y);
					sc.goldrain(3,transform.position.x,transform.position.y);
					gameObject.active=false;
				}
				else
				{
					sc.sfx(70,transform.position.x,transform.position.y);					
					shot=-1;
					wait=Time.realtimeSinceStartup+0.5f;
				}
				// This runs on every fire hit, including the defeating one, which also ran
				// goldrain(3) above.
				sc.goldrain(1,transform.position.x,transform.position.y);
			}
		}
	}
	public void OnTriggerExit (Collider other)
	{
		if (other.gameObject.tag=="near")
		{
			sprite.StopAnim();
			// Both coconut spawns are called before the walker goes idle.
			sc.createcocol();
			sc.createcocor();
			mode=0;
			enabled=false;
		}
	}
}
