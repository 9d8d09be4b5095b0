/*
 * Moves the box to the x coordinate GameControl.off at Start, on a fire, fireball or ball hit, and
 * when a near-tagged collider leaves; a hit also plays smoke and sound effect 37 and moves
 * fireballs the same way.
 */
using UnityEngine;

[AddComponentMenu(" Various/theBox ")]
[RequireComponent(typeof(SoundControl))]
[ExecuteInEditMode]
public class theBox : MonoBehaviour
{
	GameControl gc;
	float timer;
	float lastposx;
	SoundControl sc;

	void Start () {
		GameControl.sn[37]=1;
		sc=GameObject.Find("SoundC").GetComponent<SoundControl>();
		Vector3 pos=transform.position;
		pos.x=GameControl.off;
		transform.position=pos;
	}
	void OnTriggerEnter (Collider other) {
	if(other.gameObject.tag=="near") {
	    timer=2;
	    this.enabled=true;
	                }

	if(other.gameObject.tag=="fire" || other.gameObject.tag=="fireball" || other.gameObject.tag=="ball") {
		if(other.gameObject.tag=="fireball") {
		Vector3 otherPos=other.gameObject.transform.position;
		otherPos.x=GameControl.off;
		other.gameObject.transform.position=otherPos; }

		// Effects are played before the move, so they appear where the box was hit.
		sc.fxsmoke(transform.position.x,transform.position.y);
		sc.sfx(37,transform.position.x,transform.position.y);
		Vector3 pos=transform.position;
		pos.x=GameControl.off;
		transform.position=pos;
		}
	}
	void OnTriggerExit (Collider other) {
	if(other.gameObject.tag=="near") {
	    Vector3 pos=transform.position;
	    pos.x=GameControl.off;
	    transform.position=pos;
	    this.enabled=false;
		        }
	}
}
