/*
 * Crystal sprite that stays hidden and idle until a collider tagged "near" enters its trigger. It
 * then floats off with random drift while fading, and it is hidden and parked at GameControl.off
 * when that collider leaves. OnTriggerEnter sets the motion and enables the component so Update
 * runs; OnTriggerExit disables it again.
 */
using UnityEngine;

[System.Serializable]
public class FXbonuscrystals : MonoBehaviour 
{
private GameControl gc;

private float xr;
private float g;
private int mode;

private float alpha = 1f;

public PackedSprite sprite;

public virtual void  Start (){
sprite.Hide(true);
enabled = false;
}


public virtual void  Update (){

  
  if(mode==1)
  {
   // g is a per-frame step that shrinks by 0.5 per second, so the rise slows and becomes a fall;
   // xr loses 0.5% each frame.
   g -= 0.5f * Time.deltaTime;
xr *= 0.995f;

Vector3 pos = transform.position;
pos.x += xr; 
pos.y += g;
transform.position = pos;
alpha *= 0.95f;
 // Starting from 2, alpha first drops below 1 on frame 14 (2 × 0.95^14 ≈ 0.98), and only from then
 // is the colour set.
 if(alpha < 1)
    sprite.SetColor(new Color(1,1,1,alpha));
   
    if(Vector3.Distance(transform.position, new Vector3(Camera.main.transform.position.x,Camera.main.transform.position.y,  transform.position.z)) > 15)
{
Vector3 offPos = transform.position;
offPos.x = GameControl.off; //far off screen
transform.position = offPos;
}
   

  }

}


 public virtual void OnTriggerEnter (Collider other) 
 {
 if(other.gameObject.tag=="near")
   {
sprite.PlayAnim(Random.Range(0,5));
xr = (Random.Range(-10f,10f) / 30);
// Random.Range with integers excludes its upper bound, so g runs 0.2 to 0.45.
g = (Random.Range(4,10) * 0.05f);
mode = 1;
sprite.Hide(false);
alpha = 2f; //won't draw immediately!

Vector3 spritePos = sprite.transform.position;
spritePos.z = Camera.main.transform.position.z + 0.5f; //ensures z-sorting over molecules
sprite.transform.position = spritePos;
    enabled = true;
   }
 }
 
 
  public virtual void OnTriggerExit (Collider other) 
  {
 if(other.gameObject.tag == "near")
  { 
mode = 0;
  sprite.Hide(true);
   enabled = false;
Vector3 pos = transform.position;
pos.x = GameControl.off; //far off screen
transform.position = pos;
  }
  }
}
