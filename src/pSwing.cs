/*
 * Drives a swinging platform. Update rocks it on a sine, plays a swish once per swing, and, while
 * the player rides it, writes a push target to GameControl.pushx. OnTriggerStay latches the rider
 * on, and exits release them; "near" contacts switch Update on and off.
 */
using UnityEngine;

[System.Serializable]
public class pSwing : MonoBehaviour {
public void Start () {
		GameControl.sn[48] = 1;
		sc = (SoundControl)GameObject.Find ("SoundC").GetComponent(typeof(SoundControl));
		sprite.SetColor(GameControl.levelcol);
		enabled = false;
}

public RaycastHit hit; 
private GameControl gc;
private float zrot;
private float posx;
private float waitsome;
public float sinus;
public PackedSprite sprite;
private int onit;
private int mode = 0;
public int swishsound;
private SoundControl sc;

public void Update () {
	if (GameControl.freeze == 0) {
		// The phase advances 0.75 rad per second, about 8.4 s per full swing. Only the
		// quaternion's raw z component is set, within ±0.25.
		sinus = sinus + Time.deltaTime * 0.75f;
		zrot = Mathf.Sin (sinus);
		Quaternion rotation = transform.rotation;
		rotation.z = zrot * 0.25f;
		transform.rotation = rotation;
		// The swish arms past ±0.9 and fires on return inside ±0.8, so it sounds once per pass
		// rather than every frame.
		if ((swishsound == 1) && (zrot > -0.8f) && (zrot < 0.8f)) {
			swishsound = 0;
			sc.sfx(48,transform.position.x,transform.position.y);
			}
		if ((zrot < -0.9f) || (zrot > 0.9f)) { swishsound = 1; }
				
	
		if ((GameControl.isjumping < 0) && (onit == 1)) {
		bool grounded = Physics.Raycast (new Vector3(GameControl.px,GameControl.py+0.5f,0),-Vector3.up, out hit); 
		if (grounded) {
		if (hit.distance < 3.5f) {
		if (hit.collider.gameObject.tag == "pSwing") {
		// Tilt slides the rider's offset along the platform, and pushx is that offset measured
		// from the sprite's current x.
		posx = posx + (GameControl.tilt * Time.deltaTime * 0.9f);
		GameControl.pushx = sprite.transform.position.x+posx;
		}
		}
		}
		}
		}

}

public void OnTriggerEnter (Collider other) {	
    if (other.gameObject.tag == "near") {
		enabled = true;	
	}
}
				
public void OnTriggerStay(Collider other) {
	if (GameControl.px > sprite.transform.position.x-6) {
	if (GameControl.px < sprite.transform.position.x+6) {
	if (other.gameObject.tag == "Player") { 
	bool grounded = Physics.Raycast (new Vector3(GameControl.px,GameControl.py,0),-Vector3.up, out hit); 
	    if (grounded) {
		if (hit.distance < 2.3f) {
		if (hit.collider.gameObject.tag == "pSwing") {
		if ((onit == 0) && (Mathf.Abs (GameControl.tilt) < 2)) {
		// The landing offset is 80% of the distance from the sprite, clamped to ±4: standing 5.5
		// to the right gives 4.4, which is kept at 4.
		posx = (GameControl.px-sprite.transform.position.x) * 0.8f;
		if (posx < -4) {posx = -4; }
		if (posx > 4) {posx = 4; }
		onit = 1;
		}
		}
		}
		}		
		}
		}
		}
		}					
								
public void OnTriggerExit(Collider other) {
    if (other.gameObject.tag == "Player") {
		posx = posx + (GameControl.tilt * Time.deltaTime);	
		onit = 0;
		}
	if (other.gameObject.tag == "near") {
		enabled = false;
		}	   
		
}
}
