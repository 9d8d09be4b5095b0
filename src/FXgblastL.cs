/*
 * Drives a blast that moves left and bounces. While enabled and GameControl.freeze is 0, it speeds
 * up to the left, follows a gravity arc that changes every frame and spins. It bounces off floors
 * until its bounce count runs out, a wall stops it, or it touches the player. When a "near"
 * trigger enters, the blast is shown and enabled. When that trigger leaves, its motion values are
 * reset, it is hidden, parked at x = GameControl.off and disabled, so every activation starts from
 * the same state. Start flags the same sn indices that it later passes to sc.sfx.
 */
using UnityEngine;

[System.Serializable]
		
		public class FXgblastL : MonoBehaviour
	{
				private GameControl gc;
				private int spin = 0;
				/// <summary>
				/// Vertical speed. The y position moves by minus g, so a negative g makes the blast
				/// rise. Start and OnTriggerExit replace these initial values with -0.25 and 5
				/// bumps.
				/// </summary>
				private float g = -6.0f;
				private int bumps = 3;
				/// <summary>
				/// 0 while flying. Any other value stops all motion until OnTriggerExit or a hit on
				/// the player sets it back to 0.
				/// </summary>
				private int mode;
				private float bspeed;
				private RaycastHit hit;
				public PackedSprite sprite;
				private int flip = 1;
				private SoundControl sc ;

				public virtual void Start()
				{
								GameControl.sn[14] = 1;
								GameControl.sn[67] = 1;
								GameControl.sn[4] = 1;
								GameControl.sn[7] = 1;

								sc = GameObject.Find("SoundC").GetComponent<SoundControl>();

								g = -0.25f;
								bumps = 5 ;
								bspeed = 0;
								sprite.Hide(true);
								Vector3 pos = transform.position;
								pos.x = GameControl.off;
								transform.position = pos;
								enabled = false;
				}

				public virtual void Update()
				{
								if(GameControl.freeze == 0)
								{
												// Switches between 1 and -1 each frame, so the wall
												// ray and the floor ray are cast on alternate frames
												// instead of both on every frame.
												flip *= -1;
												if(mode == 0)
												{
																Vector3 pos;
																sprite.Hide(false);
																// Speed starts at 0, grows by 0.5 per frame and
																// stops at 10, which it reaches after 20 frames.
																if(bspeed < 10)							bspeed += 0.5f;
																pos = transform.position;
																pos.x = transform.position.x  - bspeed * Time.deltaTime;
																transform.position = pos;
																pos = transform.position;
																pos.y = transform.position.y - g * Time.deltaTime;
																transform.position = pos;
																// Gravity grows by 0.5 every frame. Starting from
																// -0.25, the blast rises for one frame and then
																// falls faster each frame.
																g += 0.5f;

																spin += 10;
																transform.rotation =  Quaternion.Euler (new Vector3 (0, 0, spin));
																if(flip == 1)
																{
																				// If the blast is more than 30 units from the player
																				// it is parked, but mode stays 0.
																				if(Vector3.Distance(transform.position,new Vector3(GameControl.px,GameControl.py,0)) > 30)
																				{
																								pos = transform.position;
																								pos.x = GameControl.off;
																								transform.position = pos;
																				}
																				bool isWall = Physics.Raycast (transform.position + new Vector3(0, 0, 0), -Vector3.right, out hit);
																				// Ice within 2 units to the left is parked and the
																				// blast keeps going. Any other collider in that
																				// range ends the blast.
																				if(isWall && hit.distance < 2	)
																				{
																								if(hit.collider.tag == "ice")
																								{
																												pos = hit.collider.gameObject.transform.position;
																												pos.x = GameControl.off;
																												hit.collider.gameObject.transform.position = pos;
																								}
																								else
																								{
																												sc.sfx(14,transform.position.x,transform.position.y);
																												mode = 1;
																												pos = transform.position;
																												pos.x = GameControl.off;
																												transform.position = pos;
																								}
																				}
																}
																else
																{
																				// The ray starts 1 unit above the centre, so a hit
																				// distance below 1.5 means the floor is less than
																				// 0.5 below the centre.
																				bool isFloor = Physics.Raycast (transform.position + new Vector3(0, 1, 0),Vector3.down, out hit);
																				if(isFloor && hit.distance < 1.5f)
																				{
																								if(hit.collider.tag == "ice")
																								{
																												pos = hit.collider.gameObject.transform.position;
																												pos.x = GameControl.off;
																												hit.collider.gameObject.transform.position = pos;
																								}
																								// Lifting by 1.5 adds 1.5 to the next ray's
																								// distance, so the same floor cannot pass the < 1.5
																								// test again on the next check.
																								pos = transform.position;
																								pos.y = transform.position.y + 1.5f;
																								transform.position = pos;
																								sc.flame(transform.position.x,transform.position.y);
																								sc.sfx(4,transform.position.x,transform.position.y);
																								// Only bounces made while falling (g >= 0) are
																								// counted. Starting from 5, the sixth counted bounce
																								// brings bumps to -1 and ends the blast.
																								if(g >= 0)
																								{
																									bumps --;
																									if(bumps < 0)
																									{
																													mode = 1;
																													pos = transform.position;
																													pos.x = GameControl.off;
																													transform.position = pos;
																									}
																								}
																				// Reverses and halves the vertical speed. For
																				// example, g = 4 becomes -2, so each bounce starts
																				// upward at half the speed it landed with.
																				g = - g * 0.5f;
																				}												
																}

												}
								}
				}

				public virtual void OnTriggerEnter(Collider other)
				{
									if(other.gameObject.tag == "near")
									{
										sprite.Hide(false);
										enabled = true;
									}
									if(GameControl.freeze == 0)
									{
													if(other.gameObject.tag == "Player" )
													{
															// Sets the knock-back direction: -1 when the player
															// is to the left of the blast, 1 otherwise.
															if(other.gameObject.transform.position.x < transform.position.x)
															{
																				GameControl.cdir = -1;
															}
															else
															{
																				GameControl.cdir = 1;
															}
															sc.sfx(7,transform.position.x,transform.position.y);
															GameControl.contact = 1;
															GameControl.lifes --;
															mode = 0;
															sc.flame(transform.position.x,transform.position.y);
															sc.sfx(67,transform.position.x,transform.position.y);
															Vector3 pos = transform.position;
															pos.x = GameControl.off;
															transform.position = pos;
													}
									}
								
				}

				public virtual void OnTriggerExit(Collider other)
				{
										if(other.gameObject.tag == "near")
										{
														// Restores the values Start set, so the next entry
														// replays the same arc from a speed of zero.
														mode = 0;
														g = -0.25f;
														bumps = 5 ;
														sprite.Hide(true);
														bspeed = 0;
														Vector3 pos = transform.position;
														pos.x = GameControl.off;
														transform.position = pos;
														enabled = false;
										}

				}		
}
