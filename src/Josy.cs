/*
 * Plays random sprite animations and clips every 3 to 4 seconds once the player comes within 25
 * units, plus one clip about 30 frames after GameControl.pholonisdead turns 1. It starts disabled
 * until a "near" trigger enables it.
 */
using System;
using UnityEngine;

[Serializable]
public class Josy : MonoBehaviour
{
	private GameControl gc;

	public PackedSprite sprite;

	public AudioClip[] audios;

	private float timer;

	private int ran;

	private int mode;

	public int lastone;

	private int wincrystal;

	private SoundControl sc;

	public Josy()
	{
		wincrystal = 1;
	}

	public virtual void Start()
	{
		sc = (SoundControl)GameObject.Find("SoundC").GetComponent(typeof(SoundControl));
		enabled = false;
	}

	public virtual void Update()
	{
		// wincrystal counts up from 1 each frame. At 30 it plays audios[4] and drops to 0, so that
		// clip plays only once.
		if (GameControl.pholonisdead == 1 && wincrystal > 0)
		{
			wincrystal++;
			if (wincrystal == 30)
			{
				wincrystal = 0;
				audio.PlayOneShot(audios[4]);
			}
		}
		if (Vector3.Distance(transform.position, new Vector3(GameControl.px, GameControl.py, 0f)) < 25f)
		{
			// mode latches at 1; nothing here sets it back.
			mode = 1;
		}
		if (mode != 1 || !(Time.realtimeSinceStartup > timer))
		{
			return;
		}
		timer = Time.realtimeSinceStartup + 2f + UnityEngine.Random.Range(1, 3);
		// Int Range excludes the top, so ran is 1 to 6.
		ran = UnityEngine.Random.Range(1, 7);
		// The first pick always takes this branch. ran 3 with lastone set plays nothing.
		if (ran < 3 || lastone == 0)
		{
			if (GameControl.pholonisdead == 0)
			{
				lastone = 1;
				sprite.PlayAnim(0);
				audio.PlayOneShot(audios[3]);
			}
		}
		else if (ran == 4)
		{
			sprite.PlayAnim(1);
			audio.PlayOneShot(audios[0]);
		}
		else if (ran == 5)
		{
			sprite.PlayAnim(1);
			audio.PlayOneShot(audios[1]);
		}
		else if (ran == 6)
		{
			sprite.PlayAnim(1);
			audio.PlayOneShot(audios[2]);
		}
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "near")
		{
			enabled = true;
		}
	}
}
