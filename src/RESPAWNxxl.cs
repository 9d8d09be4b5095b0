/*
 * Sets the shared GameControl.outside flag to 1 whenever a "trigger"-tagged collider leaves.
 */
using UnityEngine;

[System.Serializable]
public class RESPAWNxxl : MonoBehaviour {

private GameControl gc;

public void OnTriggerExit(Collider other) {
     if (other.gameObject.tag == "trigger") { 
		GameControl.outside = 1;
		}
}
}
