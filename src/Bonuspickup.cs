/*
 * A pickup stays hidden and disabled until a trigger tagged near shows it; the first touch by the
 * Player applies the reward chosen by typ to GameControl's static state, then Update grows and
 * fades the sprite. mode goes from 0 to 1 on pickup, so a second touch does nothing, and Update
 * only retires the object in mode 1. When alpha falls below 0.1, the object is moved to x =
 * GameControl.off and deactivated.
 */
using UnityEngine;

[System.Serializable]
public class Bonuspickup : MonoBehaviour
{
 private GameControl gc;
 private int mode;
 public PackedSprite sprite;
 private float big=2f;
 private float alpha=1f;
 public int typ;
 private SoundControl sc;
 private GUIsprites gs;

 public void Start ()
{
GameControl.sn[55]=1;
GameControl.sn[61]=1;
sc=(SoundControl)GameObject.Find("SoundC").GetComponent(typeof(SoundControl));
gs=(GUIsprites)GameObject.Find("GUIgame").GetComponent(typeof(GUIsprites));
Vector3 pos=transform.position;
pos.z=0.5f;
transform.position=pos;
// A typ 7 pickup only sets firesize to 2, so once firesize is 2 or more, any later one starts
// parked at x = GameControl.off.
if(typ==7)
{
if(GameControl.firesize>=2)
			{
			Vector3 offpos=transform.position;
			offpos.x=GameControl.off;
			transform.position=offpos;
			}
}
// Both stay off until the trigger callbacks: near shows the sprite, and the Player pickup turns on
// Update.
sprite.Hide(true);
enabled=false;
 }
 public void Update ()
{
// Starting at 2, big passes 2.3 after 15 frames (2·1.01^15 ≈ 2.32). From then alpha shrinks by
// 0.92 per frame and needs 28 frames to fall below 0.1, so the effect lasts about 43 frames.
big*=1.01f;
if(big>2.3f)
alpha*=0.92f;
sprite.transform.localScale=new Vector3(big,big,big);
sprite.SetColor(new Color(1,1,1,alpha));
if(mode==1 && alpha<0.1f)
{
sprite.Hide(true);
Vector3 offpos=transform.position;
offpos.x=GameControl.off;
transform.position=offpos;
gameObject.active=false;
}
 }
 public void OnTriggerEnter (Collider other)
{
if(other.gameObject.tag=="near")
sprite.Hide(false);
if(other.gameObject.tag=="Player" && mode==0)
{
enabled=true;
if(typ==1)
{
GameControl.pickup=1;
GameControl.magic[1]+=50;
GameControl.allspells[0]=1;
GameControl.fireball+=50;
sc.sfx(55,transform.position.x,transform.position.y);
GameControl.weapon=1;
GameControl.bullets=GameControl.fireball;
gs.Updateweapon();
sc.firel(GameControl.off,0);
sc.firer(GameControl.off,0);
// Tip 10 is queued only while messagedone[10] is 0 and no other message is showing, so it never
// replaces a message already on screen.
if(GameControl.messagedone[10]==0 && GameControl.showmessage==0)
 {
GameControl.message=10;
GameControl.showmessage=1;
}
}	
if(typ==2)//rainbow breath
{
GameControl.magic[2]+=25;
GameControl.pickup=1;
GameControl.allspells[1]=1;
GameControl.rainbow+=51;
sc.sfx(55,transform.position.x,transform.position.y);
GameControl.weapon=2;
GameControl.bullets=GameControl.rainbow;
gs.Updateweapon();
if(GameControl.messagedone[11]==0 && GameControl.showmessage==0)
 {
GameControl.message=11;
GameControl.showmessage=1;
}
}
if(typ==3)
{
GameControl.magic[3]+=3;
GameControl.pickup=1;
GameControl.allspells[2]=1;
sc.sfx(55,transform.position.x,transform.position.y);
// The first block sets showmessage to 1, so tip 9 can be queued only when tip 3 is already marked
// done.
if(GameControl.messagedone[3]==0 && GameControl.showmessage==0)
 {
GameControl.message=3;
GameControl.showmessage=1;
}
if(GameControl.messagedone[9]==0 && GameControl.showmessage==0)
 {
GameControl.message=9;
GameControl.showmessage=1;
}
		}
if(typ==4)
{
sc.sfx(55,transform.position.x,transform.position.y);
GameControl.lifes+=1;
GameControl.pickup=0;
gs.Updatelifes();
GameControl.heartcount++;
// Only the exact count of 10 sets achievement 7, so later hearts do not set it again.
if(GameControl.heartcount==10)
GameControl.saveachievement=7;
Debug.Log("gc.heartcount::::::"+GameControl.heartcount);
Debug.Log("gc.saveachievement:"+GameControl.saveachievement+"  SHOW THE FUCKIN HEART");
if(GameControl.messagedone[13]==0 && GameControl.showmessage==0)
 {
GameControl.message=13;
GameControl.showmessage=1;
}
		}
if(typ==5)
{
GameControl.pickup=1;
GameControl.magic[4]+=3;
GameControl.allspells[3]=1;
sc.sfx(55,transform.position.x,transform.position.y);
if(GameControl.messagedone[3]==0 && GameControl.showmessage==0)
 {
GameControl.message=3;
GameControl.showmessage=1;
}
		}
if(typ==6)
{
GameControl.pickup=1;
GameControl.magic[5]+=5;
GameControl.allspells[4]=1;
sc.sfx(55,transform.position.x,transform.position.y);
if(GameControl.magictip==1 && GameControl.chapter==0)
GameControl.magictip=2;
		}
if(typ==7)
{
GameControl.pickup=0;
GameControl.firesize=2;
GameControl.allspells[5]=1;
gs.Updateweapon();
sc.sfx(55,transform.position.x,transform.position.y);
if(GameControl.messagedone[12]==0 && GameControl.showmessage==0)
 {
GameControl.message=12;
GameControl.showmessage=1;
}
		}
if(typ==8)
{
GameControl.pickup=0;
GameControl.score+=50;
gs.Updatescore();
sc.sfx(61,transform.position.x,transform.position.y);
		}
if(typ==9)
{
GameControl.pickup=0;
GameControl.score+=100;
gs.Updatescore();
sc.sfx(61,transform.position.x,transform.position.y);
		}
if(typ==10)
{
GameControl.pickup=0;
GameControl.score+=250;
gs.Updatescore();
sc.sfx(61,transform.position.x,transform.position.y);
		}
// Each of the six spell pickups sets one allspells slot. Once all six are 1, achievement 3 is set
// and oncespells is cleared, so the check does not run again while oncespells is 0.
if(GameControl.oncespells==1)
{
if(GameControl.allspells[0]==1 && GameControl.allspells[1]==1 && GameControl.allspells[2]==1 && GameControl.allspells[3]==1 && GameControl.allspells[4]==1 && GameControl.allspells[5]==1)
{
GameControl.saveachievement=3;
GameControl.oncespells=0;
}
}
// This runs for every typ, including values with no branch. Setting mode to 1 starts the fade in
// Update and blocks a second pickup.
sprite.PlayAnim(0);
sprite.transform.localScale=new Vector3(big,big,1.0f);
mode=1;
}
 }
}
