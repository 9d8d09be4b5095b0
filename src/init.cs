using UnityEngine;

[RequireComponent(typeof(GameControl))]
[AddComponentMenu(" Control/init ")]
public class init : MonoBehaviour
{
	GameControl gc;
	float respawnx;
	float respawny;

	void LateUpdate () {
	// doing it here because it is not certain which objects will be started first, so can't do it in the "start" of one of them
		GameControl.dead=0;
		GameControl.freeze=0;
		GameControl.nextlevel=0;
		respawnx=0;
		respawny=0;
		enabled=false;
	}
}
