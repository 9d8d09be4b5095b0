/*
 * A pooled effect that shows its sprite, grows every frame and fades out, then moves to x =
 * GameControl.off minus a random offset. Unity still sends trigger messages to a disabled
 * component, so an object tagged near entering the trigger can reset the effect and switch Update
 * back on, and leaving it hides the effect again.
 */
using UnityEngine;

[System.Serializable]
public class FXball : MonoBehaviour {

	private GameControl gc;
	public PackedSprite sprite;
	private float big = 1;
	private float alpha = 1;

	public void Start () {
		big = 2;
		alpha = 1;
		SetX(GameControl.off);
		this.enabled = false;
	}

	public void Update () {
		if (GameControl.freeze == 0) {
			sprite.Hide(false);
			// Growth and fade are per frame, not per second. Starting from 2, the scale first
			// passes 2.5 on the fourth frame (2 × 1.075⁴ ≈ 2.67), and alpha then drops below 0.01
			// after 21 more frames.
			big *= 1.075f;
			if (big > 2.5f)
				alpha *= 0.8f;
			transform.localScale = new Vector3(big, big, big);
			sprite.SetColor(new Color(1, 1, 1, alpha));
			// Integer Random.Range excludes 100, so the offset subtracted from GameControl.off is
			// 5 to 495 in steps of 5.
			if (alpha < 0.01f)
				SetX(GameControl.off - Random.Range(1, 100) * 5);
		}
	}

	public void OnTriggerEnter (Collider other) {
		if (other.gameObject.tag == "near") {
			sprite.SetColor(GameControl.levelcol);
			big = 2;
			alpha = 1;
			this.enabled = true;
		}
	}

	public void OnTriggerExit (Collider other) {
		if (other.gameObject.tag == "near") {
			sprite.Hide(true);
			SetX(GameControl.off - Random.Range(1, 100) * 5);
			this.enabled = false;
		}
	}

	private void SetX (float x) {
		Vector3 pos = transform.position;
		pos.x = x;
		transform.position = pos;
	}
}
