/*
 * Plays an expanding blast. After a "near" trigger enables it, it grows 4% per frame and shakes
 * the view through GameControl.earthquakex and earthquakey while it is small. Once larger than 5
 * it fades, and it parks itself at x = GameControl.off when nearly transparent. While smaller than
 * 4, it causes damage for as long as a "trigger" collider stays inside it.
 */
using UnityEngine;

[System.Serializable]
		
		public class FXpholonBomb : MonoBehaviour
	{
				private GameControl gc;
				private float big = 1.0f;
				private float alpha = 1.0f;
				public PackedSprite sprite;
				public float shake = 0.5f;
				private SoundControl sc ;

				public virtual void Start()
				{
						GameControl.sn[34] = 1;
						sc = GameObject.Find("SoundC").GetComponent<SoundControl>();							
						big = 0.5f;
						alpha = 1.0f;
						Vector3 pos = transform.position;
						pos.z = -2;
						transform.position = pos;
						pos = transform.position;
						pos.x = GameControl.off;
						transform.position = pos;
						enabled = false;
				}

				
				public virtual void Update()
				{
								if(GameControl.freeze == 0)
								{
												sprite.Hide(false);
												// Starting from big = 1, it passes 4 after about 36
												// frames and 5 after about 42. After that, alpha
												// drops below 0.1 within 45 more frames.
												big *= 1.04f;
												if(big > 5)					 	alpha *= 0.95f;
												else
												{
																// Uses integer maths: 1..9 minus 5 gives -4..4,
																// which is halved with truncation to -2..2 and then
																// scaled by shake. The shake value shrinks by 7% per
																// frame.
																GameControl.earthquakex = (Random.Range(1,10)-5)/2 * shake;
																GameControl.earthquakey = (Random.Range(1,10)-5)/2 * shake;
																shake *= 0.93f;
												}
												transform.localScale = new Vector3(big,big,big);
												sprite.SetColor(new Color(1,1,1,alpha));
												if(alpha < 0.1f)
												{
																Vector3 pos = transform.position;
																pos.x = GameControl.off;
																transform.position = pos;
												}
								}
				}


				public virtual void OnTriggerStay(Collider other)
				{
										// Runs on every physics step of overlap, so lifes keeps
										// dropping while the collider stays inside before big
										// reaches 4.
										if(other.gameObject.tag == "trigger")	if(big < 4)
										{
											sc.sfx(34,transform.position.x,transform.position.y);									
											GameControl.lifes --;
											if(GameControl.px < transform.position.x)
											{
															// Knock-back of 6, pointing away from the blast's x
															// position.
															GameControl.cdir = -6;
											}
											else
											{
															GameControl.cdir = 6;
											}
											GameControl.contact = 1;
										}
								
				}

				public virtual void OnTriggerEnter(Collider other)
				{
										if(other.gameObject.tag == "near")
										{
											sprite.Hide(false);
											sprite.PlayAnim(0);	
											audio.Play();										
											// Resets size, fade and shake so each entry replays
											// the full blast. This replaces the big value of 0.5
											// set in Start.
											shake = 0.5f;
											big = 1;
											alpha = 1;
											enabled = true;
										}
								
				}


				public virtual void OnTriggerExit(Collider other)
				{
										if(other.gameObject.tag == "near")
										{
											sprite.Hide(true);		
											Vector3 pos = transform.position;
											pos.x = GameControl.off;
											transform.position = pos;
											enabled = false;
										}
								
				}		
	}
