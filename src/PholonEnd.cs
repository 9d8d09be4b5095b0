/*
 * Plays a one-shot burst effect. When a "near" collider enters, four sprites animate and a sound
 * plays; then Update grows the object, shakes the shared earthquake offsets, fades it and finally
 * deactivates it. Start parks it at z -2 and x GameControl.off with Update switched off.
 */
using UnityEngine;

[System.Serializable]
public class PholonEnd : MonoBehaviour {
private GameControl gc;
private float big = 1;
private float alpha = 1;
public PackedSprite sprite1;
public PackedSprite sprite2;
public PackedSprite sprite3;
public PackedSprite sprite4;
public float shake = 0.5f;
private SoundControl sc;

public void Start () {
		sc = (SoundControl)GameObject.Find ("SoundC").GetComponent(typeof(SoundControl));
	big = 0.5f;
	alpha = 1;
	Vector3 pos = transform.position;
	pos.z = -2;
	transform.position = pos;
	pos = transform.position;
	pos.x = GameControl.off;
	transform.position = pos;
	enabled = false;
}
public void Update () {
if (GameControl.freeze == 0) {
sprite1.Hide (false);
sprite2.Hide (false);
sprite3.Hide (false);
sprite4.Hide (false);
	// Growth from 0.5 by 1.2 per frame passes 8 after 16 frames (0.5·1.2^16 ≈ 9.2). Those frames
	// shake; later frames fade.
	big = big * 1.2f;
	if (big > 8) {
		alpha = alpha * 0.95f;
	}else{
	// Random.Range(1,10) returns integers 1 to 9, so the integer division yields -2 to 2 before
	// scaling by shake, which decays by 0.93 each frame.
	GameControl.earthquakex = ((Random.Range (1,10)-5)/2)*shake;
	GameControl.earthquakey = ((Random.Range (1,10)-5)/2)*shake;
	shake = shake*0.93f;
	}
transform.localScale = new Vector3 (big,big,big);
sprite1.SetColor (new Color (1,1,1,alpha));
sprite2.SetColor (new Color (1,1,1,alpha));
sprite3.SetColor (new Color (1,1,1,alpha));
sprite4.SetColor (new Color (1,1,1,alpha));
// At 0.95 per frame, alpha falls below 0.1 after 45 fading frames, and then the whole object is
// deactivated.
if (alpha < 0.1f) { sprite1.Hide (true);
sprite2.Hide (true);
sprite3.Hide (true);
sprite4.Hide (true);
gameObject.active = false; }
}
}

public void OnTriggerEnter (Collider other) {
    if (other.gameObject.tag == "near") {
    	sprite1.PlayAnim (0);
    	sprite2.PlayAnim (0);
    	sprite3.PlayAnim (0);
    	sprite4.PlayAnim (0);
   		audio.Play();
    	shake = 1;
    	big = 0.5f;
    	alpha = 1;
		enabled = true;	
	}
}
public void OnTriggerExit(Collider other) {
    if (other.gameObject.tag == "near") {
    	sprite1.Hide (true);
    	sprite2.Hide (true);
    	sprite3.Hide (true);
    	sprite4.Hide (true);
		enabled = false;
		}	   
}
}
