/*
 * Fireball that starts moving once a collider tagged "near" enters. It flies left at 15 units per
 * second while falling ever faster. It parks off screen after calling SoundControl.polar near the
 * spot where it hits a wall or the ground, or when it gets more than 30 units left of
 * GameControl.px. Motion pauses while GameControl.freeze is nonzero.
 */
using UnityEngine;

[System.Serializable]
public class FireballLeft : MonoBehaviour 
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

// flip alternates every frame, so the wall ray and the ground ray are each cast on alternate
// frames.
flip *= -1;
Vector3 pos = transform.position;
pos.x -= 15 * Time.deltaTime; //DON'T drop 'Time.deltaTime'!!
pos.y -= g * Time.deltaTime;
transform.position = pos;
// g starts at 0 and grows by 8 per second, so the downward speed rises steadily.
g += 8 * Time.deltaTime;
    


if (flip == (1))
  {
bool hitWall = Physics.Raycast (transform.position + new Vector3(2,0.5f,0), - Vector3.right, out hit);
   // The ray starts 2 units right of the fireball and points left, so a hit closer than 2 lies
   // between that origin and the fireball.
   if (((hitWall) && (hit.distance < 2)) || (transform.position.x < GameControl.px - 30)) {
    
  // Each offset is (1..9 − 5) × 0.2, a jitter of −0.8 to 0.8.
  sc.polar(transform.position.x + ((Random.Range(1,10) - 5) * 0.2f), transform.position.y + ((Random.Range(1,10) - 5) * 0.2f));
Vector3 offPos = transform.position;
// Parks 5 to 495 units left of GameControl.off, so parked fireballs do not share one spot.
offPos.x = GameControl.off - (Random.Range(1,100) * 5);
transform.position = offPos;        
g = 0;
}
}

else {
       
// The ray starts 1 unit above the fireball, so a hit under 1 means ground at or above its
// position.
bool hitGround = Physics.Raycast (transform.position + new Vector3(0,1f,0), Vector3.down , out hit);
    if ((hitGround) && (hit.distance < 1)) {
 
    sc.polar(hit.point.x + ((Random.Range(1,10) - 5) * 0.2f), hit.point.y + ((Random.Range(1,10) - 5) * 0.2f));
Vector3 offPos = transform.position;
offPos.x = GameControl.off - (Random.Range(1,100) * 5);
transform.position = offPos;
g = 0;
  }
   }
}
}


 public virtual void OnTriggerEnter (Collider other) 
 {
 if(other.gameObject.tag=="near")
   { 
mode = 0;
// Resetting g makes every activation start its fall from rest.
g = 0;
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
