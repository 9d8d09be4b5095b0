/*
 * Plays a short sprite effect that grows and fades while a "near" trigger keeps it enabled, then
 * parks it at x = GameControl.off once alpha falls below 0.1.
 */
using UnityEngine;

[System.Serializable]
		
		public class FXrebirth : MonoBehaviour
	{
				private GameControl gc;
				private float big = 1.0f;
				private float alpha = 1.0f;
				public PackedSprite sprite;

				public virtual void Start()
				{
							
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
												big *= 1.03f;
												// Starting from big = 1, fading begins on the fourth
												// frame (1.03^4 > 1.1). Alpha then drops below 0.1
												// after about 28 more frames, losing 8% per frame.
												if(big > 1.1f)					 	alpha *= 0.92f;
												transform.localScale = new Vector3(big,big,big);
												sprite.SetColor(new Color(1,1,1,alpha));
												if(alpha < 0.1f)
												{
																Vector3 pos = transform.position;
																pos.x = GameControl.off;
																transform.position = pos;
												}
												// The sprite is shown only after scale and colour
												// are applied, so it stays hidden, as OnTriggerEnter
												// left it, until the first frame of growth.
												sprite.Hide(false);
								}
				}

				public virtual void OnTriggerEnter(Collider other)
				{
										if(other.gameObject.tag == "near")
										{											
											sprite.Hide(true);
											// The tint is set while the sprite is hidden. Update's
											// SetColor then writes white with the current alpha.
											sprite.SetColor(GameControl.levelcol);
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
