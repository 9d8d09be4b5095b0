/*
 * Runs the title scene: the main menu, chapter picker, options, language, controls, story,
 * instructions and high-score screens all sit at fixed spots in one world, and the main camera
 * moves between them. Update raycasts each click, and detectinputs routes it by the shared
 * GameControl.viewmode. Each handler sets a camera target (ctx, cty) and fadetoblack = -1. Update
 * then raises the blackfade overlay, jumps the camera while the screen is covered and lowers the
 * overlay again; the same chain finishes language reloads and link opening. Promo and news banners
 * appear with a scripted pointer demo (handanis), and the news banner's texture comes from an
 * asset bundle fetched by the checknewsbanner coroutine. Starting a chapter resets GameControl's
 * run state, fades the picker out in levelscreens and loads the loader scene with the stage name
 * in GameControl.nextstep.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class MainMenu : MonoBehaviour {
	private GameControl gc;
	private SystemManager sm;
	/// <summary>
	/// Pointer sprite moved by handanis; while handin is true Update raises its alpha by 0.05 per
	/// frame, and while false lowers it and hides it at zero, so a full fade takes 20 frames.
	/// </summary>
	public PackedSprite hand;
	private bool handin = false;
	private float handalpha = 0.0f;
	/// <summary>
	/// Step of the pointer demo: 0 idle, 1 to 6 the promo-banner demo, 8 to 11 the news-banner
	/// demo; Update calls handanis only while this is nonzero.
	/// </summary>
	private int handmode = 0;
	/// <summary>
	/// Realtime moment after which the current waiting step of the demo may move on.
	/// </summary>
	private float handtime = 0.0f;
	public GameObject newscontainer;
	public GameObject newsbanner;
	public PackedSprite closenews;
	public PackedSprite newsbrown;
	/// <summary>
	/// Frame countdown started at 50 when the promo banner is closed; on reaching zero the banner
	/// container is parked at x -300 wherever its slide-out stands.
	/// </summary>
	private int removeincase = 0; 
	/// <summary>
	/// Result of the latest click raycast in Update, read by detectinputs through the hit
	/// collider's name.
	/// </summary>
	public RaycastHit hit;
	/// <summary>
	/// Clip indexes as used below: 0 forward navigation, 1 a refused press, 2 going back, 3 toggles
	/// and chapter arrows, 4 main-menu and banner buttons.
	/// </summary>
	public AudioClip[] audios;
	public GameObject source;

	public PackedSprite sendafriend;
	public PackedSprite moregames;

	public GameObject bannercontainer;
	public PackedSprite bannerbrown;
	public PackedSprite banner1;
	public PackedSprite banner2;
	public PackedSprite close;
	public PackedSprite bannerhead;

	public GameObject highscores;
	public GameObject headline;
	public GameObject gcscores;
	public GameObject gcachievements;

	public PackedSprite paspertoutleft;
	public PackedSprite paspertoutright;

	public PackedSprite blackfade;
	/// <summary>
	/// Overlay state: -1 raises bfalpha toward 1 to cover the screen, 1 lowers it to 0 to reveal, 0
	/// leaves it hidden. It starts at 1 so the scene opens with a reveal.
	/// </summary>
	private int fadetoblack = 1;
	private float slow = 0.0f;
	/// <summary>
	/// Overlay alpha, moved in steps of 0.05, so one full cover or reveal takes 20 steps.
	/// </summary>
	private float bfalpha = 1.0f;
	/// <summary>
	/// Follow-up run when a cover completes: 1 becomes 2, and 2 loads the scene for
	/// GameControl.language on the next Update; 3 saves and opens a link for the current language;
	/// 0 means none.
	/// </summary>
	private int reload = 0;

	/// <summary>
	/// Chooses the overlay look: 0 plays the first animation variants, including the widening
	/// reveal; 1 plays the later variant. It becomes 1 after a reveal finishes, and several buttons
	/// set it back to 0.
	/// </summary>
	private int papyrus = 0;

	public PackedSprite[] chapter;
	public PackedSprite[] keychain;
	
	public PackedSprite hint;
	public PackedSprite icontrol;
			
	/// <summary>
	/// Chapter index shown in the picker, kept between 0 and maxlevels by the arrow handlers.
	/// </summary>
	private int selectchapter = 0;
	private float zoom = 0.5f;
	private float zoomx = 0.0f;
	private float zoomy = 0.0f;
	private float aleft = 0.0f;
	private float aright = 0.0f;
	private float sinus = 0.0f;
	/// <summary>
	/// Picker fade level; with fade -1 it rises and fades the chapter art in, with fade 1 it falls
	/// and fades the controls out, and during a start the scene changes when it reaches 0.
	/// </summary>
	private float fader = 0f;
	private int fade = -1;
	private float wait = 0f;
	/// <summary>
	/// Heading fade direction: 1 fades the chapter title out after an arrow press, -1 fades it in
	/// once the strip has nearly arrived.
	/// </summary>
	private int headfade = -1;
	private float headfader = 0f;
	private float headwait = 0f;
	public PackedSprite selectleft;
	public PackedSprite selectright;
	public GameObject allscreens;		//give the parent for this instance!
	
	/// <summary>
	/// Becomes STARTGAME once a chapter start is accepted; from then on clicks are ignored and the
	/// right arrow stops pulsing.
	/// </summary>
	private string nextstep = string.Empty;
	
	public PackedSprite playstage;
	/// <summary>
	/// lockalpha and playalpha hold the last alpha written to the lock and play icons, so
	/// levelscreens can tell whether those icons still need fading.
	/// </summary>
	private float playalpha = 0.0f;
	public PackedSprite locked;
	private float lockalpha = 0.0f;
	
	/// <summary>
	/// Lock state of the chapter left by the last arrow press; the lock and play icons fade with
	/// the heading only when it differs from the new chapter's state.
	/// </summary>
	private int oldlocked = -1;
	/// <summary>
	/// camx and camy hold where the camera is; ctx and cty hold where the next screen lies. The
	/// camera follows the target except while the overlay is rising, so the jump stays hidden.
	/// </summary>
	private float camx = -10f;
	private float camy = -25f;
	private float ctx = -10f;
	private float cty = -25f;
	private int lastpress = 0;
	
	public PackedSprite Oback;

	public PackedSprite arcade; 
	public PackedSprite balance; 
	public PackedSprite blinky; 
	
	public PackedSprite stages; 

	public PackedSprite input2;
	public PackedSprite input3;

	/// <summary>
	/// Loop counter shared by Updatekeychains and Updatehighscore, so neither may run inside the
	/// other's loop.
	/// </summary>
	private int i = 0;
	
	/// <summary>
	/// One pair per high-score row: 15 glyph sprites for the name and 5 digit sprites for the
	/// score, filled by Updatehighscore.
	/// </summary>
	public PackedSprite[] hsnam0;
	public PackedSprite[] hscore0;
	public PackedSprite[] hsnam1;
	public PackedSprite[] hscore1;
	public PackedSprite[] hsnam2;
	public PackedSprite[] hscore2;
	public PackedSprite[] hsnam3;
	public PackedSprite[] hscore3;
	public PackedSprite[] hsnam4;
	public PackedSprite[] hscore4;
	private string cn = string.Empty;
	
	public PackedSprite xback;
	
	/// <summary>
	/// Highest chapter index, not a count: Next stops at 9, so chapters 0 to 9 are reachable, and
	/// Updatekeychains loops up to 8.
	/// </summary>
	private int maxlevels = 9; // because of arrays startig at 0
	
	/// <summary>
	/// Phase of the pulse on the two corner buttons, advanced by three radians per second while no
	/// banner is up.
	/// </summary>
	private float hover = 0f;

	/// <summary>
	/// Number of launches that have shown the promo banner, stored in PlayerPrefs.
	/// </summary>
	private int showmoreatstart = 0;
	/// <summary>
	/// Seconds the news bundle download may take before checknewsbanner gives up.
	/// </summary>
	private float timeout = 2.0f;
	private bool error;
	private float waitUntil;

	private bool bannerisnew = false;
	private bool bannerin = false;
	private float banneralpha = 0.0f;
	/// <summary>
	/// Slide-out speed of the promo banners; initbanner resets it to 1, and Update grows it 20% per
	/// frame until it passes 50 units per second.
	/// </summary>
	private float bannerspeed = 0.0f;

	private float closealpha = 0.0f;
	private float newsbanneralpha = 0.0f;
	private bool newsbannerin = false;
	private float newsbannerspeed = 1.0f;
	private float closenewsalpha = 0.0f;
	
	private string subject = string.Empty;
	private string body = string.Empty;

	/// <summary>
	/// Forwards to the static SystemManager save, so handlers can store settings before a scene
	/// change or link.
	/// </summary>
	public virtual void savedata () {
		SystemManager.savedata();
	}

	public virtual void Start () {
		// Width is 90% of the world x seen at the right screen edge; the corner buttons are later
		// eased to this width minus 5.5 and minus 4.5.
		GameControl.width = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, Camera.main.nearClipPlane)).x*0.9f;
		Debug.Log("gc.width: "+GameControl.width);  

		GameControl.endadmob = true;
		GameControl.comingfrommain = true;

		// Saved data must be loaded before Updatehighscore and Updatekeychains, which read
		// GameControl's arrays.
		SystemManager.loaddata();
		Updatehighscore();
		nextstep = string.Empty;
		audio.loop = true;
		audio.Play();
		
		GameControl.viewmode = 0;
		bfalpha = 1.0f;
		GameControl.comingfromwin = 0;
		// The main menu lies at (-10, -25); camx and camy start at the same spot, so the first
		// reveal shows it without a move.
		Camera.main.transform.position = new Vector3(-10,-25,-10);
	
		Updatekeychains();
	
		// Counters of a running game are reset so a later start begins clean.
		GameControl.goldcount = 0;
		GameControl.diamondcount = 0;
		GameControl.heartcount = 0;
		GameControl.oncespells = 1;

		Application.targetFrameRate = 60;

		hand.Hide(true);

		// The corner buttons start at x 30 and 40, beyond the right side, and Update slides them
		// in once no banner is up.
		sendafriend.transform.position = new Vector3(30, sendafriend.transform.position.y, sendafriend.transform.position.z);

		moregames.transform.position = new Vector3(40, moregames.transform.position.y, moregames.transform.position.z);

		// x -300 parks a container out of view; initbanner and initnewsbanner bring it to -10.
		bannercontainer.transform.position = new Vector3(-300, bannercontainer.transform.position.y, bannercontainer.transform.position.z);

		newscontainer.transform.position = new Vector3(-300,newscontainer.transform.position.y,newscontainer.transform.position.z);
		
		paspertoutleft.Hide(true);
		paspertoutright.Hide(true);
		
		// The promo banner shows on at most five launches: the stored counter goes from 0 to 1 on
		// the first, and once it reads 5 the banner stays away. Unlocked installs and the news
		// state (newgame 3) skip it.
		if(GameControl.newgame!=3 && GameControl.unlocked!=1)
		{
		showmoreatstart = PlayerPrefs.GetInt("showmoreatstart");
			if(showmoreatstart<5)
			{
				showmoreatstart+=1;
				PlayerPrefs.SetInt("showmoreatstart",showmoreatstart);				
		
				initbanner();
			}
		}
		// In the news state the bundle is checked and the news banner shown on every visit to the
		// menu.
		if(GameControl.unlocked!=1 && GameControl.newgame==3) 
		{ 
			StartCoroutine(checknewsbanner ()); 
			 initnewsbanner();
		}
	}

	/// <summary>
	/// Coroutine started from Start; it only fetches when GameControl.newbannerlink is longer than
	/// 7 characters.
	/// </summary>
	public virtual IEnumerator checknewsbanner () {

		GameControl.checkbanneronce = 0;			
		//if we shouldn't update the banner that was loaded from the browser first
		//so that the correct link in the game:
		if(GameControl.newbannerlink.Length>7) 		
		{
			// LoadFromCacheOrDownload takes bannercount as the cache version, so a raised count
			// fetches the bundle again while an equal one may come from the cache.
			Debug.Log("loading banner from "+GameControl.bannerassetbundle_url);
			GameControl.bannerdownload = WWW.LoadFromCacheOrDownload(GameControl.bannerassetbundle_url, GameControl.bannercount);
			// Waits at most timeout seconds (2) for the bundle, yielding one frame at a time; a
			// request that timed out or failed is disposed and left. The bundle is cached in
			// GameControl so a later visit to the menu skips the download;
			// assetbundleisloaded is set only after a finished load without error.
			if(!GameControl.assetbundleisloaded) { waitUntil = Time.time + timeout;	while (Time.time < waitUntil && !GameControl.bannerdownload.isDone) yield return null;	if(GameControl.bannerdownload==null) yield break; if(!GameControl.bannerdownload.isDone || GameControl.bannerdownload.error!=null) { Debug.Log("DOWNLOADING ERROR CHECKNEWBANNER"); GameControl.bannerdownload.Dispose(); yield break;} GameControl.myLoadedAssetBundle = GameControl.bannerdownload.assetBundle; GameControl.assetbundleisloaded = true; }
						
			// The texture named banner goes onto the news banner. With newgame 1 the new links and
			// count are stored and newgame becomes 2; Update turns that into 3 and shows the news
			// banner once the promo banner is gone.
			if(GameControl.myLoadedAssetBundle!=null)	{ 
				Texture texture = GameControl.myLoadedAssetBundle.Load("banner", typeof(Texture)) as Texture; 
				newsbanner.renderer.material.mainTexture = texture;
				bannerisnew = true;
				if(GameControl.newgame==1) { 
						GameControl.bannerlink = GameControl.newbannerlink; 
						PlayerPrefs.SetString("currentbannerlink",GameControl.bannerlink); 
						
						PlayerPrefs.SetString("bannerlinktwo",GameControl.bannerlinktwo); //this will be prepend to the country specific screenshots on the main page
						PlayerPrefs.SetInt("bannercount",GameControl.bannercount);
						Debug.Log("RELOADING DONE, NEW LINK IS SAVED!");
						GameControl.newgame = 2;
						// The start counter begins again with each new banner.
						PlayerPrefs.SetInt("numberofstarts",0);
						GameControl.numberofstarts = 0;
					}
				Debug.Log("DOWNLOAD DONE CHECKNEWBANNER");
			}		
			GameControl.bannerdownload.Dispose(); // dispose, or the file stays open and it is not possible to move it!	
		}
	}
	
	/// <summary>
	/// Keychain k stands for chapter k+1 and is hidden once GameControl.locked[k+1] is 0; for
	/// example, locked[3] == 0 hides keychain[2]. The loop covers k = 0 to 7, and the locked[9]
	/// check inside it handles keychain[8]. Keychains hidden here are never shown again by this
	/// method.
	/// </summary>
	public virtual void Updatekeychains () {
		i = 0;while (i<maxlevels-1) { if(GameControl.locked[i+1]==0) keychain[i].Hide(true); if(GameControl.locked[9]==0) keychain[8].Hide(true); i++; }
	}
	
	/// <summary>
	/// Puts the promo banner on screen in its start pose: banners at x -40 and 40, scale 0.2 and
	/// fully transparent. Update eases them to x -17.8 and -2.2 at scale 0.4 and fades them in.
	/// viewmode 9 routes clicks to the banner handlers, and handmode 1 starts the pointer demo one
	/// second later.
	/// </summary>
	public virtual void initbanner () {
		bannercontainer.transform.position = new Vector3(-10, bannercontainer.transform.position.y, bannercontainer.transform.position.z);
		banner1.transform.position = new Vector3(-40, banner1.transform.position.y, banner1.transform.position.z);
		banner2.transform.position = new Vector3(40, banner2.transform.position.y, banner2.transform.position.z);

		bannerbrown.SetColor(new Color(1.0f,1.0f,1.0f,0.0f));
		bannerhead.SetColor(new Color(1.0f,1.0f,1.0f,0.0f));
		banner1.SetColor(new Color(1.0f,1.0f,1.0f,0.0f));
		banner2.SetColor(new Color(1.0f,1.0f,1.0f,0.0f));
		banneralpha = 0;
		bannerspeed = 1;
		closealpha = 0;
		close.Hide(true);
		GameControl.viewmode = 9;
		bannerin = true;
		handtime = Time.realtimeSinceStartup+1;
		handmode = 1;
		banner1.transform.localScale = new Vector3(0.2f, banner1.transform.localScale.y, banner1.transform.localScale.z);
		banner2.transform.localScale = new Vector3(0.2f, banner2.transform.localScale.y, banner2.transform.localScale.z);
		banner1.transform.localScale = new Vector3(banner1.transform.localScale.x, 0.2f, banner1.transform.localScale.z);
		banner2.transform.localScale = new Vector3(banner2.transform.localScale.x, 0.2f, banner2.transform.localScale.z);
	}

	/// <summary>
	/// Shows the news banner from x -60; Update eases it to -10 at scale 2.25 by 1.25. viewmode 10
	/// routes clicks to its handlers, and the pointer demo starts in mode 8 after 1.5 seconds.
	/// bannerin ends false, so the promo part of Update takes its slide-out path.
	/// </summary>
	public virtual void initnewsbanner () {
		newscontainer.transform.position = new Vector3(-10, newscontainer.transform.position.y, newscontainer.transform.position.z);
		newsbanner.transform.position = new Vector3(-60, newsbanner.transform.position.y, newsbanner.transform.position.z);
		newsbanneralpha = 0;
		newsbannerspeed = 1;
		closenewsalpha = 0;
		closenews.Hide(true);
		GameControl.viewmode = 10;
		newsbannerin = true;
		bannerin = true;
		handtime = Time.realtimeSinceStartup+1.5f;
		bannerin = false;
		handmode = 8;
	}

	public virtual void Update () {
		if(handin==true) {
		hand.Hide(false);
		if (handalpha<1) { handalpha+=0.05f; hand.SetColor(new Color(1.0f,1.0f,1.0f,handalpha)); }
		}
		else { if(handalpha>0) { handalpha-=0.05f; hand.SetColor(new Color(1.0f,1.0f,1.0f,handalpha)); if(handalpha<=0) hand.Hide(true); } }
		if(handmode!=0) handanis ();
		
		// Hands over from the promo banner to the news banner: checknewsbanner sets newgame 2, and
		// this waits until the promo banner is no longer in.
		if(GameControl.newgame==2 && bannerin==false) 
		{
				GameControl.newgame = 3;
				initnewsbanner();
				Debug.Log("SHOW NEWBANNER");
		}
	
		if(newsbannerin==true) {
		
		// Each frame closes a tenth of the gap: x scale moves toward 2.25, y scale toward 1.25 and
		// x position toward -10. From -60 the first step reaches -55.
		newsbanner.transform.localScale = new Vector3( newsbanner.transform.localScale.x - (newsbanner.transform.localScale.x - 2.25f)/10,newsbanner.transform.localScale.y,newsbanner.transform.localScale.z);
		newsbanner.transform.localScale = new Vector3( newsbanner.transform.localScale.x,newsbanner.transform.localScale.y - (newsbanner.transform.localScale.y - 1.25f)/10,newsbanner.transform.localScale.z);

		newsbanner.transform.position = new Vector3(newsbanner.transform.position.x - (newsbanner.transform.position.x + 10)/10,newsbanner.transform.position.y,newsbanner.transform.position.z);

		if(newsbanneralpha<1) {
		newsbanneralpha += 0.1f; newsbrown.SetColor(new Color(1.0f,1.0f,1.0f,newsbanneralpha));
		}
		// The close button appears only once the banner is within 0.2 of its resting x.
		if(newsbanner.transform.position.x>-10.2f) {
		closenews.Hide(false);
		if(closenewsalpha<1) { closenewsalpha+=0.05f; closenews.SetColor(new Color(1.0f,1.0f,1.0f,closenewsalpha)); }
		}
		} else {
		// Slide-out: speed starts at 1 and grows 20% per frame, passing 50 after about 22 frames
		// (1.2^22 is about 55), and then stops growing. The container is parked at -300 once the
		// banner is faded and past x -60.
		if(newscontainer.transform.position.x>-200) {
		if(newsbannerspeed<50) newsbannerspeed *= 1.2f;
		newsbanner.transform.position = new Vector3(newsbanner.transform.position.x - newsbannerspeed*Time.deltaTime,newsbanner.transform.position.y,newsbanner.transform.position.z);
		if(closenewsalpha>0) {
		closenewsalpha-=0.1f; closenews.SetColor(new Color(1.0f,1.0f,1.0f,closenewsalpha)); if(closenewsalpha<=0) closenews.Hide(true); }
		if(newsbanneralpha>0) { newsbanneralpha -= 0.05f; newsbrown.SetColor(new Color(1.0f,1.0f,1.0f,newsbanneralpha)); }
		if(newsbanneralpha<=0) if(newsbanner.transform.position.x<-60) newscontainer.transform.position = new Vector3(-300,newscontainer.transform.position.y,newscontainer.transform.position.z);
		}
		}
		
		// Corner buttons ease a twentieth of the way toward their spots near the right edge, and
		// only while no banner is up.
		if(newsbannerin==false && bannerin==false) {
		hover+=Time.deltaTime*3;
		sendafriend.transform.position = new Vector3(sendafriend.transform.position.x - (sendafriend.transform.position.x - (GameControl.width-5.5f))/20,sendafriend.transform.position.y,sendafriend.transform.position.z);	
		moregames.transform.position = new Vector3(moregames.transform.position.x - (moregames.transform.position.x - (GameControl.width-4.5f))/20,moregames.transform.position.y,moregames.transform.position.z);	
		}

		// Scale eases a tenth of the way toward 0.6 plus or minus 0.01, on a sine for sendafriend
		// and a cosine for moregames, so the two pulse out of step and a press that set 0.5
		// springs back.
		sendafriend.transform.localScale = new Vector3(sendafriend.transform.localScale.x - (sendafriend.transform.localScale.x - (0.6f+Mathf.Sin(hover)*0.01f))/10,sendafriend.transform.localScale.y,sendafriend.transform.localScale.z);
		sendafriend.transform.localScale = new Vector3(sendafriend.transform.localScale.x,sendafriend.transform.localScale.y - (sendafriend.transform.localScale.y - (0.6f+Mathf.Sin(hover)*0.01f))/10,sendafriend.transform.localScale.z);
		moregames.transform.localScale = new Vector3(moregames.transform.localScale.x - (moregames.transform.localScale.x - (0.6f+Mathf.Cos(hover)*0.01f))/10,moregames.transform.localScale.y,moregames.transform.localScale.z);
		moregames.transform.localScale = new Vector3(moregames.transform.localScale.x,moregames.transform.localScale.y - (moregames.transform.localScale.y - (0.6f+Mathf.Cos(hover)*0.01f))/10,moregames.transform.localScale.z);
				
		// Promo banner in: scale eases toward 0.4 by a twentieth per frame, banner1 toward x -17.8
		// and banner2 toward -2.2 by a tenth per frame, and alpha rises 0.025 per frame (40
		// frames). The close button fades in only after alpha reaches 1, and only while banner1 is
		// between x -18.5 and 18.5.
		if(bannerin==true && newsbannerin==false) {
		banner1.transform.localScale = new Vector3(banner1.transform.localScale.x - (banner1.transform.localScale.x - 0.4f)/20,banner1.transform.localScale.y,banner1.transform.localScale.z);
		banner1.transform.localScale = new Vector3(banner1.transform.localScale.x,banner1.transform.localScale.y - (banner1.transform.localScale.y - 0.4f)/20,banner1.transform.localScale.z);
		banner2.transform.localScale = new Vector3(banner2.transform.localScale.x - (banner2.transform.localScale.x - 0.4f)/20,banner2.transform.localScale.y,banner2.transform.localScale.z);
		banner2.transform.localScale = new Vector3(banner2.transform.localScale.x,banner2.transform.localScale.y - (banner2.transform.localScale.y - 0.4f)/20,banner2.transform.localScale.z);

		banner1.transform.position = new Vector3(banner1.transform.position.x - (banner1.transform.position.x + 17.8f)/10,banner1.transform.position.y,banner1.transform.position.z);
		banner2.transform.position = new Vector3(banner2.transform.position.x - (banner2.transform.position.x + 2.2f)/10,banner2.transform.position.y,banner2.transform.position.z);
		
		if(banneralpha<1) {
		banneralpha += 0.025f;
		bannerbrown.SetColor(new Color(1.0f,1.0f,1.0f,banneralpha));
		bannerhead.SetColor(new Color(1.0f,1.0f,1.0f,banneralpha));
		banner1.SetColor(new Color(1.0f,1.0f,1.0f,banneralpha));
		banner2.SetColor(new Color(1.0f,1.0f,1.0f,banneralpha));
		} else {
		if(banner1.transform.position.x>-18.5f) {
		if(banner1.transform.position.x<18.5f) {
		if(closealpha<1) {
		close.Hide(false);
		closealpha+=0.05f; close.SetColor(new Color(1.0f,1.0f,1.0f,closealpha));
		}
		}
		}
		}
		} else {
		// Out: banner1 slides left and banner2 right at the growing bannerspeed; once banner1 is
		// past x -60 and alpha is 0, the container is parked.
		if(banner1.transform.position.x>-60) {
		if(bannerspeed<50) bannerspeed *= 1.2f;
		banner1.transform.position = new Vector3(banner1.transform.position.x - bannerspeed*Time.deltaTime,banner1.transform.position.y,banner1.transform.position.z);
		banner2.transform.position = new Vector3(banner2.transform.position.x + bannerspeed*Time.deltaTime,banner2.transform.position.y,banner2.transform.position.z);
		if(closealpha>0) { closealpha-=0.05f; close.SetColor(new Color(1.0f,1.0f,1.0f,closealpha)); }
		if(banneralpha>0) { banneralpha -= 0.025f; bannerbrown.SetColor(new Color(1.0f,1.0f,1.0f,banneralpha)); bannerhead.SetColor(new Color(1.0f,1.0f,1.0f,banneralpha)); banner1.SetColor(new Color(1.0f,1.0f,1.0f,banneralpha)); banner2.SetColor(new Color(1.0f,1.0f,1.0f,banneralpha)); }
		} else
		
		if(banneralpha<=0) bannercontainer.transform.position = new Vector3(-300,bannercontainer.transform.position.y,bannercontainer.transform.position.z);
		}
		
		
		// Backstop for a close: 50 frames after it, the container is parked regardless of the
		// slide-out.
		if(removeincase>0) { removeincase--;
		if(removeincase==0)	{ bannercontainer.transform.position = new Vector3(-300,bannercontainer.transform.position.y,bannercontainer.transform.position.z); }
		}

		// Second half of a language change: the cover is complete, so the scene for the chosen
		// language (0 to 3) is loaded; other values load nothing.
		if(reload==2)		{ fadetoblack = 0; reload = 0; if(GameControl.language==0) Application.LoadLevel("mainEN"); if(GameControl.language==1) Application.LoadLevel("mainDE"); if(GameControl.language==2) Application.LoadLevel("mainES"); if(GameControl.language==3) Application.LoadLevel("mainFR"); }
		// Reveal: with papyrus 0 the overlay plays animation 1 and widens from 1.35 to 11.35 as
		// bfalpha falls (at bfalpha 0.5 the scale is 6.35); with papyrus 1 it plays animation 2 at
		// a fixed 1.35 by 1.
		if(fadetoblack==1) { 	blackfade.Hide(false);
		if(papyrus==0) { blackfade.PlayAnim(1); blackfade.transform.localScale = new Vector3(1.35f+((1-bfalpha)*10),1.35f+((1-bfalpha)*10),1); } else { blackfade.PlayAnim(2); blackfade.transform.localScale = new Vector3(1.35f,1f, 1);} blackfade.SetColor(new Color(1.0f,1.0f,1.0f,bfalpha));
		// The 0.001-second gate on realtime lets about one 0.05 step through per frame, so a fade
		// spans about 20 frames.
		if(Time.realtimeSinceStartup>slow) { slow = Time.realtimeSinceStartup + 0.001f; bfalpha-=0.05f;
		// At bfalpha 0 the overlay hides, papyrus becomes 1 and the reveal stops; the next block
		// raises the overlay with animation 0 or 2.
		if(bfalpha<=0) { blackfade.Hide(true); papyrus = 1; fadetoblack = 0; } } } if(fadetoblack==-1) { blackfade.Hide(false); blackfade.transform.localScale = new Vector3(1.35f,1.35f,1); if(papyrus==0) { blackfade.PlayAnim(0);  blackfade.SetColor(new Color(1.0f,1.0f,1.0f,bfalpha)); blackfade.transform.localScale = new Vector3(1.35f,1f,1); } else { blackfade.SetColor(new Color(1.0f,1.0f,1.0f,bfalpha)); blackfade.transform.localScale = new Vector3(1.35f,1f,1); blackfade.PlayAnim(2);}
		// While covering for a language change, the music volume is set to bfalpha on each frame.
		if(reload==1) audio.volume = bfalpha;
		if(Time.realtimeSinceStartup>slow) { slow = Time.realtimeSinceStartup + 0.001f; bfalpha+=0.05f;
		// Fully covered: the camera jumps to the target unseen, the side masks follow the new
		// viewmode and the reveal starts. reload 1 becomes 2, so the scene loads on the next
		// Update; reload 3 saves, opens the link for the current language and returns to viewmode
		// 0.
		if(bfalpha>=1) { bfalpha = 1.0f; blackfade.SetColor(new Color(1.35f,1.35f,1,bfalpha)); fadetoblack = 1;
		camx = ctx;
		camy= cty;
		updatepaspertout();
		if(reload==1) reload=2;
		if(reload==3) { savedata(); if(GameControl.language==0) Application.OpenURL("http://www.lanrodex.com/pep/en");if(GameControl.language==1) Application.OpenURL("http://www.lanrodex.com/pep/de");if(GameControl.language==2) Application.OpenURL("http://www.lanrodex.com/pep/es");if(GameControl.language==3) Application.OpenURL("http://www.lanrodex.com/pep/fr");  GameControl.viewmode = 0; }
		}
		}
		} 
		
		if(GameControl.viewmode==1) levelscreens();
	
		// Controls screen: the active scheme's button pulses between alpha 0.25 and 1 (absolute
		// sine times 0.75 plus 0.25) while the other stays opaque, and blinky moves under it at x
		// -44.4 or -27.5 and pulses as well.
		if(GameControl.viewmode==5) { if(GameControl.controler == 1) {
		input2.PlayAnim(0); hint.PlayAnim(0);
		hint.transform.position = new Vector3(hint.transform.position.x,-79.5f,hint.transform.position.z);
		icontrol.transform.position = new Vector3(icontrol.transform.position.x,-72.5f,icontrol.transform.position.z);
		input2.transform.position = new Vector3(input2.transform.position.x,-75.6f,input2.transform.position.z);
		sinus += 1.5f * Time.deltaTime;
		arcade.SetColor(new Color(1.0f,1.0f,1.0f, Mathf.Abs(Mathf.Sin(sinus)*0.75f)+0.25f));
		balance.SetColor(new Color(1.0f,1.0f,1.0f, 1));
		blinky.transform.position = new Vector3(-44.4f,blinky.transform.position.y,blinky.transform.position.z);
		blinky.SetColor(new Color(1.0f,1.0f,1.0f, Mathf.Abs(Mathf.Sin(sinus)*0.75f)+0.5f));
		} else {
		input2.PlayAnim(1); hint.PlayAnim(1);
		hint.transform.position = new Vector3(hint.transform.position.x,-79.5f,hint.transform.position.z);
		icontrol.transform.position = new Vector3(icontrol.transform.position.x,-72.5f,icontrol.transform.position.z);
		input2.transform.position = new Vector3(input2.transform.position.x,-75.8f,input2.transform.position.z);
		sinus += 1.5f * Time.deltaTime;
		balance.SetColor(new Color(1.0f,1.0f,1.0f, Mathf.Abs(Mathf.Sin(sinus)*0.75f)+0.25f));
		arcade.SetColor(new Color(1.0f,1.0f,1.0f, 1));
		blinky.transform.position = new Vector3(-27.5f,blinky.transform.position.y,blinky.transform.position.z);
		blinky.SetColor(new Color(1.0f,1.0f,1.0f, Mathf.Abs(Mathf.Sin(sinus)*0.75f)+0.25f));
		} }
	
		// Clicks count on release. They are ignored once a start is under way, when nothing with a
		// collider is hit, or while GameControl.isPirated is set.
		if(Input.GetButtonUp("Fire1")) 
		{
			if(nextstep != "STARTGAME")
			{
				bool hitButton = Physics.Raycast(Camera.main.ScreenPointToRay(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0)), out hit, float.PositiveInfinity);
				if (hitButton == true && GameControl.isPirated==false) detectinputs();
			}
		}
	
		// Outside a cover the camera snaps to the target at once; during a cover it holds until
		// the overlay is full. This object is kept at the camera spot, at z -8 while the camera
		// sits at z -10.
		if(fadetoblack!=-1)	{ camx = ctx; camy= cty; transform.position = new Vector3(camx,camy,-8); }
		Camera.main.transform.position = new Vector3(camx,camy,-10);
	}

	
	/// <summary>
	/// Side masks are hidden on the main menu (0), the chapter picker (1) and during a language
	/// change (-1), and shown on every other screen. This runs when a cover completes, after the
	/// click has already set viewmode.
	/// </summary>
	public virtual void updatepaspertout () {
		if(GameControl.viewmode<2) {
		Debug.Log("PASPERHIDE"); 
		paspertoutleft.Hide(true); paspertoutright.Hide(true);
		} else {
		Debug.Log("PASPERSHOW"); 
		paspertoutleft.Hide(false); paspertoutright.Hide(false);
		}
	}

	
	/// <summary>
	/// Routes the click stored in hit by collider name under the active viewmode. The blocks are
	/// separate ifs, not else-ifs, so a handler that changes viewmode lets the later blocks test
	/// the same name under the new mode; collider names must therefore differ between screens. Most
	/// handlers only set ctx, cty and fadetoblack = -1, and Update performs the move.
	/// </summary>
	public virtual void detectinputs () {
	
		if(GameControl.viewmode==10)
		{
			if(hit.collider.gameObject.name=="banner") 
			{ 
				handin = false;
				// Opening the news link sets newgame to 0; the banner stays until its close button
				// is pressed.
				Debug.Log("clicked newsbanner"); Application.OpenURL(GameControl.bannerlink); GameControl.newgame = 0; 
			}
			if(hit.collider.gameObject.name=="closenews") { handin = false; source.audio.PlayOneShot(audios[4]); GameControl.viewmode = 0; newsbannerin = false; }					
		}	
		
		if(GameControl.viewmode==9)
		{
			if(hit.collider.gameObject.name=="banner1") 
			{ 
				handin = false;
				Debug.Log("clicked banner 1"); Application.OpenURL("market://details?id=com.lanrodex.dinosaurs_walking_with_fun_hd"); 
			}
			if(hit.collider.gameObject.name=="banner2") 
			{ 
				handin = false;
				Debug.Log("clicked banner 2"); Application.OpenURL("market://details?id=com.lanrodex.ocean_puzzle_HD_for_toddlers"); 
			}
			// Close starts the 50-frame removeincase backstop; bannerin false makes Update slide
			// the banners out and bring the corner buttons back.
			if(hit.collider.gameObject.name=="close") { removeincase=50; handin = false; source.audio.PlayOneShot(audios[4]); GameControl.viewmode = 0; bannerin = false; }					
		}	

		if(GameControl.viewmode==0)
		{
			// More games reopens the promo banner and is ignored while the banner is already in.
			if(hit.collider.gameObject.name=="moregames" && bannerin==false) 
			{ 
				// A press shrinks the button to 0.5, and Update eases it back to about 0.6.
				moregames.transform.localScale = new Vector3(0.5f, moregames.transform.localScale.y, moregames.transform.localScale.z); 
				moregames.transform.localScale = new Vector3(moregames.transform.localScale.x, 0.5f, moregames.transform.localScale.z); 
				source.audio.PlayOneShot(audios[4]);
				initbanner();
			}
			if(hit.collider.gameObject.name=="sendafriend") 
			{ 
				source.audio.PlayOneShot(audios[4]); 
				sendafriend.transform.localScale = new Vector3(0.5f, sendafriend.transform.localScale.y, sendafriend.transform.localScale.z); 
				sendafriend.transform.localScale = new Vector3(sendafriend.transform.localScale.x, 0.5f, sendafriend.transform.localScale.z); 
				Debug.Log("START EMAIL!");
				createemail();
			}
			if(hit.collider.gameObject.name=="ButtonPlaygame") 
			{ 
				source.audio.PlayOneShot(audios[4]);
				Debug.Log("BP");
				// Enters the chapter picker at the saved chapter. The strip is placed on that
				// chapter at once, with zoomx computed here, so no slide is seen; the fade
				// restarts from 0 and the heading is set to fade in.
				fadetoblack = -1; ctx = 0; cty = 0; fader = 0; fade = -1; GameControl.viewmode = 1;
				selectchapter = GameControl.chapter;
				zoomx = chapter[selectchapter].transform.position.x+allscreens.transform.position.x;
				allscreens.transform.position = new Vector3(-zoomx-0.05f, 0.00f, 0.00f);
				papyrus = 0;
				stages.PlayAnim(selectchapter);
				headfade = -1;
				if(GameControl.locked[selectchapter]==0) { locked.Hide(true); playstage.Hide(false); } else { locked.Hide(false); playstage.Hide(true); }
		}
			// Fixed camera targets: options (0, -50), language (0, -75), controls (-36, -75),
			// story (36, -50), instructions (72, -50), high scores (37, -25), main menu (-10,
			// -25).
			if(hit.collider.gameObject.name=="ButtonOptions") { source.audio.PlayOneShot(audios[0]); Debug.Log("Options"); fadetoblack = -1; ctx = 0; cty = -50; GameControl.viewmode = 2; }
			if(hit.collider.gameObject.name=="ButtonShowHighscores") { 
				Debug.Log("BUTTON HIGHSCORE!"); 
				source.audio.PlayOneShot(audios[4]); 
				fadetoblack = -1; ctx = 37; cty = -25; fader = 0; fade = -1; GameControl.viewmode = 8; papyrus = 0;
			 }
		}
		
		
		if(GameControl.viewmode==2) 
		{ 
			if(hit.collider.gameObject.name=="ButtonOptionsBack") 
			{ 
				source.audio.PlayOneShot(audios[2]); 
				fadetoblack = -1; ctx = -10; cty = -25; papyrus = 0;
				GameControl.viewmode = 0; 
			}
			if(hit.collider.gameObject.name=="ButtonOLanguage") 
			{ 
				source.audio.PlayOneShot(audios[0]); 
				fadetoblack = -1; ctx = 0; cty = -75; GameControl.viewmode = 3; 
			}
			if(hit.collider.gameObject.name=="ButtonOControls") 
			{ 
				source.audio.PlayOneShot(audios[0]); 
				fadetoblack = -1; ctx = -36; cty = -75; GameControl.viewmode = 5; 
			}
			if(hit.collider.gameObject.name=="ButtonORatethis")
			{
				source.audio.PlayOneShot(audios[0]); 
				
				// The store flag decides the last argument of the review prompt; the question and
				// order texts come from GameControl.
				if(!GameControl.storeisamazon) Prime31.EtceteraAndroid.askForReviewNow(GameControl.reviewquestion, GameControl.revieworder, false); else Prime31.EtceteraAndroid.askForReviewNow(GameControl.reviewquestion, GameControl.revieworder, true); 

			}

			if(hit.collider.gameObject.name=="ButtonOStory") 
			{ 
				source.audio.PlayOneShot(audios[0]); 
				fadetoblack = -1; ctx = 36; cty = -50; GameControl.viewmode = 6; 
			}
			if(hit.collider.gameObject.name=="ButtonOInstructions") 
			{ 
				source.audio.PlayOneShot(audios[0]); 
				fadetoblack = -1; ctx = 72; cty = -50; GameControl.viewmode = 7; 
			}
		}
		
		if(GameControl.viewmode==3) { 
			if(hit.collider.gameObject.name=="ButtonLanguageUS") 
			{ 
				source.audio.PlayOneShot(audios[0]); 
				// Picking a different language stores it, sets reload 1 and viewmode -1, under
				// which no handler matches so clicks do nothing, and starts a cover that ends in a
				// scene load. Picking the current language plays the refusal clip after the click
				// clip.
				if(GameControl.language!=0) { papyrus = 0; fadetoblack = -1; GameControl.language = 0; savedata(); reload = 1; GameControl.viewmode = -1; } else source.audio.PlayOneShot(audios[1]);
			}
			if(hit.collider.gameObject.name=="ButtonLanguageDE") 
			{ 
				source.audio.PlayOneShot(audios[0]); 
				if(GameControl.language!=1) { papyrus = 0; fadetoblack = -1; GameControl.language = 1; savedata(); reload = 1; GameControl.viewmode = -1; } else source.audio.PlayOneShot(audios[1]);
			}
			if(hit.collider.gameObject.name=="ButtonLanguageES") 
			{ 
				source.audio.PlayOneShot(audios[0]); 
				if(GameControl.language!=2) { papyrus = 0; fadetoblack = -1; GameControl.language = 2; savedata(); reload = 1; GameControl.viewmode = -1; } else source.audio.PlayOneShot(audios[1]);
			}
			if(hit.collider.gameObject.name=="ButtonLanguageFR") 
			{ 
				source.audio.PlayOneShot(audios[0]); 
				if(GameControl.language!=3) { papyrus = 0; fadetoblack = -1; GameControl.language = 3; savedata(); reload = 1; GameControl.viewmode = -1; } else source.audio.PlayOneShot(audios[1]);
			}
			if(hit.collider.gameObject.name=="ButtonLanguageBack") { source.audio.PlayOneShot(audios[2]); fadetoblack = -1; ctx = 0; cty = -50; GameControl.viewmode = 2; }
		}

		if(GameControl.viewmode==4) { 			
			// Credit pages lie at x 72 and 108 on row -75; these buttons move the camera without
			// changing viewmode.
			if(hit.collider.gameObject.name=="ButtonCredits2") { source.audio.PlayOneShot(audios[0]); ctx = 72f; cty = -75; fadetoblack = -1; }
			if(hit.collider.gameObject.name=="ButtonCreditsCreditstobeta") { source.audio.PlayOneShot(audios[0]); ctx = 108f; cty = -75; fadetoblack = -1; }		
			if(hit.collider.gameObject.name=="ButtonCreditsBack") { source.audio.PlayOneShot(audios[2]); fadetoblack = -1; ctx = 0; cty = -50; GameControl.viewmode = 2; }
		}
		
		if(GameControl.viewmode==5) { 
			// A scheme can only be chosen while it is not already active; the choice is saved at
			// once and GameControl.overlay is set to 1.
			if(hit.collider.gameObject.name=="ButtonArcade"&& GameControl.controler !=1) { GameControl.overlay = 1;source.audio.PlayOneShot(audios[3]); GameControl.controler = 1; savedata(); }
			if(hit.collider.gameObject.name=="ButtonBalance"&& GameControl.controler !=-1) { GameControl.overlay = 1;source.audio.PlayOneShot(audios[3]); GameControl.controler = -1; savedata(); }
			if(hit.collider.gameObject.name=="ButtonControlBack") { source.audio.PlayOneShot(audios[2]); fadetoblack = -1; ctx = 0; cty = -50; GameControl.viewmode = 2; }
		}

		if(GameControl.viewmode==6) { 
			// Continue moves to the second story page at (108, -25) and stays in viewmode 6.
			if(hit.collider.gameObject.name=="ButtonStoryCont") { source.audio.PlayOneShot(audios[0]); fadetoblack = -1; ctx = 108; cty = -25; GameControl.viewmode = 6; }
			if(hit.collider.gameObject.name=="ButtonStoryBack") { source.audio.PlayOneShot(audios[2]); fadetoblack = -1; ctx = 0; cty = -50; GameControl.viewmode = 2; }
		}

		if(GameControl.viewmode==7) { 
			// Instruction pages lie 36 units apart, from x 72 to 216 on row -50, and each Continue
			// moves one page right.
			if(hit.collider.gameObject.name=="ButtonContinueP1") { source.audio.PlayOneShot(audios[0]); fadetoblack = -1; ctx = 108; cty = -50; }
			if(hit.collider.gameObject.name=="ButtonContinueP2") { source.audio.PlayOneShot(audios[0]); fadetoblack = -1; ctx = 144; cty = -50; }
			if(hit.collider.gameObject.name=="ButtonContinueP3") { source.audio.PlayOneShot(audios[0]); fadetoblack = -1; ctx = 180; cty = -50; }
			if(hit.collider.gameObject.name=="ButtonContinueP4") { source.audio.PlayOneShot(audios[0]); fadetoblack = -1; ctx = 216; cty = -50; }
			if(hit.collider.gameObject.name=="ButtonMenu") { source.audio.PlayOneShot(audios[2]); fadetoblack = -1; ctx = 0; cty = -50; GameControl.viewmode = 2; }
		}

		if(GameControl.viewmode==8) {

			// Layout is redone on every click in this screen: with gamecenter 1 the leaderboard
			// and achievement buttons are placed in view; otherwise they drop to y -200 and the
			// list moves down.
			if(GameControl.gamecenter == 1) { //if android highscore is supported
			highscores.transform.position = new Vector3(5.92f,-2.9f,0f);
			headline.transform.position = new Vector3(36.4f,-17.2f,-1f);
			gcscores.transform.position = new Vector3(30.5f,-29f,-1f);
			gcachievements.transform.position = new Vector3(41.2f,-29f,-1f);
			
			} else {
			highscores.transform.position = new Vector3(5.92f,-4.3f,0f);
			headline.transform.position = new Vector3(36.4f,-18f,-1f);
			
			gcscores.transform.position = new Vector3(gcscores.transform.position.x,-200,gcscores.transform.position.z);
			gcachievements.transform.position = new Vector3(gcachievements.transform.position.x,-200,gcachievements.transform.position.z);
			}
			
			if(hit.collider.gameObject.name=="gcscores") 
			{ 
				source.audio.PlayOneShot(audios[2]);
				Debug.Log("launch GamecenterScore");
				// These launch flags are only raised here.
				GameControl.launchgamecenterscores = 1;
				lastpress = 10;
			}

			if(hit.collider.gameObject.name=="gcachievements") 
			{ 
				source.audio.PlayOneShot(audios[2]);
				Debug.Log("launch GamecenterAchievements");
				GameControl.launchgamecenterachievements = 1; 
				lastpress = 10;
			}
			
			if(hit.collider.gameObject.name=="ButtonHighscoreBack") { source.audio.PlayOneShot(audios[2]); fadetoblack = -1; ctx = -10; cty = -25; papyrus = 0;
			GameControl.viewmode = 0; }
		}			
		if(GameControl.viewmode==1)
		{
			if(hit.collider.gameObject.name=="xBackButton") { source.audio.PlayOneShot(audios[2]); fadetoblack = -1; ctx = -10; cty = -25; papyrus = 0;
			GameControl.viewmode = 0; }
			// Start is accepted only once the chapter art is nearly faded in, with fader above
			// 0.9.
			if(fader>0.9f) { if(hit.collider.gameObject.name=="ButtonStartgame") { 
			savedata();
			// A locked chapter refuses with clip 1. An open one resets GameControl's run state,
			// stores the chapter and sets fade 1, after which levelscreens fades out and loads the
			// loader.
			if(GameControl.locked[selectchapter]==0) { source.audio.PlayOneShot(audios[0]); 
				wait = Time.realtimeSinceStartup+0.01f;
				nextstep = "STARTGAME";
							
				GameControl.chapter = selectchapter;
				GameControl.score = 0;
				GameControl.crystals = 0;
				GameControl.hearts = 15;
				GameControl.lifes = 15;
				GameControl.alive = 1;
				GameControl.freeze = 0;
				GameControl.pushx = 0;
				GameControl.pushy = 0;
				GameControl.init = 1;
				GameControl.weapon = 0;
				GameControl.bullets = 0;
				GameControl.magic = new[] {1,0,0,0,0,0};	//start with magic 0 because of Balance?!
						
				GameControl.selectmagic = -1;
	
				GameControl.fireball = 0;
				GameControl.rainbow = 0;
				GameControl.bubble = 0;
				GameControl.ball = 0;
				GameControl.firesize = 1;
				GameControl.drawon = 0;
				GameControl.draw = 0;
				
				fade = 1;
				} else source.audio.PlayOneShot(audios[1]);			
			} 
			}
			// The arrows record the outgoing lock state, step within 0 to maxlevels, start the
			// heading fade-out and set zoom; at either end a press does nothing.
			if(hit.collider.gameObject.name=="ButtonPrevArea") { oldlocked = GameControl.locked[selectchapter];
			if(selectchapter>0) { source.audio.PlayOneShot(audios[3]); selectchapter--; headfade = 1; zoom = 20f; } }
			if(hit.collider.gameObject.name=="ButtonNextArea") { oldlocked = GameControl.locked[selectchapter];
			if(selectchapter<maxlevels) { source.audio.PlayOneShot(audios[3]); selectchapter++; headfade = 1; zoom = 20f; } }			
		}
	}
	
	public virtual void levelscreens () {
	if(GameControl.viewmode==1) {
		// zoomx closes a fifth of its gap to the selected chapter's offset each frame, and the
		// strip is placed at -zoomx - 0.05, so the chapter slides into place; a gap of 10 becomes
		// 8 after one frame.
		zoomx -= (zoomx - chapter[selectchapter].transform.position.x+allscreens.transform.position.x)/5;
		float zoomcheck = Mathf.Abs(chapter[selectchapter].transform.position.x+allscreens.transform.position.x);
		allscreens.transform.position = new Vector3(-zoomx-0.05f, 0.00f, 0.00f);		
		// When zoomx lies within 0.5 of zoomcheck, the heading switches to the new chapter's frame
		// and starts fading back in.
		if(!(zoomx<=zoomcheck-0.5f) && !(zoomx>=zoomcheck+0.5f) && headfade==1) { stages.PlayAnim(selectchapter); headfade = -1; }
		if(GameControl.locked[selectchapter]==0) { locked.Hide(true); playstage.Hide(false); } else { locked.Hide(false); playstage.Hide(true); }
		// Heading fade-out moves 0.05 per step. The lock or play icon fades with it only if the
		// lock state differs between the old and new chapter and the icon is still visible (alpha
		// above 0.1).
		if(headfade==1) { if(headfader>0) {
			if(Time.realtimeSinceStartup>wait) { headwait = Time.realtimeSinceStartup+0.01f; headfader-=0.05f; stages.SetColor(new Color(1.0f,1.0f,1.0f,headfader));
			if(oldlocked!=GameControl.locked[selectchapter]) { if(lockalpha > 0.1f) { locked.SetColor(new Color(1.0f,1.0f,1.0f,headfader)); lockalpha = headfader; }
			if(playalpha > 0.1f) { playstage.SetColor(new Color(1.0f,1.0f,1.0f,headfader)); playalpha = headfader; } }}
		} }
		// Heading fade-in, also 0.05 per step; the icons follow while the lock state changed or
		// the lock icon has not reached full alpha.
		if(headfade==-1) { if(headfader<1) {
			if(Time.realtimeSinceStartup>wait) { headwait = Time.realtimeSinceStartup+0.01f; headfader+=0.05f; stages.SetColor(new Color(1.0f,1.0f,1.0f,headfader));
			if(oldlocked!=GameControl.locked[selectchapter] || lockalpha < 1 ) { 
			if(lockalpha < 1) { locked.SetColor(new Color(1.0f,1.0f,1.0f,headfader)); lockalpha = headfader; }
			if(playalpha < 1) { playstage.SetColor(new Color(1.0f,1.0f,1.0f,headfader)); playalpha = headfader; } }}
		} }
		// Arrows fade 0.05 per frame: the left one fades out at chapter 0 and in elsewhere, the
		// right one fades out at the last chapter and in elsewhere.
		if(selectchapter==0) { if(aleft>0) { aleft-=0.05f; selectleft.SetColor(new Color(1.0f,1.0f,1.0f,aleft)); } } if(selectchapter==maxlevels) { if(aright>0) aright-=0.05f; }
		if(selectchapter>0) if(aleft<1) aleft+=0.05f;
		if(selectchapter<maxlevels) if(aright<1) aright+=0.05f;
		
		// On chapter 0 the right arrow instead pulses between 0.25 and 1 until a start is under
		// way.
		if(selectchapter == 0 && nextstep != "STARTGAME") { sinus += 2.0f * Time.deltaTime; aright = Mathf.Abs(Mathf.Sin(sinus)*0.75f)+0.25f; }

		selectleft.SetColor(new Color(1.0f,1.0f,1.0f,aleft));
		if(nextstep != "STARTGAME") selectright.SetColor(new Color(1.0f,1.0f,1.0f,aright));
		
		// Chapter art fades in by 0.05 per step, 20 steps to full; a fader above 0.9 lets the
		// start button work.
		if(fade==-1) { if(fader<1) {
			if(Time.realtimeSinceStartup>wait) { wait = Time.realtimeSinceStartup+0.01f; fader+=0.05f; chapter[selectchapter].SetColor(new Color(1.0f,1.0f,1.0f,fader)); } } }
		
		// Fade-out for leaving: the play and back buttons fade. During a start the arrows still
		// visible fade and the music volume follows fader; otherwise only the arrows at the ends
		// are written.
		if(fade==1) { 
		if(fader>0) { 
		if(Time.realtimeSinceStartup>wait) { wait = Time.realtimeSinceStartup+0.01f; fader-=0.05f; playstage.SetColor(new Color(1.0f,1.0f,1.0f,fader)); xback.SetColor(new Color(1.0f,1.0f,1.0f,fader));
		if(nextstep == "STARTGAME") { 
		if(selectchapter>0) selectleft.SetColor(new Color(1.0f,1.0f,1.0f,fader));
		if(selectchapter<maxlevels) selectright.SetColor(new Color(1.0f,1.0f,1.0f,fader));
		} else { 
		if(selectchapter==0) selectleft.SetColor(new Color(1.0f,1.0f,1.0f,fader));
		if(selectchapter==maxlevels) selectright.SetColor(new Color(1.0f,1.0f,1.0f,fader)); }
		} 
		if(nextstep == "STARTGAME") { playstage.Hide(true); audio.volume = fader; }  }
		// At fader 0 during a start, the first stage of the chapter is named as chapter index plus
		// one, so selectchapter 2 gives stage3_1. The loader scene is then loaded and reads
		// GameControl.nextstep.
		if(fader<=0) { if(nextstep == "STARTGAME") { GameControl.lifes = 15; GameControl.level = 1; GameControl.dead = 0; GameControl.nextstep = string.Empty;
				if(selectchapter==0) GameControl.nextstep = "stage1_1";
				if(selectchapter==1) GameControl.nextstep = "stage2_1";
				if(selectchapter==2) GameControl.nextstep = "stage3_1";
				if(selectchapter==3) GameControl.nextstep = "stage4_1";
				if(selectchapter==4) GameControl.nextstep = "stage5_1";
				if(selectchapter==5) GameControl.nextstep = "stage6_1";
				if(selectchapter==6) GameControl.nextstep = "stage7_1";
				if(selectchapter==7) GameControl.nextstep = "stage8_1";
				if(selectchapter==8) GameControl.nextstep = "stage9_1";
				if(selectchapter==9) GameControl.nextstep = "stage10_1";
				
				Application.LoadLevel("loader"); } } } }	
	}
	
	/// <summary>
	/// Fills the five high-score rows from GameControl.hsnames and hsscores, repeating the same
	/// steps per row. A name that is empty or a single space leaves its 15 glyphs hidden and
	/// static. Any other name is shown one character per glyph, through an animation named by that
	/// character, so it needs at least 15 characters. Scores are right-aligned into five slots at
	/// index i + (5 - length): 730 has length 3 and fills slots 2, 3 and 4, leaving 0 and 1 hidden,
	/// so a score may have at most five digits.
	/// </summary>
	public virtual void Updatehighscore () {
	cn = GameControl.hsnames[0].ToString(); i=0;
	while(i<15) { hsnam0[i].Hide(true); if(!string.IsNullOrEmpty(cn) && cn!=" ") { hsnam0[i].PlayAnim(cn.Substring(i,1)); hsnam0[i].Hide(false); } else hsnam0[i].RevertToStatic(); i++; }
	cn=GameControl.hsscores[0].ToString(); i=0; for(;i<5;i++) { hscore0[i].Hide(true); }
	i = 0;
	if(cn.Length>0) {
	for(;i<cn.Length;i++) { hscore0[i+(5-cn.Length)].PlayAnim(cn.Substring(i,1)); hscore0[i+(5-cn.Length)].Hide(false); }
	}
	cn = GameControl.hsnames[1].ToString(); i=0;
	while(i<15) { hsnam1[i].Hide(true); if(!string.IsNullOrEmpty(cn) && cn!=" ") { hsnam1[i].PlayAnim(cn.Substring(i,1)); hsnam1[i].Hide(false); } else hsnam1[i].RevertToStatic(); i++; }
	cn=GameControl.hsscores[1].ToString(); i=0; for(;i<5;i++) { hscore1[i].Hide(true); }
	i = 0;
	if(cn.Length>0) {
	for(;i<cn.Length;i++) { hscore1[i+(5-cn.Length)].PlayAnim(cn.Substring(i,1)); hscore1[i+(5-cn.Length)].Hide(false); }
	}
	cn = GameControl.hsnames[2].ToString(); i=0;
	while(i<15) { hsnam2[i].Hide(true); if(!string.IsNullOrEmpty(cn) && cn!=" ") { hsnam2[i].PlayAnim(cn.Substring(i,1)); hsnam2[i].Hide(false); } else hsnam2[i].RevertToStatic(); i++; }
	cn=GameControl.hsscores[2].ToString(); i=0; for(;i<5;i++) { hscore2[i].Hide(true); }
	i = 0;
	if(cn.Length>0) {
	for(;i<cn.Length;i++) { hscore2[i+(5-cn.Length)].PlayAnim(cn.Substring(i,1)); hscore2[i+(5-cn.Length)].Hide(false); }
	}
	cn = GameControl.hsnames[3].ToString(); i=0;
	while(i<15) { hsnam3[i].Hide(true); if(!string.IsNullOrEmpty(cn) && cn!=" ") { hsnam3[i].PlayAnim(cn.Substring(i,1)); hsnam3[i].Hide(false); } else hsnam3[i].RevertToStatic(); i++; }
	cn=GameControl.hsscores[3].ToString(); i=0; for(;i<5;i++) { hscore3[i].Hide(true); }
	i = 0;
	if(cn.Length>0) {
	for(;i<cn.Length;i++) { hscore3[i+(5-cn.Length)].PlayAnim(cn.Substring(i,1)); hscore3[i+(5-cn.Length)].Hide(false); }
	}
	cn = GameControl.hsnames[4].ToString(); i=0;
	while(i<15) { hsnam4[i].Hide(true); if(!string.IsNullOrEmpty(cn) && cn!=" ") { hsnam4[i].PlayAnim(cn.Substring(i,1)); hsnam4[i].Hide(false); } else hsnam4[i].RevertToStatic(); i++; }
	cn=GameControl.hsscores[4].ToString(); i=0; for(;i<5;i++) { hscore4[i].Hide(true); }
	i = 0;
	Debug.Log(cn.Length);
	if(cn.Length>0) {
	for(;i<cn.Length;i++) { hscore4[i+(5-cn.Length)].PlayAnim(cn.Substring(i,1)); hscore4[i+(5-cn.Length)].Hide(false); }
	}
	}
	
	/// <summary>
	/// Step machine for the pointer demo, advanced once per frame from Update. Moves ease a
	/// twentieth of the gap per frame: from x 18 toward -15.77 the gap of 33.77 shrinks 5% a frame
	/// and enters the press window (-16, -15) after about 74 frames. Each press plays the press
	/// animation, dips the pressed banner's scale so Update eases it back, and waits one second.
	/// </summary>
	public virtual void handanis () {
		// Mode 1 holds the pointer off to the right until handtime, then fades it in and starts
		// the move to the first banner.
		if(handmode==1) { 
			hand.transform.position = new Vector3(18,-31.5f,-7.5f);
			if(Time.realtimeSinceStartup>handtime) {
			handin = true;
			handmode = 2;
			}
		}
		if(handmode==2) { 
			hand.transform.position = new Vector3(hand.transform.position.x - (hand.transform.position.x + 15.77f)/20, hand.transform.position.y,hand.transform.position.z);
			hand.transform.position = new Vector3(hand.transform.position.x, hand.transform.position.y - (hand.transform.position.y + 31.61f)/20,hand.transform.position.z);
			if(hand.transform.position.x>-16)
			if(hand.transform.position.x<-15)
			{ handtime = Time.realtimeSinceStartup + 1; hand.PlayAnim("press");
				banner1.transform.localScale = new Vector3(0.39f, banner1.transform.localScale.y, banner1.transform.localScale.z);
				banner1.transform.localScale = new Vector3(banner1.transform.localScale.x, 0.39f, banner1.transform.localScale.z);
			handmode = 3;
			}
		}
		// Modes 3 and 5 only wait out the second after a press.
		if(handmode==3) if(Time.realtimeSinceStartup>handtime) handmode = 4;
		// Mode 4 moves to the second banner and presses inside the window (-1, 1).
		if(handmode==4) { 
			hand.transform.position = new Vector3(hand.transform.position.x - (hand.transform.position.x + 0)/20, hand.transform.position.y,hand.transform.position.z);
			if(hand.transform.position.x>-1)
			if(hand.transform.position.x<1)
			{ handtime = Time.realtimeSinceStartup + 1; hand.PlayAnim("press");
				banner2.transform.localScale = new Vector3(0.39f, banner2.transform.localScale.y, banner2.transform.localScale.z);
				banner2.transform.localScale = new Vector3(banner2.transform.localScale.x, 0.39f, banner2.transform.localScale.z);
			handmode = 5;
			}
		}
		if(handmode==5) if(Time.realtimeSinceStartup>handtime) handmode = 6;
		// Mode 6 moves away toward (12, -40) and ends the demo with a fade-out once x is between
		// 10 and 16.
		if(handmode==6) {
			hand.transform.position = new Vector3(hand.transform.position.x - (hand.transform.position.x - 12f)/20, hand.transform.position.y,hand.transform.position.z);
			hand.transform.position = new Vector3(hand.transform.position.x, hand.transform.position.y - (hand.transform.position.y + 40f)/20,hand.transform.position.z);
			if(hand.transform.position.x>10)
			if(hand.transform.position.x<16)
			{ handin = false; handmode = 0; }
		}
		
		// Modes 8 to 11 repeat the demo for the single news banner: it presses near x -7.83 and
		// leaves toward (10, -45). The exit window (1, 9) lies short of that x target, so the demo
		// ends on the way out.
		if(handmode==8) { 
			hand.transform.position = new Vector3(18,-31.5f,-9.5f);
			if(Time.realtimeSinceStartup>handtime) {
			handin = true;
			handmode = 9;
			}
		}
		if(handmode==9) { 
			hand.transform.position = new Vector3(hand.transform.position.x - (hand.transform.position.x + 7.83f)/20, hand.transform.position.y,hand.transform.position.z);
			hand.transform.position = new Vector3(hand.transform.position.x, hand.transform.position.y - (hand.transform.position.y + 31.61f)/20,hand.transform.position.z);
			if(hand.transform.position.x>-8.5f)
			if(hand.transform.position.x<-7)
			{ handtime = Time.realtimeSinceStartup + 1; hand.PlayAnim("press");
				newsbanner.transform.localScale = new Vector3(2.2f, newsbanner.transform.localScale.y, newsbanner.transform.localScale.z);
				newsbanner.transform.localScale = new Vector3(newsbanner.transform.localScale.x, 1.2f, newsbanner.transform.localScale.z);
			handmode = 10;
			}
		}
		if(handmode==10) if(Time.realtimeSinceStartup>handtime) handmode = 11;
		if(handmode==11) { 
			hand.transform.position = new Vector3(hand.transform.position.x - (hand.transform.position.x - 10f)/40, hand.transform.position.y,hand.transform.position.z);
			hand.transform.position = new Vector3(hand.transform.position.x, hand.transform.position.y - (hand.transform.position.y + 45f)/25,hand.transform.position.z);
			if(hand.transform.position.x>1)
			if(hand.transform.position.x<9)
			{ handin = false; handmode = 0; }
		}
	}
	
	/// <summary>
	/// Builds a localized HTML invitation for languages 0 to 3, linking to
	/// GameControl.googleplaystorelink, but only when storeisamazon is false. Otherwise, or for any
	/// other language, the subject and body stay empty. The composer then opens with no recipient
	/// and the HTML flag set.
	/// </summary>
	public virtual void createemail () {
		body = string.Empty;
		subject = string.Empty;
		if(!GameControl.storeisamazon) { if(GameControl.language==0) { 
		subject = "I'm playing a cool game!";			
		body = "<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\"><html xmlns=\"http://www.w3.org/1999/xhtml\"><head><meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\" /><body>I have a lot of fun with an adventure game called Pep the dragon!<br /><br />Maybe you want to play it too?<br />You can download the <strong>FREE</strong> game for your android device here:<br /><a href=\""+GameControl.googleplaystorelink+"\"><strong>GOOGLE PLAY STORE</a></strong><br>"+GameControl.googleplaystorelink+"<br /><br />If you want to play more games,<br />please go to <a href=\"http://www.lanrodex.com\"><strong>http://www.lanrodex.com</strong></a></p></body></html>";
		} else if(GameControl.language==1) { 
		subject = "Ich spiele gerade ein tolles Spiel...";			
		body = "<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\"><html xmlns=\"http://www.w3.org/1999/xhtml\"><head><meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\" /><body>Ich habe viel Spaß mit dem Jump&Run Spiel \"Pep the dragon\"!<br /><br />Vielleicht willst du es auch spielen?<br />Du kannst es <strong>GRATIS</strong> für dein Android Device hier runterladen:<br /><a href=\""+GameControl.googleplaystorelink+"\"><strong>GOOGLE PLAY STORE</a></strong><br>"+GameControl.googleplaystorelink+"<br /><br />Willst du noch andere Spiele spielen?<br />Besuche <a href=\"http://www.lanrodex.com\"><strong>http://www.lanrodex.com</strong></a></p></body></html>";			
		} else if(GameControl.language==2) { 
		subject = "Estoy jugando un juego muy bueno...";			
		body = "<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\"><html xmlns=\"http://www.w3.org/1999/xhtml\"><head></head><body><!DOCTYPE HTML PUBLIC \"-//W3C//DTD HTML 4.0 Transitional//EN\">"+
		"<span lang=\"es-ES\" xml:lang=\"es-ES\">Me lo paso muy bien con este juego!<br />También lo quieres jugar?<br />Puedes descargarlo aquí GRATIS para Android:<br /><a href=\""+GameControl.googleplaystorelink+"\"><strong>GOOGLE PLAY STORE</a></strong><br>"+GameControl.googleplaystorelink+"<br /><br />Quieres  jugar otros juegos?<br />Visita <U><a href=\"http://www.lanrodex.com/\">http://www.lanrodex.com</a></U></span></p></body></html>";
			
		} else if(GameControl.language==3) { 
		subject = "Je m’amuse bien avec Pep le dragon!";			
		body = "<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\"><html xmlns=\"http://www.w3.org/1999/xhtml\"><head><meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\" /><body>Je suis en train de jouer un jeu formidable…<br /><br />Peut-être que tu veux le jouer aussi?<br />Tu peux le télécharger <strong>GRATUITEMENT:</strong><br /><a href=\""+GameControl.googleplaystorelink+"\"><strong>GOOGLE PLAY STORE</a></strong><br>"+GameControl.googleplaystorelink+"<br /><br />Tu veux d’autres jeux? Visite <br /><a href=\"http://www.lanrodex.com\"><strong>http://www.lanrodex.com</strong></a></p></body></html>";			
		}	}
		Prime31.EtceteraAndroid.showEmailComposer(string.Empty, subject, body, true);
	}
	
}
