/*
 * Sways a lava object sideways. At random intervals it also fires a sound and smoke at a random x
 * across this object's width. It does this only while a "near" trigger keeps it enabled.
 */
using UnityEngine;

[System.Serializable]
		
		public class FXlavaFlow : MonoBehaviour
	{
								private GameControl gc;
								private float sinus;
								public GameObject lava;
								public float timer;				//uchovava posledne cislo casu		
								private float posi;
								private SoundControl sc ;

								public virtual void Start()
								{
										GameControl.sn[88] = 1;
										sc = GameObject.Find("SoundC").GetComponent<SoundControl>();
										enabled = false;
								}
				
				public virtual void Update()
				{
								if(GameControl.freeze == 0)
								{
												// magmasin is static and every enabled instance adds
												// its own deltaTime. The lava's x is set absolutely
												// (not as an offset) to the sine of that shared
												// value, between -0.5 and 0.5.
												GameControl.magmasin += Time.deltaTime;
												Vector3 pos = lava.transform.position;
												pos.x = Mathf.Sin(GameControl.magmasin) * .5f;
												lava.transform.position = pos;


												if(Time.realtimeSinceStartup > timer)
												{
																// The next burst comes 0.25 to 2.25 s later, because
																// the integer Random.Range gives 1 to 9.
																timer = Time.realtimeSinceStartup + Random.Range(1,10) * 0.25f;
																// Picks a float from 1 to width - 2 and then shifts
																// it by half of width - 2. For example, a width of
																// 10 gives an offset from -3 to 4.
																posi = Random.Range(1,transform.localScale.x-2) - (transform.localScale.x-2)/2;			//nahodna pozicia pre particly ohne
																sc.sfx(88,transform.position.x+posi ,transform.position.y );
																sc.fxsmoke(transform.position.x+posi ,transform.position.y );
																
												}
								}
				}

				public virtual void OnTriggerExit(Collider other)
				{
										if(other.gameObject.tag == "near")			enabled = false;		
								
				}

				public virtual void OnTriggerEnter(Collider other)
				{

										if(other.gameObject.tag == "near")			enabled = true;						
				}		
}
