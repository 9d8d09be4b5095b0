/*
 * Shows a sprite animation and plays it once when a "near" trigger enters, then parks the sprite
 * at x = GameControl.off when the animation ends. When the trigger leaves, the sprite is reverted,
 * hidden and parked, the object is disabled, and mode is reset so the next entry replays the
 * animation.
 */
using UnityEngine;

[System.Serializable]
		
		public class FXonce : MonoBehaviour
	{
				private GameControl gc;
				private int mode;
				public PackedSprite sprite;
				private float waitsome;
		
				public virtual void Start()
				{
								sprite.Hide(true);
								mode = 0;
								Vector3 pos = sprite.transform.position;
								pos.x = GameControl.off;
								sprite.transform.position = pos;	
								enabled = false;
				}

				public virtual void Update()
				{
								// The else belongs to the mode test, so both branches need freeze
								// to be 0. In mode 0 the animation restarts on the first active
								// frame and mode becomes 1.
								if(GameControl.freeze == 0)	if(mode == 0)		
								{
									sprite.Hide(false);
									sprite.PlayAnim(0);
									mode = 1;
								}
								else
								{
											// After the animation stops, only the sprite's
											// transform is parked, not this object's own
											// transform.
											if(sprite.IsAnimating() == false)
											{
												Vector3 pos = sprite.transform.position;
												pos.x = GameControl.off;
												sprite.transform.position = pos;	
											}
								}
				}

				public virtual void OnTriggerEnter(Collider other)
				{
										if(other.gameObject.tag == "near")
										{
											sprite.Hide(false);
											sprite.PlayAnim(0);											
											enabled = true;
										}
								
				}

				public virtual void OnTriggerExit(Collider other)
				{
										if(other.gameObject.tag == "near")
										{
											sprite.RevertToStatic();
											sprite.Hide(true);		
											mode = 0;
											Vector3 pos = sprite.transform.position;
											pos.x = GameControl.off;
											sprite.transform.position = pos;	
											enabled = false;
										}
								
				}		
	}
