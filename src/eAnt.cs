/*
 * A walking enemy stays disabled until a near trigger enables its Update, and it stays idle until
 * the player comes within rad. It then patrols from startx, speeding up to 4 units per second. It
 * turns around at a wall found by a raycast or at startx ± dist. A downward raycast eases it onto
 * the ground; in the air, g builds up as fall speed. Triggers handle a stomp from above, contact
 * damage to the player and hits from fire, fireball and ball, which cut power and knock it back
 * through pushx.
 */
using UnityEngine;

[System.Serializable]
public class eAnt : MonoBehaviour
{
 private RaycastHit	hit;
 private GameControl gc;
 private int mode;
 private float bspeed;
 private int dir=-1;
 private float g;
 private float zrot;
 private float pushx;
 public PackedSprite sprite;
 public int dist;
 public float rad=50f;
 public int power=3;
 private float lastcoly;
 private int kill;
 private float startx;
 private int revert;
 private SoundControl sc;

 public void Start ()
{
GameControl.sn[86]=1;
GameControl.sn[4]=1;
GameControl.sn[22]=1;
sc=(SoundControl)GameObject.Find("SoundC").GetComponent(typeof(SoundControl));
startx=transform.position.x;
sprite.SetColor(GameControl.levelcol);
// A dist below 1 means unset and becomes a patrol half-width of 100.
if(dist<1)
dist=100;
enabled=false;
 }
 public void Update ()
 {
 if(GameControl.freeze==0)
{
if(mode==0)
{
 if(Vector3.Distance(transform.position,new Vector3(GameControl.px,GameControl.py,0))<rad)
  {
   mode=1;
   sprite.PlayAnim(0);
   rad=50f;
  }
}else{
 if(!sprite.IsAnimating())
  sprite.PlayAnim(0);
   // bspeed is reset to 0 on each turn and gains 0.1 per frame, so it takes about 40 frames to
   // reach its cap of 4.
   if(bspeed<4)
  bspeed+=0.1f;
 if(dir==-1)
  {
   if(Physics.Raycast(transform.position+new Vector3(0,2f,0),-Vector3.right,out hit)&& hit.distance<3 || transform.position.x<startx-dist)
   {
    sprite.transform.localScale=new Vector3(-sprite.transform.localScale.x,sprite.transform.localScale.y,sprite.transform.localScale.z);
	sprite.PlayAnim(0);
    bspeed=0;
    dir=1;
	// A knockback still pushing left when it turns is reversed at half strength, so pushx -10
	// becomes 5.
	if(pushx<-0.1f)
	pushx*=-0.5f;
   }else{
   transform.position+=new Vector3((-bspeed)*Time.deltaTime,0,0);
   transform.position+=new Vector3((pushx)*Time.deltaTime,0,0);
   }
  }
  if(dir==1)
  {
  if(Physics.Raycast(transform.position+new Vector3(0,2f,0),Vector3.right,out hit)&& hit.distance<3 || transform.position.x>startx+dist)
   {
    sprite.transform.localScale=new Vector3(-sprite.transform.localScale.x,sprite.transform.localScale.y,sprite.transform.localScale.z);
	sprite.PlayAnim(0);
    dir=-1;
    bspeed=0;
	if(pushx>0.1f)
	pushx*=-0.5f;
   }else if(dir==1){
   transform.position+=new Vector3((bspeed)*Time.deltaTime,0,0);
   transform.position+=new Vector3((pushx)*Time.deltaTime,0,0);
   }
  }
  if(Physics.Raycast(transform.position+new Vector3(0,0.5f,0),Vector3.down,out hit)&& hit.distance<2.5f)
  {
	   zrot-=(zrot+Quaternion.FromToRotation(Vector3.down,hit.normal).w)/10;
	   sprite.transform.rotation=new Quaternion(sprite.transform.rotation.x,sprite.transform.rotation.y,zrot,sprite.transform.rotation.w);
	  // The landing sound plays only if fall speed g was above 2, so small steps stay silent; g is
	  // then reset.
	  if(g>2)
	  sc.sfx(86,transform.position.x,transform.position.y);
  g=0;
  // y moves a tenth of the way toward one unit above the ground hit, so a body 3 units too high
  // drops 0.3 this frame.
  transform.position-=new Vector3(0,(transform.position.y-(hit.point.y+1))/10,0);
  }else{
  // lastcoly 0 means nothing recorded yet. Otherwise y is not allowed below the ground height
  // saved on the previous airborne frame.
  if(lastcoly!=0)
  if(transform.position.y<lastcoly)
  transform.position=new Vector3(transform.position.x,lastcoly,transform.position.z);
  lastcoly=hit.point.y;
   g+=GameControl.grav*Time.deltaTime;
  transform.eulerAngles=new Vector3(0,0,bspeed*2-pushx*4);
  }
  // A nonzero result from sc.into starts a counter at that value, which rises by one each frame;
  // at 20 or more the object is deactivated.
  if(kill==0)
   kill=sc.into(transform.position.x,transform.position.y);
  else{
   kill+=1;
   if(kill>=20)
   gameObject.active=false;
  }
 pushx*=0.9f;
 transform.position-=new Vector3(0,g*Time.deltaTime,0);
 int depth=0;
 transform.position=new Vector3(transform.position.x,transform.position.y,depth);
}
}
 }
 public void OnTriggerEnter (Collider other)
{
if(other.gameObject.tag=="near")
enabled=true;
if(GameControl.freeze==0)
{
  if(other.gameObject.tag=="Player")
  if(GameControl.py>transform.position.y+3 && GameControl.rv<0.5)
   {
		sc.flame(transform.position.x,transform.position.y);
		sc.sfx(4,transform.position.x,transform.position.y-1);
	    GameControl.onenem=1;
	    gameObject.active=false;
	}else{
		bspeed=0;
		sprite.PlayAnim(1);
		sc.sfx(22,transform.position.x,transform.position.y);
	    GameControl.lifes-=1;
	    g=-5;
		transform.position+=new Vector3(0,1,0);
		if(GameControl.px<transform.position.x)
	    {GameControl.cdir=-1;
		pushx=10;
		}else{
		GameControl.cdir=1;
		pushx=-10;}
		GameControl.contact=1;
	   }
  // A ball also fails the fireball test, so it runs the else branch as well as its own block. With
  // the default power of 3, one ball (1+2) kills, a fireball leaves 1, and fire leaves 2.
  if(other.gameObject.tag=="fire" || other.gameObject.tag=="fireball" || other.gameObject.tag=="ball")
  {
	if(other.gameObject.tag=="fireball")
	{
	if(GameControl.px<transform.position.x)
	sc.polar(other.gameObject.transform.position.x,other.gameObject.transform.position.y);	   
	else
	sc.polar(other.gameObject.transform.position.x,other.gameObject.transform.position.y);
	int offx=GameControl.off;
	Vector3 firepos=other.gameObject.transform.position;
	firepos.x=offx;
     other.gameObject.transform.position=firepos;
	 sprite.PlayAnim(1);
   power-=2;
	bspeed=0;
    g+=-6;
	transform.position+=new Vector3(0,1,0);
	if(GameControl.px<transform.position.x)
	pushx=10;
	else
	pushx=-10;
	}else{
	 sprite.PlayAnim(1);
	 power-=1;
	bspeed=0;
    g+=-3;
	if(GameControl.px<transform.position.x)
	pushx=10;
	else
	pushx=-10;
	}
	if(other.gameObject.tag=="ball")
	{
	 sprite.PlayAnim(1);
	power-=2;
	bspeed=0;
    g+=-8;
	transform.position+=new Vector3(0,1,0);
	if(GameControl.px<transform.position.x)
	pushx=15;
	else
	pushx=-15;
	}
	if(power<=0)
	{
	sc.flame(transform.position.x,transform.position.y);
	sc.sfx(4,transform.position.x,transform.position.y);
	sc.goldrain(3,transform.position.x,transform.position.y);
    gameObject.active=false;
	}else
	sc.sfx(22,transform.position.x,transform.position.y);
	// This runs on every hit, fatal ones too, after the goldrain(3) above.
	sc.goldrain(1,transform.position.x,transform.position.y);
  }
  }
 }
 public void OnTriggerExit (Collider other)
{
 if(other.gameObject.tag=="near")
  {
   // Resetting mode to 0 makes the enemy wait again for the player to come within rad.
   mode=0;
   sprite.StopAnim();
   enabled=false;
  }
 }
}
