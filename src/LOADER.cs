/*
 * A level-loading screen. Start resets many GameControl static fields, lays out the chapter strip
 * and level labels, and picks one of two paths from GameControl.unlocked: when it is not 1 the
 * camera moves to x = -75 and the removeads panel is shown (showad), otherwise loading starts at
 * once (loadit). Each frame, Update fades the panel and the close button in, drives the hand
 * pointer through handanis via handin/handmode/handtime, and alternates the two blinking stars
 * through initblinki1/initblinki2. When showad turns false, the panel fades out, loadit is set,
 * the loading graphics fade in through fader, and GameControl.nextstep is loaded.
 */
using UnityEngine;

[System.Serializable]

public class LOADER : MonoBehaviour {

private GameControl gc;
public PackedSprite black;
public PackedSprite hand;
/// <summary>
/// handin sets the hand's fade direction; handmode is the handanis step (0 idle, 8 place, 9 move
/// in, 10 hold, 11 move out).
/// </summary>
private bool handin = false;
private float handalpha = 0;
private int handmode = 0;
private float handtime = 0;

public GameObject crystalsound;

public PackedSprite loading;
public PackedSprite ldot;
public PackedSprite levelleft;
public PackedSprite levelright;
public PackedSprite smok;
private float timer;

public RaycastHit hit;

public PackedSprite blinkistar1;
public PackedSprite blinkistar2;
public PackedSprite closeads;
public PackedSprite removeads;
private float fader;
private int i;
public string nextlevel = "";
public Camera cam;

public GameObject allscreens;

public PackedSprite[] chapters; 
public PackedSprite[] keychains; 
public PackedSprite[] headlines; 

private bool showad = false;
private bool loadit = false;
private float starttime;
private float removealpha = 0;
private float hover = 0;
private float closealpha = 0;
private float blinkialpha1 = 0;
private float blinkialpha2 = 0;
private float blinkitime = 0;
/// <summary>
/// Starts at -1, so the first flip in Update gives 1 and star one blinks first.
/// </summary>
private int blinkinum = -1;
private int showblinki1 = 0;
private int showblinki2 = 0;
private int blinkimode1 = 0;
private int blinkimode2 = 0;
private float rota1 = 0;
private float rota2 = 0;

private bool onetime = true;
private bool videoonce = true;


	public void Start(){

		GameControl.endadmob = true;

		GameControl.bonus = 0;

		// Shifts the whole strip by the negated world x of the current chapter, so a chapter at x
		// = 20 puts allscreens at x = -20.035.
		allscreens.transform.position = new Vector3(-chapters[GameControl.chapter].transform.position.x-0.035f, allscreens.transform.position.y, allscreens.transform.position.z);

		// Both loops assume keychains and chapters hold at least nine entries, and
		// GameControl.chapter must index inside chapters.
		for(i=0;i<9;i++) keychains[i].Hide(true);
			
			
		// The left label shows frame chapter+1 and the right label shows the level.
		levelleft.PlayAnim(GameControl.chapter+1);		
		levelright.PlayAnim(GameControl.level);	
		smok.SetColor(new Color(1,1,1,0));

		for(i=0;i<9;i++) chapters[i].Hide(true);		
		loading.PlayAnim(GameControl.language);
	
	
		headlines[GameControl.language].transform.position = new Vector3(headlines[GameControl.language].transform.position.x, 7.5f, headlines[GameControl.language].transform.position.z);
		headlines[GameControl.language].PlayAnim(GameControl.chapter);
	

		//reset stuff
		GameControl.freeze = 0;
		GameControl.isjumping = 0;
		GameControl.hover = 0;
		GameControl.fixy = 0;
		GameControl.selectmagic = -1;
		GameControl.paused = 0;
		GameControl.dead = 0;
		GameControl.isground = 1;
		GameControl.bubble = 0;	
		GameControl.contact = 0;
		GameControl.onenem = 0;
		GameControl.invultime = 0;
		GameControl.invul = 0;
		GameControl.cdir = 0;
		GameControl.respawnx = 0;
		GameControl.respawny = 0;
		GameControl.nextlevel = 0;
		GameControl.px = 0;
		GameControl.py = 0;
		GameControl.pushx = 0;
		GameControl.comingfromwin = 0;

		// The panel starts at half scale so that the easing in Update grows it toward about 1.
		removeads.transform.localScale = new Vector3(0.5f, removeads.transform.localScale.y, removeads.transform.localScale.z);
		removeads.transform.localScale = new Vector3(removeads.transform.localScale.x, 0.5f, removeads.transform.localScale.z);

		removeads.Hide(true);

		
		if(GameControl.language==1) removeads.PlayAnim(1);
		blinkistar1.Hide(true);
		blinkistar2.Hide(true);
		closeads.Hide(true);

		black.Hide(true);
		
		
		if(GameControl.unlocked!=1){
			GameControl.comingfrommain = false;
			cam.transform.position = new Vector3(-75, cam.transform.position.y, cam.transform.position.z);
			
			loadit = false;
			showad = true;
		}else{
			cam.transform.position = new Vector3(0, cam.transform.position.y, cam.transform.position.z);
			
			loadit = true;
			showad = false;
		}

		// The panel fade-in waits one real-time second after Start.
		starttime = Time.realtimeSinceStartup + 1;

	}
	
	public void initblinki1(){
		blinkialpha1 = 0;
		showblinki1 = 1;
		blinkimode1 = 0;
	}
	public void initblinki2(){
		blinkialpha2 = 0;
		showblinki2 = 1;
		blinkimode2 = 0;	
	}
	
	public void Update(){
		
		// videoonce limits the Vungle.playAd call to one per loader instance.
		if(GameControl.unlocked != 1 && VungleAndroid.isVideoAvailable() && videoonce == true){
			videoonce = false;
			Vungle.playAd(true, "player",  1);
		}
		
		       
		if(handin == true){ 
			hand.Hide(false); if(handalpha<1){ handalpha += 0.05f; hand.SetColor(new Color(1,1,1,handalpha));}		
		} else {                     if(handalpha>0){ handalpha -= 0.05f; hand.SetColor(new Color(1,1,1,handalpha));if(handalpha<=0) hand.Hide(true);}}
		if(handmode != 0) handanis();
		
		
	
		// A click acts on button release and only on the collider under the pointer, matched by
		// GameObject name.
		if(Physics.Raycast(Camera.main.ScreenPointToRay(new Vector3(Input.mousePosition.x,Input.mousePosition.y,0)),out hit)){
		if(Input.GetButtonUp("Fire1")){
			
			// Close responds only once closealpha has reached 1, so it can't be hit while it is
			// still fading in.
			if(closealpha >= 1 && hit.collider.gameObject.name=="closeads"){
				handin = false;
				handmode = 0;
				Debug.Log("clicked closeads");
				showad = false;
			}
			
			if(hit.collider.gameObject.name=="removeads"){
				handin = false;
				handmode = 0;
				Debug.Log("clicked removeads");
				GameControl.buybuttonispressed = true;
			}
		
		}}
		
		// If unlocked becomes 1 while the panel is up, this forces the loading path on the same
		// frame.
		if(GameControl.unlocked == 1){
			GameControl.endadmob = true;
			showad = false;
			loadit = true;
		}
		
		if(showad == true){
			
			if(Time.realtimeSinceStartup > starttime){
			// At 0.025 per frame the panel needs 40 frames to become opaque. At the halfway point
			// (20 frames) the hand starts and the sound plays, once only because of onetime.
			if(removealpha<1){
				removeads.Hide(false);
				removealpha += 0.025f;
				removeads.SetColor(new Color(1,1,1,removealpha));
				if(removealpha >= 0.5f && onetime == true){
					handin = true;
					handmode = 8;
					onetime = false;
					crystalsound.audio.Play();
				}
			}
			
			hover += Time.deltaTime;
				// Each frame closes a tenth of the gap to 1 + 0.01·sin(hover), so from 0.5 the
				// scale passes 0.98 after about 30 frames.
				removeads.transform.localScale = new Vector3(removeads.transform.localScale.x-(removeads.transform.localScale.x-(1+Mathf.Sin(hover)*0.01f))/10, removeads.transform.localScale.y, removeads.transform.localScale.z);
				removeads.transform.localScale = new Vector3(removeads.transform.localScale.x, removeads.transform.localScale.y-(removeads.transform.localScale.y-(1+Mathf.Sin(hover)*0.01f))/10, removeads.transform.localScale.z);
			// The hand's press at mode 9 sets the scale to 0.95, which holds back the close fade
			// until the easing brings it past 0.98 again.
			if(removeads.transform.localScale.x >0.98f){	
			if(closealpha<1){
				closealpha += 0.05f;
				closeads.Hide(false);
				closeads.SetColor(new Color(1,1,1,closealpha));
				if(closealpha>=1){
					Debug.Log("blinkitime");
					blinkitime = Time.realtimeSinceStartup + 0.25f;
				}
			}}
			// blinkitime stays 0 until the close button is opaque. After that the stars alternate:
			// star one 0.25 s later, star two 0.5 s after that, then 4 s until star one again.
			if(blinkitime != 0){
			
			if(Time.realtimeSinceStartup > blinkitime){
				blinkinum *= -1;
				if(blinkinum==1){
					initblinki1();
					blinkitime = Time.realtimeSinceStartup + 0.5f;
				}else{
					initblinki2();
					blinkitime = Time.realtimeSinceStartup + 4.0f;
				}
			}}
		
		
			 
			
			
		
		if(showblinki1==1){
			blinkistar1.Hide(false);
			// The spin rate follows the current alpha, reaching 30 degrees per second at full
			// alpha.
			rota1 += Time.deltaTime*blinkialpha1*30;	
			blinkistar1.transform.rotation = Quaternion.Euler(new Vector3(0,0,rota1));

		if(blinkimode1==0){
		if(blinkialpha1<1){			
			blinkialpha1 += 0.025f;
			blinkistar1.SetColor(new Color(1,1,1,blinkialpha1));
			blinkistar1.transform.localScale = new Vector3(blinkialpha1, blinkistar1.transform.localScale.y, blinkistar1.transform.localScale.z);
			blinkistar1.transform.localScale = new Vector3(blinkistar1.transform.localScale.x, blinkialpha1, blinkistar1.transform.localScale.z);
		}
		// The fade-in at 0.025 per frame crosses 0.9 after about 37 frames, and then the star
		// fades out.
		if(blinkialpha1> 0.9f) blinkimode1 = 1;
		}
		
		if(blinkimode1 != 0){if(blinkialpha1>0){
			blinkialpha1 -= 0.025f;
			blinkistar1.SetColor(new Color(1,1,1,blinkialpha1));
			blinkistar1.transform.localScale = new Vector3(blinkialpha1, blinkistar1.transform.localScale.y, blinkistar1.transform.localScale.z);
			blinkistar1.transform.localScale = new Vector3(blinkistar1.transform.localScale.x, blinkialpha1, blinkistar1.transform.localScale.z);
		}}
		
		}
		
		
			if(showblinki2==1){
				blinkistar2.Hide(false);
				rota2 += Time.deltaTime*blinkialpha2*30;	
				blinkistar2.transform.rotation = Quaternion.Euler(new Vector3(0,0,rota2));

		if(blinkimode2==0){
		if(blinkialpha2<1){			
			blinkialpha2 += 0.025f;
			blinkistar2.SetColor(new Color(1,1,1,blinkialpha2));
			blinkistar2.transform.localScale = new Vector3(blinkialpha2, blinkistar2.transform.localScale.y, blinkistar2.transform.localScale.z);
			blinkistar2.transform.localScale = new Vector3(blinkistar2.transform.localScale.x, blinkialpha2, blinkistar2.transform.localScale.z);
		}
		if(blinkialpha2> 0.9f) blinkimode2 = 1;
		}
			if(blinkimode2 != 0){
				if(blinkialpha2>0){
			blinkialpha2 -= 0.025f;
			blinkistar2.SetColor(new Color(1,1,1,blinkialpha2));
			// Star two shrinks toward 0.1 rather than 0 as it fades.
			blinkistar2.transform.localScale = new Vector3(0.1f+blinkialpha2, blinkistar2.transform.localScale.y, blinkistar2.transform.localScale.z);
			blinkistar2.transform.localScale = new Vector3(blinkistar2.transform.localScale.x, 0.1f+blinkialpha2, blinkistar2.transform.localScale.z);
		}}
		
		}
		
		
		
		
			}
	}else{

			
			// The panel is not showing here: stars hide, and the close button, panel alpha and
			// panel scale all decay.
			blinkistar1.Hide(true);
			blinkistar2.Hide(true);
						
		
		if(closealpha > 0){
				closealpha -= 0.05f;
				closeads.SetColor(new Color(1,1,1,closealpha));
		}

				removeads.transform.localScale = new Vector3(removeads.transform.localScale.x*0.99f, removeads.transform.localScale.y, removeads.transform.localScale.z);
				removeads.transform.localScale = new Vector3(removeads.transform.localScale.x, removeads.transform.localScale.y*0.99f, removeads.transform.localScale.z);
				
				if(removealpha > 0){
					removealpha -= 0.025f;
					removeads.SetColor(new Color(1,1,1,removealpha));
				}
				// On the unlocked path removealpha is already 0, so loading starts in the first
				// Update.
				if(removealpha <= 0) loadit = true;
		}
		
		if(loadit == true){
		
		
		chapters[GameControl.chapter].Hide(false);
		
		cam.transform.position = new Vector3(0, cam.transform.position.y, cam.transform.position.z);
		
		// The black overlay goes from opaque to clear as fader rises, unless the screen was
		// reached from the main menu.
		if(GameControl.comingfrommain == true) black.Hide(true); else {
			black.Hide(false);
			black.SetColor(new Color(1,1,1,1-fader));
		}
		
		// This check runs before the increment, so the scene loads on the frame after fader
		// reaches 1, and that earlier frame sets startadbmob. nextstep is cleared before LoadLevel
		// is called.
		if(fader >= 1){
			GameControl.comingfrommain = false;
			string lvl = GameControl.nextstep;
			GameControl.nextstep = "";
			Application.LoadLevel(lvl);
		}
		
		if(fader < 1){
			if(Time.realtimeSinceStartup > timer) timer = Time.realtimeSinceStartup + 0.010f;
					
			// At 0.025 per frame the fade-in takes 40 frames.
			fader += 0.025f;
			loading.SetColor(new Color(1,1,1,fader));
			smok.SetColor(new Color(1,1,1,fader));
			ldot.SetColor(new Color(1,1,1,fader));
			levelleft.SetColor(new Color(1,1,1,fader));
			levelright.SetColor(new Color(1,1,1,fader));
		}else{
		fader = 1;
		smok.SetColor(new Color(1,1,1,fader));
		loading.SetColor(new Color(1,1,1,fader));
		ldot.SetColor(new Color(1,1,1,fader));
		levelleft.SetColor(new Color(1,1,1,fader));
		levelright.SetColor(new Color(1,1,1,fader));
		GameControl.startadbmob = true;
		}
		}
		
	}
	
	public void handanis(){
		
		// Mode 8 pins the hand at its start point. handtime is 0 at first, so mode 9 begins in the
		// same call, because the blocks run in sequence.
		if(handmode == 8){
			hand.transform.position = new Vector3(-42,-7,-9.5f);
			if(Time.realtimeSinceStartup > handtime){
				handin = true;
				handmode = 9;
			}
		}
		
		if(handmode == 9){
			// Each frame moves x a thirtieth of the way toward -73 and y toward -7. From x = -42
			// the gap of 31 falls below 1 after about 101 frames.
			hand.transform.position = new Vector3(hand.transform.position.x - (hand.transform.position.x + 73) / 30, hand.transform.position.y, hand.transform.position.z);
			hand.transform.position = new Vector3(hand.transform.position.x, hand.transform.position.y - (hand.transform.position.y + 7) / 30, hand.transform.position.z);
		
			// In the window -74 < x < -72 the press animation plays, the panel is squashed to 0.95
			// and a 1.5-second hold starts.
			if(hand.transform.position.x > -74) if(hand.transform.position.x < -72){
				handtime = Time.realtimeSinceStartup + 1.50f;
				hand.PlayAnim("press");
				removeads.transform.localScale = new Vector3(0.95f, removeads.transform.localScale.y, removeads.transform.localScale.z);
				removeads.transform.localScale = new Vector3(removeads.transform.localScale.x, 0.95f, removeads.transform.localScale.z);
		
		
				handmode = 10;
			}
		
			
		}
		if(handmode == 10){		
			if(Time.realtimeSinceStartup > handtime){
				handmode = 11;
			}
		}
		
		if(handmode == 11){
			// The hand eases toward (-65, -17), moving x at 1/45 of the gap, so the gap of 8 falls
			// below 1 after about 93 frames.
			hand.transform.position = new Vector3(hand.transform.position.x - (hand.transform.position.x + 65) / 45, hand.transform.position.y, hand.transform.position.z);
			hand.transform.position = new Vector3(hand.transform.position.x, hand.transform.position.y - (hand.transform.position.y + 17) / 30, hand.transform.position.z);
		
			// Arrival clears handin, so Update fades the hand out and then hides it.
			if(hand.transform.position.x > -66) if(hand.transform.position.x < -64){
				handin = false;
				handmode = 0;
			}
		
			
		}
		
		
	
	
	}
	
	
}
