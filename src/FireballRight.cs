/*
 * Mirror of the left-moving fireball. Once a collider tagged "near" enters, it flies right at 15
 * units per second while falling ever faster. It parks off screen after calling SoundControl.polar
 * where it strikes a wall or the ground, or once it gets more than 30 units right of
 * GameControl.px. Motion halts while GameControl.freeze is nonzero.
 */
using UnityEngine;

[System.Serializable]
public class FireballRight : MonoBehaviour 
{
private GameControl gc;
public PackedSprite sprite;
private RaycastHit hit;
private int flip = 1;
private int mode;
private float g = -1f;
private SoundControl sc;

public virtual void  Start (){
 sc = GameObject.Find("SoundC").GetComponent<SoundControl>();
Vector3 pos = transform.position;
pos.x = GameControl.off; //far off screen
transform.position = pos;
sprite.Hide(true);
enabled = false;
}


public virtual void  Update (){
if(GameControl.freeze == 0)
{

Vector3 pos = transform.position;
pos.x += 15 * Time.deltaTime; //DON'T drop 'Time.deltaTime'!!
pos.y -= g * Time.deltaTime;
transform.position = pos;
g += 8 * Time.deltaTime;
    
// Toggling flip every frame splits the work: the wall ray is cast on one frame and the ground ray
// on the next.
flip *= -1;

if (flip == (1))
  {
// The ray origin sits 2 units left of the fireball and points right, so a hit nearer than 2 lies
// between that origin and the fireball.
bool hitWall = Physics.Raycast (transform.position + new Vector3(-2,0.5f,0), Vector3.right ,out hit);
   if (((hitWall) && (hit.distance < 2)) || (transform.position.x > GameControl.px + 30)) {
   
   // Offsets are (1..9 − 5) × 0.2, giving −0.8 to 0.8 around the position.
   sc.polar(transform.position.x + ((Random.Range(1,10) - 5) * 0.2f), transform.position.y + ((Random.Range(1,10) - 5) * 0.2f));

g = 0;
Vector3 offPos = transform.position;
// Parking 5 to 495 units short of GameControl.off spreads parked fireballs apart.
offPos.x = GameControl.off - (Random.Range(1,100) * 5);
transform.position = offPos;
             }
  }
  
  else {
bool hitGround = Physics.Raycast (transform.position + new Vector3(0,1f,0), Vector3.down , out hit);
    // The downward ray starts 1 unit up, so a distance under 1 means the ground has reached the
    // fireball's height.
    if ((hitGround) && (hit.distance < 1)) {
    
    sc.polar(hit.point.x + ((Random.Range(1,10) - 5) * 0.2f), hit.point.y + ((Random.Range(1,10) - 5) * 0.2f));

g = 0;
Vector3 offPos = transform.position;
offPos.x = GameControl.off - (Random.Range(1,100) * 5);
transform.position = offPos;
  }
   }
  }
}


 public virtual void OnTriggerEnter (Collider other) 
 {
 if(other.gameObject.tag=="near")
   {
// g is cleared so the fall restarts from zero speed on each entry.
g = 0;
mode = 0;    
sprite.Hide(false);
    enabled = true;
   }
 }
 
 
  public virtual void OnTriggerExit (Collider other) 
  {
 if(other.gameObject.tag == "near")
  {
  g = 0;
      sprite.Hide(true);
Vector3 pos = transform.position;
pos.x = GameControl.off - (Random.Range(1,100) * 5); //far off screen
transform.position = pos;
    enabled = false;
  }
  }
}
