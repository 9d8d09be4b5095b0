/*
 * Moves a blast left at 12 units per second once a "near" trigger enables it. The blast ends when
 * it meets a wall within 1 unit, passes 30 units to the left of the player, or hits the player. It
 * then plays its animation and, when the animation finishes, parks at x = GameControl.off. Start
 * parks and hides it until the first entry.
 */
using UnityEngine;

[System.Serializable]
		
		public class FXslugBlastL : MonoBehaviour
	{
				private GameControl gc;
				private RaycastHit hit;
				private int mode;
				public PackedSprite sprite;
				private int flip = 1;

				public virtual void Start()
				{
								sprite.RevertToStatic();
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
								Vector3 pos;
								if(mode == 0)
								{
												// flip only changes while the blast is moving, so
												// the wall ray runs on every other moving frame.
												flip *= -1;
												pos = transform.position;
												pos.x = transform.position.x  - 12 * Time.deltaTime;
												transform.position = pos;
												if(flip == 1)
												{									
													bool isWall = Physics.Raycast (transform.position, -Vector3.right, out hit);
													if((isWall && hit.distance < 1) || transform.position.x < GameControl.px - 30)
													{			
																		sprite.PlayAnim(0);
																		mode = 1;
													}
												}
												// Hit box around the player: x within 2 units on
												// either side, y from 2 below to 1 above. A hit
												// costs one life and pushes the player left.
												if(transform.position.x > GameControl.px - 2)		if(transform.position.x < GameControl.px + 2)		if(transform.position.y > GameControl.py - 2)		if(transform.position.y < GameControl.py + 1)
												{
																		GameControl.lifes --;
																		GameControl.cdir = -1;
																		GameControl.contact = 1;																			
																		sprite.PlayAnim(0);
																		// Setting mode to 1 stops further hits and movement
																		// until OnTriggerExit or a new entry sets mode back
																		// to 0.
																		mode = 1;									
												}
								}
								else
								{
												if(sprite.IsAnimating() == false)
												{
													pos = transform.position;
													pos.x = GameControl.off;
													transform.position = pos;
												}
								}
								}
	
				}

				public virtual void OnTriggerEnter(Collider other)
				{
										if(other.gameObject.tag == "near")
										{
												mode = 0;
												sprite.Hide(false);
												enabled = true;
										}
				}

				public virtual void OnTriggerExit(Collider other)
				{
										if(other.gameObject.tag == "near")
										{
													// Exit leaves the position unchanged. Only Start and
													// the end of the animation park the blast.
													mode = 0;
													sprite.RevertToStatic();
													sprite.Hide(true);
													enabled = false;
										}
				}		

	}
