/*
 * A hazard that, once a "near" trigger enables it, bobs vertically around its starting y by rad
 * using the sine of accumulated unfrozen time. It costs a life when a collider tagged "trigger"
 * enters.
 */
using System;
using UnityEngine;

[Serializable]
public class eSpikes : MonoBehaviour
{
	public RaycastHit hit;

	private GameControl gc;

	public PackedSprite sprite;

	private int mode;

	private float sinus;

	private float starty;

	public float rad = 3f;

	public virtual void Start()
	{
		starty = base.transform.position.y;
		sprite.SetColor(GameControl.levelcol);
		enabled = false;
	}

	public virtual void Update()
	{
		if (GameControl.freeze == 0)
		{
			if (!sprite.IsAnimating())
			{
				sprite.PlayAnim(0);
			}
			// sinus advances only while unfrozen, so the motion pauses in place. One cycle lasts
			// 2π seconds; with rad 3, y ranges from starty - 3 to starty + 3.
			sinus += Time.deltaTime;
			base.transform.position = new Vector3(base.transform.position.x, starty + Mathf.Sin(sinus) * rad, base.transform.position.z);
		}
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "near")
		{
			sprite.PlayAnim(0);
			enabled = true;
		}
		if (GameControl.freeze != 0)
		{
			return;
		}
		if (other.gameObject.tag == "trigger")
		{
			GameControl.lifes--;
			if (GameControl.px < base.transform.position.x)
			{
				GameControl.cdir = -1;
			}
			else
			{
				GameControl.cdir = 1;
			}
			GameControl.contact = 1;
		}
		if (GameControl.messagedone[6] == 0 && GameControl.showmessage == 0)
		{
			GameControl.message = 6;
			GameControl.showmessage = 1;
		}
	}

	public virtual void OnTriggerExit(Collider other)
	{
		if (other.gameObject.tag == "near")
		{
			sprite.StopAnim();
			enabled = false;
		}
	}
}
