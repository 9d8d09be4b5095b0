/*
 * Tests each trigger entry for the enemy tag; the matching branch is empty.
 */
using UnityEngine;

[AddComponentMenu(" Various/watercol ")]
public class watercol : MonoBehaviour
{
	void OnTriggerEnter (Collider other) {

	if(other.gameObject.tag=="enemy") {
	}
	}
}
