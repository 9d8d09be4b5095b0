/*
 * Smoke puff that is parked at GameControl.off and idle until a collider tagged "near" enters. It
 * then rises, drifts, swells and fades in the level colour, and it is hidden and parked again when
 * that collider leaves.
 */
using UnityEngine;

[System.Serializable]
public class FXsmoke : MonoBehaviour 
{
private GameControl gc;

private float big = 1f;
private float xr;
private float g;

private float alpha = 1f;

public PackedSprite sprite;

public virtual void  Start (){
Vector3 pos = transform.position;
pos.x = GameControl.off; //far off screen
transform.position = pos;
enabled = false;
}


public virtual void  Update (){
sprite.Hide(false);
 g *= 0.99f;
xr *= 0.99f;
big *= 1.01f;
// Each frame both speeds lose 1%, scale grows 1% and alpha drops 5%. From 1, alpha passes under
// 0.02 after 77 frames, and the puff is then parked.
alpha *= 0.95f;

Vector3 pos = transform.position;
pos.x += xr * Time.deltaTime;
pos.y += g * Time.deltaTime;
transform.position = pos;
transform.localScale = new Vector3(big, big, big);
sprite.SetColor(new Color(GameControl.levelcol.r,GameControl.levelcol.g,GameControl.levelcol.b,alpha));
if(alpha < 0.02f)
{
Vector3 offPos = transform.position;
offPos.x = GameControl.off; //far off screen
transform.position = offPos;
}
}


 public virtual void OnTriggerEnter (Collider other) 
 {
 if(other.gameObject.tag=="near")
   { 
     sprite.SetColor(GameControl.levelcol);
// Integer Random.Range excludes its top, so g runs 1.9 to 5.1 and big 0.5 to 0.975.
g = (Random.Range(1,10)) * 0.4f + 1.5f;
 xr = (Random.Range(-10f,10f) / 10);
big = (Random.Range(20,40) * 0.025f);
 alpha = 1f;
    enabled = true;
   }
 }
 
 
  public virtual void OnTriggerExit (Collider other) 
  {
 if(other.gameObject.tag == "near")
  { 
  sprite.Hide(true);
Vector3 pos = transform.position;
pos.x = GameControl.off; //far off screen
transform.position = pos;
   enabled = false;
  }
  }
}
