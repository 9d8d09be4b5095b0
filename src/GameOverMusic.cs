/*
 * Plays one of two clips on start, chosen by GameControl.comingfromwin, then fades the volume out
 * once GameControl.fad is 1.
 */
using System;
using UnityEngine;

[Serializable]
public class GameOverMusic : MonoBehaviour
{
	private GameControl gc;

	public AudioSource source;

	public AudioClip[] audios;

	private float vol;

	public GameOverMusic()
	{
		vol = 1f;
	}

	public virtual void Start()
	{
		GameControl.fad = 0;
		if (GameControl.comingfromwin == 1)
		{
			source.PlayOneShot(audios[1]);
		}
		else
		{
			source.PlayOneShot(audios[0]);
		}
	}

	public virtual void Update()
	{
		if (GameControl.fad == 1 && !(vol <= 0f))
		{
			// At 0.05 per frame, full volume fades out in about 20 frames.
			vol -= 0.05f;
			source.volume = vol;
		}
	}
}
