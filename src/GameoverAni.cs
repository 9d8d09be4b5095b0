/*
 * Runs the game-over scene as a state machine in Update, switched by mode: 0 shows the final
 * score, 1 is name entry for a new high score, 2 fades to black, and 4 is the win panel. At full
 * black, mode 2 either opens name entry or loads the main scene. When the score reaches the table,
 * Start sets betterscore, so the first fade to black opens name entry instead of leaving; clearing
 * betterscore there makes the next fade load the main scene. Pressing READY has savehighscore
 * write the name into GameControl's table and persist it through SystemManager. Taps are pointer
 * raycasts, matched by the collider's name.
 */
using UnityEngine;

[System.Serializable]
public class GameoverAni : MonoBehaviour
{
    private GameControl gc;
    private SystemManager sm;
    private int mode; // 0 = score screen 1 = name input 2 fadeout till next scene
    public PackedSprite blackfade;
    /// <summary>
    /// 1 fades the black sprite away to reveal the scene, -1 fades to black, and 0 means idle, when
    /// the score and win panels take taps.
    /// </summary>
    public int fadetoblack = 1;
    /// <summary>
    /// Alpha of blackfade. It falls by 0.025 per step when revealing (40 steps from 1 to 0) and
    /// rises by 0.05 when covering (20 steps).
    /// </summary>
    public float bfalpha = 1.0f;
    /// <summary>
    /// Realtime gate for fade steps. Each step pushes it 0.001 s ahead, so in practice a fade takes
    /// at most one step per frame.
    /// </summary>
    public float slow;
    public RaycastHit hit;
    /// <summary>
    /// Stays 1 until the opening clip audios[0] has played once on the score panel.
    /// </summary>
    public int voice = 1;
    /// <summary>
    /// Earliest realtime at which mode 2 may load the main scene. It is set 0.5 s ahead when the
    /// fade to black starts.
    /// </summary>
    public float wait;
    /// <summary>
    /// Phase shared by the background bob in mode 0 (advancing 1 per second) and the cursor blink
    /// in mode 1 (advancing 2 per second).
    /// </summary>
    private float sinus;
    /// <summary>
    /// The score as a digit string, one character per digit sprite.
    /// </summary>
    private string cn = "";
    //spacing 0.5 for all pngs + -20
    public PackedSprite gameoverback;
    /// <summary>
    /// Digit sprites. Updatehnums uses indices 0 to 4, one per digit of a score capped at 99999.
    /// </summary>
    public PackedSprite[] numshn;
    public PackedSprite langameover;
    public PackedSprite langyourscore;
    public PackedSprite langtryagain;

    //Languages....
    public GameObject en;
    public GameObject de;
    public GameObject es;
    public GameObject fr;
    
    //Next Options....
    public PackedSprite wina;
    public PackedSprite winb;
    /// <summary>
    /// Start shows conti when the score qualifies for the table and tryag otherwise, hiding the
    /// other one.
    /// </summary>
    public PackedSprite conti;
    public PackedSprite tryag;
    
    //audio
    public AudioClip[] audios;
    /// <summary>
    /// Kept at the camera's x each frame. Clips audios[0] to audios[5] are all played through it.
    /// </summary>
    public GameObject source;
    /// <summary>
    /// Fifteen name slots, each an underscore until a letter is entered. The strings also serve as
    /// animation names for the letter sprites.
    /// </summary>
    private string[] entername = new string[]{"_","_","_","_","_","_","_","_","_","_","_","_","_","_","_"};
    /// <summary>
    /// 1 while a qualifying score still has to pass through name entry. Mode 2 checks it at full
    /// black to choose between opening name entry and loading the main scene.
    /// </summary>
    private int betterscore;
    /// <summary>
    /// Next slot to fill, from 0 to 15. A letter fills the slot and raises it; DEL lowers it and
    /// resets that slot.
    /// </summary>
    private int enterpos;
    /// <summary>
    /// Loop counter shared by Updateletters, savehighscore and Updatehnums. Their loops do not
    /// nest, and each resets it before use.
    /// </summary>
    private int i = 0;
    public PackedSprite[] letters; // 0 - 15
    public PackedSprite cursor;
    /// <summary>
    /// Rank reached by the score, from 1 (the lowest table slot) to 5 (first place). savehighscore
    /// writes into index 5 minus topscore.
    /// </summary>
    private int topscore;	
    private float timer;
    /// <summary>
    /// Built by savehighscore from all fifteen slots, underscores included.
    /// </summary>
    private string newname = "";
    private string nextletter="";
    /// <summary>
    /// X offset that centres the score digits; Updatehnums computes it.
    /// </summary>
    public float mp = 0;
	// Use this for initialization
	public virtual void Start ()
    {
        // Puts the audio source at the camera's x; Update repeats this every frame as the camera
        // moves between panels.
        Vector3 sourcepos = source.transform.position;
        sourcepos.x = Camera.main.transform.position.x;
        source.transform.position = sourcepos;
		
        // Only the your-score label is scaled by upscale here, with its x and y set separately.
        GameControl.upscale = UnityEngine.Screen.height / 640f;
        Debug.Log("Screen.height: " + UnityEngine.Screen.height + ", gc.upscale: " + GameControl.upscale);
        if(GameControl.upscale < 1)
		{
            GameControl.upscale = 1;
        }
        
        langameover.PlayAnim(GameControl.language);
        
        langyourscore.PlayAnim(GameControl.language);
        Vector3 yourscorescale = langyourscore.transform.localScale;
        yourscorescale.x = GameControl.upscale;
        langyourscore.transform.localScale = yourscorescale;
        yourscorescale = langyourscore.transform.localScale;
        yourscorescale.y = GameControl.upscale;
        langyourscore.transform.localScale = yourscorescale;
        
        langtryagain.PlayAnim(GameControl.language);
        
        // The scene opens fully black and fades in.
        fadetoblack = 1;
        bfalpha = 1;
        
        // Updatehnums runs before the table test below, so a score above 99999 is compared as
        // 99999.
        Updatehnums();
        Updateletters();
        
        // The test uses >=, so a score equal to the lowest entry still qualifies. Only the
        // keyboard panel matching the current language is moved to y 0.
        if(GameControl.score >= GameControl.hsscores[4])
		{
            betterscore = 1;
            if(GameControl.language == 0)
			{
                Vector3 enpos = en.transform.position;
                enpos.y = 0;
                en.transform.position = enpos;
            }
			if(GameControl.language == 1)
			{
                Vector3 depos = de.transform.position;
                depos.y = 0;
                de.transform.position = depos;
            }
			if(GameControl.language == 2)
			{
                Vector3 espos = es.transform.position;
                espos.y = 0;
                es.transform.position = espos;
            }
			if(GameControl.language == 3)
			{
                Vector3 frpos = fr.transform.position;
                frpos.y = 0;
                fr.transform.position = frpos;
            }
            
            conti.Hide(false);
            tryag.Hide(true);
            conti.PlayAnim(GameControl.language);
            // Each threshold passed raises the rank. With the default table, a score of 5000
            // passes indices 4, 3 and 2, giving topscore 3, which savehighscore stores at index 2.
            topscore = 1;
            if(GameControl.score >= GameControl.hsscores[3])
				topscore = 2;
			if(GameControl.score >= GameControl.hsscores[2])
				topscore = 3;
			if(GameControl.score >= GameControl.hsscores[1])
				topscore = 4;
			if(GameControl.score >= GameControl.hsscores[0])
				topscore = 5;	
            	
		}
		else
		{
            conti.Hide(true);
            tryag.Hide(false);
            tryag.PlayAnim(GameControl.language);
		}
		
        // A win overrides the score panel: the camera goes to x 100 and mode 4 waits for
        // ButtonWindone. A betterscore set above still routes the later fade through name entry.
        if(GameControl.comingfromwin == 1)
		{
            GameControl.endadmob = true;
            wina.PlayAnim(GameControl.language);
            winb.PlayAnim(GameControl.language);
            Vector3 campos = Camera.main.transform.position;
            campos.x = 100;
            Camera.main.transform.position = campos;
            fadetoblack = 1;
            mode = 4;
        }
	}
	
	/// <summary>
	/// Hides all fifteen letter sprites, then shows each again playing the animation named by its
	/// slot, so every slot, filled or not, is redrawn. letters must hold at least fifteen sprites.
	/// </summary>
	public virtual void Updateletters()
	{
        for(i = 0; i < 15; i ++)
		{
            letters[i].Hide(true);
        }
        for(i = 0; i < 15; i ++)
		{
            letters[i].Hide(false);
            letters[i].PlayAnim(entername[i]);
            letters[i].transform.localScale = new Vector3(0.8f,0.8f,1);
        }
    }

	public virtual void Update ()
    {
        // The mode blocks run in the order 1, 2, 0, 4. When mode 0 switches to 2, mode 2's block
        // has already run, so the change takes effect next frame.
        Vector3 sourcepos = source.transform.position;
        sourcepos.x = Camera.main.transform.position.x;
        source.transform.position = sourcepos;

        if(mode == 1)
		{
            GameControl.endadmob = true;
            
            // The cursor is visible while enterpos is below 14, sitting at x = 35 + 0.9 per slot
            // (slot 3 gives 37.7) and blinking with alpha |sin(sinus)|.
            if(enterpos < 14)
			{
                sinus += Time.deltaTime*2;
                cursor.SetColor(new Color(1,1,1,Mathf.Abs(Mathf.Sin(sinus))));
                Vector3 cursorpos = cursor.transform.position;
                cursorpos.x = 35 + enterpos * 0.9f;
                cursor.transform.position = cursorpos;
                cursor.Hide(false);
            }
			else
			{
            cursor.Hide(true);
			}

            // The ray is cast every frame, but only a Fire1 release acts on it. The hit collider's
            // name is the key pressed.
            bool hitButton = Physics.Raycast(Camera.main.ScreenPointToRay(new Vector3(Input.mousePosition.x,Input.mousePosition.y,0)), out hit);
            if(Input.GetButtonUp("Fire1"))
			{
                if(hitButton)
				{
                    nextletter = hit.collider.gameObject.name;
                    if(nextletter == "DEL" || nextletter == "READY")
					{
                        // DEL at slot 0 does nothing.
                        if(nextletter == "DEL" && enterpos > 0)
						{
                            source.audio.PlayOneShot(audios[3]);
                            enterpos--;
                            entername[enterpos] = "_";
                            Updateletters();
                        }
                        // READY saves at once and starts the fade to black. betterscore was
                        // cleared on entering name entry, so mode 2 will load the main scene once
                        // wait has passed.
                        if(nextletter == "READY")
						{
                            mode = 2;
                            bfalpha = 0;
                            source.audio.PlayOneShot(audios[0]);
                            fadetoblack = -1;
                            wait = Time.realtimeSinceStartup + 0.5f;
                            savehighscore();
                        }
                    }
					else if(enterpos < 15)
					{
                        // Any other collider name is taken as a letter. With all fifteen slots
                        // full, the else branch plays audios[4] instead.
                        source.audio.PlayOneShot(audios[2]);
                        entername[enterpos] = nextletter;
                        enterpos++;
                        Updateletters();
                    }
					else
						source.audio.PlayOneShot(audios[4]);
                }
            }
            
            // Fade-in after the camera reaches the keyboard. The sprite's scale grows from 2 to 12
            // as alpha falls from 1 to 0.
            if(fadetoblack == 1)
			{
                blackfade.Hide(false);
                blackfade.transform.localScale = new Vector3(2+(1-bfalpha)*10,2+(1-bfalpha)*10,1);
                blackfade.SetColor(new Color(1,1,1,bfalpha));
                blackfade.PlayAnim(0);
                if(Time.realtimeSinceStartup > slow)
				{
                    slow = Time.realtimeSinceStartup + 0.001f;
                    bfalpha -= 0.025f;
                    if(bfalpha <= 0)
					{
                        blackfade.Hide(true);
                        fadetoblack = 0;
                    }
                }
            }
        }
        
        
        if(mode == 2)
		{
            // audio.volume is this object's own AudioSource. It is lowered along with the fade
            // only when leaving without name entry.
            if(fadetoblack == -1)
			{
                blackfade.Hide(false);
                GameControl.fad = 1;
                blackfade.transform.localScale = new Vector3(2.5f,2.5f,1);
                blackfade.PlayAnim(1);
                blackfade.SetColor(new Color(1,1,1,bfalpha));
                
                if(Time.realtimeSinceStartup > slow)
				{
                    slow = Time.realtimeSinceStartup + 0.001f;
                    bfalpha += 0.05f;
                    if(bfalpha < 1 && betterscore == 0) audio.volume = 1 - bfalpha;
                    // Fully black: a pending qualifying score turns into name entry, with the
                    // camera at x 38 and a new fade-in. Otherwise, once wait has passed, the main
                    // scene for the current language loads.
                    if(bfalpha >= 1)
					{
                        bfalpha = 1;
                        blackfade.SetColor(new Color(1,1,1,bfalpha));
                        if(betterscore == 1)
						{
                            betterscore = 0;
                            mode = 1;
                            fadetoblack = 1;
                            bfalpha = 1;
                            Camera.main.transform.position = new Vector3(38,0,-10);
                            source.audio.PlayOneShot(audios[5]);
                        }
						else if(Time.realtimeSinceStartup > wait)
						{
                            GameControl.endadmob = true;
                            if(GameControl.language == 0)
								Application.LoadLevel("mainEN");
							if(GameControl.language == 1)
								Application.LoadLevel("mainDE");
							if(GameControl.language == 2)
								Application.LoadLevel("mainES");
							if(GameControl.language == 3)
								Application.LoadLevel("mainFR");
                        }
                    }
                }
            }
        }
        
        if(mode == 0)
		{
            // The score panel is viewed at camera x -20, which is where Updatehnums placed the
            // digits.
            Camera.main.transform.position = new Vector3(-20,0,-10);
            sinus += Time.deltaTime*1;
            Vector3 backpos = gameoverback.transform.position;
            // Moves the background a tenth of the way toward y = 0.5 - 0.5*sin(sinus), a target
            // that swings between 0 and 1, so it bobs with easing.
            backpos.y -= (backpos.y - 0.5f + Mathf.Sin(sinus)*0.5f) / 10;
            gameoverback.transform.position = backpos;
            
            if(voice == 1)
			{
                // Plays audios[0] once, on the first frame the background's x is below 20.
                if(gameoverback.transform.position.x < 20)
				{
                    voice = 0;
                    source.audio.PlayOneShot(audios[0]);
                }
            }
            
            if(fadetoblack == 1)
			{
                blackfade.Hide(false);
                blackfade.transform.localScale = new Vector3(2+(1-bfalpha)*10,2+(1-bfalpha)*10,1);
                blackfade.SetColor(new Color(1,1,1,bfalpha));
                blackfade.PlayAnim(0); 
                if(Time.realtimeSinceStartup > slow)
				{
                    slow = Time.realtimeSinceStartup + 0.001f;
                    bfalpha -= 0.025f;
                    if(bfalpha <= 0)
					{
                        blackfade.Hide(true);
                        fadetoblack = 0;
                    }
                }
            }
            
            // The switch to mode 2 takes effect next frame, because the mode 2 block has already
            // run this frame.
            if(fadetoblack == -1)
			{
                wait = Time.realtimeSinceStartup + 0.5f;
                mode = 2;
            }
            
            // Taps are read only after the fade-in has finished.
            if(fadetoblack == 0)
			{
                if(Input.GetButtonUp("Fire1"))
				{
                    bool hitButton = Physics.Raycast(Camera.main.ScreenPointToRay(new Vector3(Input.mousePosition.x,Input.mousePosition.y,0)), out hit);
                    if(hitButton == true)
					{
                        if(GameControl.isPirated == false && hit.collider.gameObject.name == "ButtontoMain")
						{
                            fadetoblack = -1;
                            source.audio.PlayOneShot(audios[1]);
                        }
                    }
                }
            }
        }
        
        
        // Win panel. Its fade-in matches the score panel's, but it answers only ButtonWindone.
        if(mode == 4)
		{
            if(fadetoblack == 1)
			{
                blackfade.Hide(false);
                blackfade.transform.localScale = new Vector3(2+(1-bfalpha)*10,2+(1-bfalpha)*10,1);
                blackfade.SetColor(new Color(1,1,1,bfalpha));
                blackfade.PlayAnim(0);
                if(Time.realtimeSinceStartup > slow)
				{
                    slow = Time.realtimeSinceStartup + 0.001f;
                    bfalpha -= 0.025f;
                    if(bfalpha <= 0)
					{
                        blackfade.Hide(true);
                        fadetoblack = 0;
                    }
                }
            }
            
            
            if(fadetoblack == -1)
			{
                wait = Time.realtimeSinceStartup + 0.5f;
                mode = 2;
            }
            if(fadetoblack == 0)
			{
                if(Input.GetButtonUp("Fire1"))
				{
                    bool hitButton = Physics.Raycast(Camera.main.ScreenPointToRay(new Vector3(Input.mousePosition.x,Input.mousePosition.y,0)), out hit);
                    if(hitButton == true)
					{
                        // Unlike mode 0, this sets mode 2 directly. It still first runs next
                        // frame, because the mode 2 block comes earlier in Update.
                        if(hit.collider.gameObject.name == "ButtonWindone")
						{
                            fadetoblack = -1;
                            mode = 2;
                            source.audio.PlayOneShot(audios[1]);
                        }
                    }
                }
            }
        }
	}
	
	/// <summary>
	/// Called from READY. Builds the name from the fifteen slots, then inserts the score and name
	/// at index 5 - topscore, shifting each lower entry down one and dropping the old index 4. For
	/// topscore 3, index 3 moves to 4, index 2 moves to 3, and index 2 gets the new entry. Scores
	/// and names move in step, so each name stays paired with its score.
	/// </summary>
	public virtual void savehighscore()
	{
        //write highscore etc..
        for(i = 0; i < 15; i ++)
		{
            newname += entername[i];
        }

        if(topscore == 1)
		{
            GameControl.hsscores[4] = GameControl.score;
            GameControl.hsnames[4] = newname;
        }
        if(topscore == 2)
		{
            GameControl.hsscores[4] = GameControl.hsscores[3];
            GameControl.hsscores[3] = GameControl.score;
            
            GameControl.hsnames[4] = GameControl.hsnames[3];
            GameControl.hsnames[3] = newname;
        }
        if(topscore == 3)
		{
            GameControl.hsscores[4] = GameControl.hsscores[3];
            GameControl.hsscores[3] = GameControl.hsscores[2];
            GameControl.hsscores[2] = GameControl.score;
            
            GameControl.hsnames[4] = GameControl.hsnames[3];
            GameControl.hsnames[3] = GameControl.hsnames[2];
            GameControl.hsnames[2] = newname;
            
        }
        if(topscore == 4)
		{
            GameControl.hsscores[4] = GameControl.hsscores[3];
            GameControl.hsscores[3] = GameControl.hsscores[2];
            GameControl.hsscores[2] = GameControl.hsscores[1];
            GameControl.hsscores[1] = GameControl.score;
            
            GameControl.hsnames[4] = GameControl.hsnames[3];
            GameControl.hsnames[3] = GameControl.hsnames[2];
            GameControl.hsnames[2] = GameControl.hsnames[1];
            GameControl.hsnames[1] = newname;
        }
        if(topscore == 5)
		{
            GameControl.hsscores[4] = GameControl.hsscores[3];
            GameControl.hsscores[3] = GameControl.hsscores[2];
            GameControl.hsscores[2] = GameControl.hsscores[1];
            GameControl.hsscores[1] = GameControl.hsscores[0];
            GameControl.hsscores[0] = GameControl.score;
            
            GameControl.hsnames[4] = GameControl.hsnames[3];
            GameControl.hsnames[3] = GameControl.hsnames[2];
            GameControl.hsnames[2] = GameControl.hsnames[1];
            GameControl.hsnames[1] = GameControl.hsnames[0];
            GameControl.hsnames[0] = newname;
        }   
        // Persists the updated table.
        SystemManager.savedata();
    }
    
    
    //>>>>>>>>>>>>>>>>>>>>>>>>>>HS Numbers
	
	public virtual void Updatehnums()
	{
        // Hides all five digit sprites before redrawing.
        numshn[0].Hide(true);
        numshn[1].Hide(true);
        numshn[2].Hide(true);
        numshn[3].Hide(true);
        numshn[4].Hide(true);
        // A zero score shows only the middle sprite, numshn[2], with whatever frame it already
        // has.
        if(GameControl.score == 0) numshn[2].Hide(false);
        // The cap keeps the digit count within the five sprites. It also changes GameControl.score
        // itself.
        if(GameControl.score > 99999) GameControl.score = 99999;  
        if(GameControl.score > 0)
		{
            cn = GameControl.score.ToString();
            // mp centres the row. For example, 750 has 3 digits, so mp = -2.5 and the digits sit
            // at x -22.5, -21 and -19.5.
            mp = -cn.Length*0.5f - 1;

            for(i = 0; i < (cn.Length); i ++)
			{
                numshn[i].Hide(false);
                numshn[i].PlayAnim(cn.Substring(i,1));
                Vector3 numpos = numshn[i].transform.position;
                numpos.x = i*1.5f + mp - 20;
                numshn[i].transform.position = numpos;
            }
        }
    }
}
