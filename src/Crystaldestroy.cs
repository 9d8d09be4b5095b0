/*
 * A crystal stays hidden until a near-tagged trigger shows it and hidden again when that trigger
 * leaves. A first Player touch counts it, plays a sound and the sprite's animation, and sets mode
 * to 1. Update then deactivates the object once the animation stops.
 */
using UnityEngine;

[System.Serializable]
public class Crystaldestroy : MonoBehaviour
{
 private GameControl gc;
 private int mode;
 public PackedSprite sprite;
 private SoundControl sc;
 private GUIsprites gs;

 public void Start ()
{
GameControl.sn[0]=1;
sc=(SoundControl)GameObject.Find("SoundC").GetComponent(typeof(SoundControl));
gs=(GUIsprites)GameObject.Find("GUIgame").GetComponent(typeof(GUIsprites));
Vector3 pos=transform.position;
pos.z=-1f;
transform.position=pos;
sprite.Hide(true);
enabled=false;
 }
 public void Update ()
 {
 // Update only runs after pickup enables it, and it waits for the pickup animation to finish.
 if(mode==1 && sprite.IsAnimating()==false)
 gameObject.active=false;
 }
 public void OnTriggerEnter (Collider other)
{
if(other.gameObject.tag=="near")
sprite.Hide(false);
if(other.gameObject.tag=="Player" && mode==0)
{
if(GameControl.messagedone[4]==0 && GameControl.showmessage==0)
 {
GameControl.message=4;
GameControl.showmessage=1;
}
GameControl.diamondcount++;
// Achievements 4, 5 and 6 are set only on the exact counts 150, 250 and 350.
if(GameControl.diamondcount==150)
GameControl.saveachievement=4;
if(GameControl.diamondcount==250)
GameControl.saveachievement=5;
if(GameControl.diamondcount==350)
GameControl.saveachievement=6;
Debug.Log("gc.goldcount: "+GameControl.goldcount+",gc.diamondcount:"+GameControl.diamondcount+",gc.heartcount="+GameControl.heartcount);
sc.sfx(0,transform.position.x,transform.position.y);
GameControl.crystals+=1;
gs.Updatecrystals();
enabled=true;
sprite.PlayAnim(0);
sprite.transform.localScale=new Vector3(1.5f,1.5f,1.0f);
mode=1;
}

 }
 public void OnTriggerExit (Collider other)
{
if(other.gameObject.tag=="near")
{
   sprite.Hide(true);
   enabled=false;
  }
 }
}
