/*
 * Makes a solid collider harmful. On a physics collision with a "Player"-tagged object while
 * GameControl.freeze is 0, it calls sc.sfx, costs a life, points cdir away from itself, and
 * requests message 6 if that message is not done and no message is showing.
 */
using UnityEngine;

[System.Serializable]
public class eSkelet : MonoBehaviour {

	//PRIVATE

	private GameControl gc;
	
	private SoundControl sc;
		
	public virtual void Start () {
		GameControl.sn[85]=1;
		sc = (SoundControl) GameObject.Find("SoundC").GetComponent(typeof(SoundControl));
	}
	
	public virtual void OnCollisionEnter(Collision collision) {
		//Detects a collision with the player.
		if(GameControl.freeze == 0 && collision.gameObject.tag == "Player") {
			sc.sfx(85 , transform.position.x , transform.position.y);
			GameControl.lifes--;
			if(GameControl.px > transform.position.x) {
				GameControl.cdir = 2;
			}
			if(GameControl.px < transform.position.x) {
				GameControl.cdir = -2;
			}
			GameControl.contact = 1;
			if(GameControl.messagedone[6]==0 && GameControl.showmessage == 0) {
				GameControl.message = 6;
				GameControl.showmessage = 1;
			}
		}
	}
}
