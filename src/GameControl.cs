/*
 * Holds the game's shared state as public static fields, so every script reads and writes the same
 * values without needing a reference to an instance. The game-over screen below reads the score,
 * language and high-score table, and sets the upscale, fade and ad flags. No method in this class
 * touches the fields. Each starts at the initializer shown when the class is first used and keeps
 * its value across Application.LoadLevel scene changes, since statics belong to the type, not to a
 * scene object. The NonSerialized attributes keep Unity from saving them with any component.
 */
using UnityEngine;

[System.Serializable]
public class GameControl : MonoBehaviour
{
    /// <summary>
    /// Starts at 1. As a float it compares numerically, so 1.1 counts as greater than 1.
    /// </summary>
    [System.NonSerialized]
    public static float version = 1;
    [System.NonSerialized]
    public static string menu = "";
    /// <summary>
    /// GameoverAni.Start sets it to Screen.height / 640, floored at 1. For example, a
    /// 1280-pixel-tall screen gives 2, while 480 pixels gives 0.75, which is raised to 1, so it
    /// never shrinks what it scales.
    /// </summary>
    [System.NonSerialized]
    public static float upscale = 1;

    //>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>> BANNER URLs

    [System.NonSerialized]
    public static string bannerlink = "";
    [System.NonSerialized]
    public static string newbannerlink = ""; // 1
    [System.NonSerialized]
    public static string standardbannerlink = ""; // 2
    [System.NonSerialized]
    public static string bannerlinktwo = ""; // 3

    /// <summary>
    /// Both of these once-flags start at 1, not 0.
    /// </summary>
    [System.NonSerialized]
    public static int checkbanneronce = 1;
    [System.NonSerialized]
    public static int checklinkonce = 1;

    [System.NonSerialized]
    public static int webversion = 1;
    [System.NonSerialized]
    public static string jpglocal = "";
    [System.NonSerialized]
    public static string jpgname = "";
    [System.NonSerialized]
    public static string status = "";
    
    /// <summary>
    /// These two prompt strings start in English only; language does not select between them in
    /// this class.
    /// </summary>
    [System.NonSerialized]
    public static string reviewquestion = "Do you like this game?";
    [System.NonSerialized]
    public static string revieworder = "Please review the game if you do!";

    [System.NonSerialized]
    public static string ratmode = "";

    [System.NonSerialized]
    public static string bannerassetbundle_url = "";

    
    [System.NonSerialized]
    public static string appleId = "";

    [System.NonSerialized]
    public static string googleplayupdatelink = "";

    [System.NonSerialized]
    public static string ituneslink = "";

    [System.NonSerialized]
    public static string googleplaystorelink = "";

    [System.NonSerialized]
    public static string amazonstorelink = "";

    [System.NonSerialized]
    public static string amazonlink = "";
    
    /// <summary>
    /// All three store flags start false.
    /// </summary>
    [System.NonSerialized]
    public static bool storeisamazon = false;
    [System.NonSerialized]
    public static bool storeisready = false;
    [System.NonSerialized]
    public static bool buybuttonispressed = false;
    
    [System.NonSerialized]
    public static float androidtimeout = 0;
    [System.NonSerialized]
    public static bool startadbmob = false;
    /// <summary>
    /// The game-over screen sets this to true on entering the win panel, on every frame of name
    /// entry and just before loading the main scene. Nothing shown sets it back to false.
    /// </summary>
    [System.NonSerialized]
    public static bool endadmob = false;
    [System.NonSerialized]
    public static int adverruns = 0;
    [System.NonSerialized]
    public static int adveronce = 0;	
    [System.NonSerialized]
    public static int reviewonce = 0;
    [System.NonSerialized]
    public static int ipad = 0;

    /// <summary>
    /// A reference field, so it is null until assigned; myLoadedAssetBundle is the same, and
    /// assetbundleisloaded starts false.
    /// </summary>
    [System.NonSerialized]
    public static WWW bannerdownload;
    [System.NonSerialized]
    public static bool assetbundleisloaded;
    [System.NonSerialized]
    public static AssetBundle myLoadedAssetBundle;
    [System.NonSerialized]
    public static int bannercount = 0;
    
    //>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>
    [System.NonSerialized]
    public static int newgame = 0; //set to 1 if user starts a new game
    [System.NonSerialized]
    public static int numberofstarts = 0;


    [System.NonSerialized]
    public static bool promotion = false;
    [System.NonSerialized]
    public static bool updateavailable = false;
    [System.NonSerialized]
    public static int firsttime = 0; //1 if first time assistence was shown, 2 after oncomingfrommain, 0 if finished	
    [System.NonSerialized]
    public static int unlocked = 0;
    /// <summary>
    /// hearts and lifes both start at 15.
    /// </summary>
    [System.NonSerialized]
    public static int hearts = 15;
    [System.NonSerialized]
    public static float loudness = 4; //music and sound controls....	
    [System.NonSerialized]
    public static int tutorial = 1; // 0 off 1 first level known 2 allready known
    [System.NonSerialized]
    public static int fireworks = 0;
    [System.NonSerialized]
    public static bool sellprocess = false;
    [System.NonSerialized]
    public static bool waitforrate = false;
    [System.NonSerialized]
    public static int crystals = 0;	
    /// <summary>
    /// The game-over screen caps this at 99999 so it fits its five digit sprites, then ranks it
    /// against hsscores. The cap writes back into this field.
    /// </summary>
    [System.NonSerialized]
    public static int score = 0;	
    [System.NonSerialized]
    public static float width = 0;
    [System.NonSerialized]
    public static int exists = 0; 
    /// <summary>
    /// Also picks the animation index of each localized game-over sprite and which main scene is
    /// loaded. A value outside 0 to 3 loads no scene at all.
    /// </summary>
    [System.NonSerialized]
    public static int language = 0; //0 english 1 german 2 spanish 3 french
    [System.NonSerialized]
    public static float earthquakex = 0;
    [System.NonSerialized]
    public static float earthquakey = 0;
    [System.NonSerialized]
    public static int controler = -1; //-1 android, 0 ipad,1 sense,2 iphone
    [System.NonSerialized]
    public static int cheat = 0;
    /// <summary>
    /// When 1, the game-over screen opens on its win panel with the camera at x 100, instead of on
    /// the score panel.
    /// </summary>
    [System.NonSerialized]
    public static int comingfromwin = 0;
    
    [System.NonSerialized]
    public static int chapter = 0; // counts from zero
    [System.NonSerialized]
    public static int overlay = 1; //use menu overlay
    [System.NonSerialized]
    public static int firstscreen = 2;//from which in-game screen did the users escape (1=help 2=settings)
    [System.NonSerialized]
    public static int firstentry = 1;//did the user escape through level 14 (1) or any other level (2)
    /// <summary>
    /// Fourteen entries, with only the first starting unlocked. Indexing past 13 throws
    /// IndexOutOfRangeException.
    /// </summary>
    [System.NonSerialized]
    public static int[] locked = new int[] {0,1,1,1,1,1,1,1,1,1,1,1,1,1}; // which levels are locked (0 ,1)
    /// <summary>
    /// Kept in descending order, with index 0 the best and index 4 the lowest. A score at or above
    /// index 4 enters the table: the game-over screen shifts each lower entry down one and drops
    /// the old index 4. With these defaults, a score of 5000 passes 750, 2125 and 4240 but not
    /// 8320, so it lands at index 2 and 2125 falls off.
    /// </summary>
    [System.NonSerialized]
    public static int[] hsscores = new int[] {10225,8320,4240,2125,750}; //high score numbers.....
    /// <summary>
    /// Parallel to hsscores: whenever a score moves, its name moves with it. Entries are fifteen
    /// characters padded with underscores, matching the fifteen letter slots of name entry, where
    /// unfilled slots stay an underscore.
    /// </summary>
    [System.NonSerialized]	
    public static string[] hsnames = new string[]{"jonas_kleber___","mia_sorensen___","lukas_brenner__","clara_vogt_____","emil_hartwig___"}; //high score numbers.....	
    [System.NonSerialized]
    public static int paused = -1; //is the pausefunction used to unlock the finish....
    [System.NonSerialized]
    public static int magmaactive = 0;
    [System.NonSerialized]
    public static float magmasin = 0;
    [System.NonSerialized]
    public static float fixy = 0;
    /// <summary>
    /// Fixed length 104, all zero at start. Its length and that of messagedone (17) bound the
    /// indices other code may use.
    /// </summary>
    [System.NonSerialized]
    public static int[] sn = new int[104];
    [System.NonSerialized]
    public static int sound = -1; //background music plays...
    [System.NonSerialized]
    public static int outside = 0;
    [System.NonSerialized]
    public static bool comingfrommain = true;
    [System.NonSerialized]
    public static int lifes = 15;//health =0
    [System.NonSerialized]
    public static float zoom = 0; // used only to zoom ou in mainmenu
    [System.NonSerialized]
    public static int level = 1;
    [System.NonSerialized]
    public static int off = -450;
    [System.NonSerialized]
    public static int[] messagedone = new int[17];
    [System.NonSerialized]
    public static int magictip = 1;
    [System.NonSerialized]
    public static int invul = 1;
    /// <summary>
    /// Starts at 12.0f. It is a float, unlike most of the int counters around it.
    /// </summary>
    [System.NonSerialized]
    public static float grav = 12.0f;
    [System.NonSerialized]
    public static int pholonisdead = 0;
    [System.NonSerialized]
    public static int hover = 0; //hover mode...
    [System.NonSerialized]
    public static int alive = 1;
    [System.NonSerialized]
    public static int init = 1; //used for start reset
    [System.NonSerialized]
    public static float fade = -1;
    [System.NonSerialized]
    public static string loadlevel = "";
    [System.NonSerialized]
    public static string nextstep = "";
    [System.NonSerialized]
    public static int viewmode = 1;
    [System.NonSerialized]
    public static int screento = 1;
    [System.NonSerialized]
    public static int pauseused = 0; //would be cheat to keep true untill level is finished
    /// <summary>
    /// The game-over screen sets this to 1 while it fades to black before leaving or opening name
    /// entry.
    /// </summary>
    [System.NonSerialized]
    public static int fad = 0;
    [System.NonSerialized]
    public static int countcrystals = 0;
    [System.NonSerialized]
    public static int bonus = 0; // 0 bonus over
    [System.NonSerialized]
    public static int nextlevel = 0;//do you have to go to next level?
    [System.NonSerialized]
    public static int isground = 0;// is the main chracter standing or not....
    [System.NonSerialized]
    public static int dead = 0;// is the main chracter dead or not....
    [System.NonSerialized]
    public static float soundx = 0;
    [System.NonSerialized]
    public static int contact = 0;
    [System.NonSerialized]
    public static int cdir = 0;
    [System.NonSerialized]
    public static float respawnx = 0;
    [System.NonSerialized]
    public static float respawny = 0;
    /// <summary>
    /// Defaults to false. While true, the game-over score panel ignores taps on its ButtontoMain
    /// button, so that panel never starts its fade to the main menu.
    /// </summary>
    [System.NonSerialized]
    public static bool isPirated;
    [System.NonSerialized]
    public static float scal = 0;	
    [System.NonSerialized]
    public static int isjumping = 0;
    [System.NonSerialized]
    public static float pup = 0;
    [System.NonSerialized]
    public static int showmessage = 0;
    [System.NonSerialized]
    	public static int message = 0;
    [System.NonSerialized]
    public static float invultime = 0;	
    [System.NonSerialized]
    public static int freeze = 0;
    [System.NonSerialized]
    public static int px = 0;
    [System.NonSerialized]
    public static int py = 0;
    [System.NonSerialized]
    public static float rv = 0;
    [System.NonSerialized]
    public static int onenem = 0;
    [System.NonSerialized]	
    public static float sy = 0;
    [System.NonSerialized]
    public static int plat = 0;
    [System.NonSerialized]
    public static float pushx = 0;
    [System.NonSerialized]
    public static float pushy = 0;
    [System.NonSerialized]
    public static float tilt = 0; //for virtual x slider...
    [System.NonSerialized]
    public static float fader = 0;//fade to blac 
    [System.NonSerialized]
    public static int loadit = 0;
    [System.NonSerialized]
    public static int nocontactsfx = 0;
    [System.NonSerialized]
    public static int weapon = 0; // 0 = ammo 1chili 2fire	
    [System.NonSerialized]
    public static float bullets = 0;	
    [System.NonSerialized]
    public static int pickup = 0; // 0 = ammo 1chili 2fire
    [System.NonSerialized]
    public static int fireball = 0;
    [System.NonSerialized]
    public static int rainbow = 0;
    [System.NonSerialized]
    public static float bubble = 0;
    [System.NonSerialized]
    public static float bubbleheight = 0;
    [System.NonSerialized]
    public static int ball = 0;
    [System.NonSerialized]
    public static string sendprintme = "";
    [System.NonSerialized]
    public static int drawon = 0;
    [System.NonSerialized]
    public static int draw = 0;
       
    [System.NonSerialized]
    public static int gamecenter = 0;
    [System.NonSerialized]
    public static int launchgamecenterachievements = 0; //iOS only
    [System.NonSerialized]
    public static int launchgamecenterscores = 0; // iOS only	
    /// <summary>
    /// achievements and wassaved have 11 entries each, and reportachievement has 12. Code indexing
    /// them must stay below these lengths.
    /// </summary>
    [System.NonSerialized]
    public static int[] achievements = new int[11]; 
    [System.NonSerialized]
    public static int[] wassaved = new int[11]; //saving the achievements...	
    [System.NonSerialized]
    public static int[] reportachievement = new int[12];//triggered if called to send an achievement
    [System.NonSerialized]
    public static int saveachievement = -1; //-1 if ready for next save
    [System.NonSerialized]
    public static int goldcount = 0;	
    [System.NonSerialized]
    public static int diamondcount = 0;	
    [System.NonSerialized]
    public static int heartcount = 0;	
    
    [System.NonSerialized]
    public static int autoload = 1;//1 upward pressed autoload
    [System.NonSerialized]
    public static int oncespells = 1;
    /// <summary>
    /// Six entries with only the first set, the same length as allspells, so one index can address
    /// both.
    /// </summary>
    [System.NonSerialized]
    public static int[] magic = new int[] {1,0,0,0,0,0}; //for and sound
    [System.NonSerialized]
    public static int selectmagic = -1; //for and sound
    [System.NonSerialized]
    public static int firesize = 1; // #0 small #1 normal
    [System.NonSerialized]
    public static int[] allspells = new int[]{0,0,0,0,0,0};// 0) missing 1) owned	
    /// <summary>
    /// Opaque white, with every channel at 1.
    /// </summary>
    [System.NonSerialized]
    public static Color levelcol = new Color(1.0f,1.0f,1.0f,1.0f);
}
