/*
 * Runs a blob that is thrown upward and ends in a splash. It starts hidden and disabled at x =
 * GameControl.off. A "near" trigger shows it and enables Update with a 5-second limit. In mode 0
 * it flies under its own g, and ground contact, the time limit or coming within 2 of the player
 * switches it to mode 1, which doubles its scale and plays animation 0.
 */
using UnityEngine;

public class eMagma : MonoBehaviour {
	private GameControl gc;
	private float big=1;
	public PackedSprite sprite;
	private float xr;
	private float g;
	private RaycastHit hit;
	private float wait;
	private float lastcoly;
	private int mode;
	private float zrot;
	private int raywait=10;
	public GameObject fxgoldrain;
	public GameObject newgoldrain;
	
	SoundControl sc;
	public void Start () {
		sc=(SoundControl)GameObject.Find("SoundC").GetComponent(typeof(SoundControl));
		GameControl.sn[37]=1;
		// Int Random.Range excludes the upper bound, so big is 0.5 to 0.975 and g is 7.5 to 13.5.
		big=Random.Range(20,40)*0.025f;
		xr=Random.Range(-10f,10f)/50;
		g=Random.Range(5,10)*1.5f;
		transform.localScale=new Vector3(big,big,big);
		wait=Time.realtimeSinceStartup+5;
		sprite.RevertToStatic();
		sprite.Hide(true);
		Vector3 pos=transform.position; pos.x=GameControl.off; transform.position=pos;
		enabled=false;
	}
	
	public void Update () {
		if (GameControl.freeze==0)
		{
			Vector3 pos;
			if (mode==0)
			{
				raywait--;
				sprite.Hide(false);
				g-=14*Time.deltaTime;
				// g drops 14 per second, so the blob rises and then falls. xr is added each frame
				// and shrinks by 1% each frame.
				xr*=0.99f;
				pos=transform.position; pos.x+=xr; transform.position=pos;
				pos=transform.position; pos.y+=g*Time.deltaTime; transform.position=pos;
				pos=transform.position; pos.z=0; transform.position=pos;

				// The ground is probed only while falling: first after about 11 frames, then every
				// fourth frame. A hit within big+0.75 of a point 1 unit up counts as landing.
				if (raywait<0 && g<0.1f)
				{
					raywait=3;
					bool hitGround=Physics.Raycast(transform.position+new Vector3(0,1,0),Vector3.down,out hit);
					if (hitGround && hit.distance<big+0.75f)
					{
						mode=1;
						big*=2;
						sprite.transform.localScale=new Vector3(big,big,big);
						sprite.PlayAnim(0);
					}
				}
				if (Time.realtimeSinceStartup>wait)
				{
					mode=1;
					big*=2;
					sprite.transform.localScale=new Vector3(big,big,big);
					sprite.PlayAnim(0);
				}
				if (Vector3.Distance(transform.position,new Vector3(GameControl.px,GameControl.py,0))<2)
				{
					sc.sfx(37,transform.position.x,transform.position.y);
					GameControl.lifes--;
					if (GameControl.px<transform.position.x)GameControl.cdir=-1;
					else GameControl.cdir=1;
					GameControl.contact=1;
					mode=1;
					big*=2;
					sprite.transform.localScale=new Vector3(big,big,big);
					sprite.PlayAnim(0);
				}
			}
			else
			{
				// Once the splash animation ends, the blob is parked at GameControl.off.
				if (!sprite.IsAnimating()){pos=transform.position; pos.x=GameControl.off; transform.position=pos;}
			}
		}		
	}
	public void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.tag=="near")
		{
			wait=Time.realtimeSinceStartup+5;
			mode=0;
			sprite.Hide(false);
			enabled=true;
		}
	}
	public void OnTriggerExit (Collider other)
	{
		if (other.gameObject.tag=="near")
		{
			mode=0;
			// The launch values are rerolled so the next approach gives a new arc.
			big=Random.Range(20,40)*0.025f;
			xr=Random.Range(-10f,10f)/50;
			g=Random.Range(5,10)*1.5f;
			transform.localScale=new Vector3(big,big,big);
			lastcoly=0;
			sprite.RevertToStatic();
			sprite.Hide(true);
			enabled=false;
			Vector3 pos=transform.position; pos.x=GameControl.off; transform.position=pos;
		}
	}
}
