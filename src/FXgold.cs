/*
 * Animates a gold pickup. It pops out with a random size, sideways drift and upward speed, then
 * falls, lands on floors and bounces off walls. It ends in one of two ways: it expires after about
 * three seconds, or it is collected when the player comes within 2 units. Both endings play the
 * sprite animation, double the scale and set mode to 1. After that, Update waits for the animation
 * to finish and parks the object at x = GameControl.off. When a "near" trigger enters, the random
 * values are drawn again and the pickup is enabled; when it leaves, the pickup is hidden, parked
 * and disabled.
 */
using UnityEngine;

[System.Serializable]
		
		public class FXgold : MonoBehaviour
	{

				private GameControl gc;
				private SystemManager sm;
				private float big = 1.0f;
				private float xr;
				private float g;
				private RaycastHit hit;
				private float wait;
				private GameObject newgoldrain;
				/// <summary>
				/// 0 while the pickup is moving and can be collected. 1 while the ending animation
				/// plays.
				/// </summary>
				private int mode;
				public PackedSprite sprite;
				private int flip = 1;
				private SoundControl sc;
				private GUIsprites gs;
				/// <summary>
				/// Number of frames before gravity resumes. It is set to 2 on landing and decreased
				/// by one every frame.
				/// </summary>
				private int gwait;

				public virtual void Start()
				{
								GameControl.sn[16] = 1;
								sc = GameObject.Find("SoundC").GetComponent<SoundControl>();
								gs = GameObject.Find("GUIgame").GetComponent<GUIsprites>();				
								sprite.RevertToStatic();
								sprite.Hide(true);
								enabled = false;
				}

				public virtual void Update()
				{
								if(GameControl.freeze == 0)
								{
												flip *= -1;
												gwait--;
												bool isWall;
												Vector3 pos;
												if(mode == 0)
												{
															// After a landing sets gwait to 2, gravity is
															// skipped for two frames. Note that g is added to y
															// each frame without scaling, while the change to g
															// itself is scaled by deltaTime.
															if(gwait < 0)	g -= 0.5f * Time.deltaTime;
															xr *= 0.99f;
															pos = transform.position;
															pos.x = transform.position.x + xr;
															transform.position = pos;
															pos = transform.position;
															pos.y = transform.position.y + g;
															transform.position = pos;
															pos = sprite.transform.position;
															pos.z = -0.5f;
															sprite.transform.position = pos;
															// While rising faster than 0.1, an upward ray
															// (-Vector3.down) with a hit within 2 stops the
															// rise. Otherwise, a floor hit within big + 0.5
															// snaps y to hit.point.y + big and stops the fall.
															if(g > 0.1f)
															{
																			if(flip == 1)
																			{
																				isWall = Physics.Raycast (transform.position, -Vector3.down, out hit);
																				if(isWall && hit.distance < 2 && g > 0)
																				g = 0;
																			}
															}
															else
															{
																				if(flip == 1)
																				{
																				isWall = Physics.Raycast (transform.position, Vector3.down, out hit);
																				if(isWall && hit.distance < big + 0.5f)
																				{
																					pos = transform.position;
																					pos.y = hit.point.y + big;
																					transform.position = pos;
																					gwait = 2;
																					g = 0;
																				}
																			}
															}
															// Wall rays run on the flip frames not used by the
															// floor rays. They start 0.5 above the centre and
															// point in the direction xr moves; a hit within 1
															// reverses the drift.
															if(xr < 0)
															{
																			if(flip == -1)
																			{
																			isWall = Physics.Raycast (transform.position + new Vector3(0,0.5f,0), -Vector3.right, out hit);
																			if(isWall && hit.distance < 1)
																			xr *= -1;	
																			}
															}
															else
															{
														
																			if(flip == -1)
																			{
																			isWall = Physics.Raycast (transform.position + new Vector3(0,0.5f,0), Vector3.right, out hit);
																			if(isWall && hit.distance < 1)
																			xr *= -1;							
																			}
															}

															// Expiry is checked before the pickup test, so once
															// wait has passed the gold can no longer be
															// collected.
															if(Time.realtimeSinceStartup > wait)
															{
																sprite.PlayAnim(0);
																big *= 2;
																transform.localScale = new Vector3(big,big,big);
																mode = 1;
															}	

															else if(Vector3.Distance(transform.position,new Vector3(GameControl.px,GameControl.py,0)) < 2)
															{	
																sc.sfx(16,transform.position.x,transform.position.y);
																// The score grows by big * 8, truncated to an
																// integer. For example, big = 0.75 adds 6.
																GameControl.score = (int)(GameControl.score + big * 8);		
																gs.Updatescore();	
																GameControl.goldcount ++;
																Debug.Log("gc.goldcount: "+GameControl.goldcount+",gc.diamondcount:"+GameControl.diamondcount+",gc.heartcount="+GameControl.heartcount);
																// Each test matches only one exact count, so each
																// achievement index is set once, on the pickup that
																// reaches that count.
																if(GameControl.goldcount == 250)			GameControl.saveachievement = 0;
																if(GameControl.goldcount == 750)			GameControl.saveachievement = 1;
																if(GameControl.goldcount == 1000)			GameControl.saveachievement = 2;
																sprite.PlayAnim(0);
																pos = sprite.transform.position;
																// z moves from -0.5 to 0.5 for the collect
																// animation. The expiry path keeps the -0.5 set
																// while moving.
																pos.z = 0.5f;
																sprite.transform.position = pos;
																big *= 2;
																transform.localScale = new Vector3(big,big,big);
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
													// Lifetime is 3 s plus a random float between -0.4
													// and 0.4, so the pickup expires 2.6 to 3.4 s after
													// entry.
													wait = Time.realtimeSinceStartup + 3 + Random.Range(-10f,10f) / 25;
													sprite.RevertToStatic();											
													// The integer form of Random.Range excludes its
													// maximum, so big is 0.5 to 0.975 and g below is
													// 0.25 to 0.45. The float drift xr is -0.2 to 0.2.
													big = Random.Range(20,40) * 0.025f;
													xr = Random.Range(-10f,10f) / 50;
													g = Random.Range(5,10) * 0.05f;
													transform.localScale = new Vector3(big,big,big);
													mode = 0;
													sprite.Hide(false);
													enabled = true;
										}
								
				}

				public virtual void OnTriggerExit(Collider other)
				{
										if(other.gameObject.tag == "near")
										{
													mode = 0;
													sprite.Hide(true);
													enabled = false;
													Vector3 pos = transform.position;
													pos.x = GameControl.off;
													transform.position = pos;
										}
								
				}		
	}
