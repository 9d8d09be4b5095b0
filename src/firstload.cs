/*
 * Runs once at startup. Awake sets frame rate, sleep and rotation settings, reads saved flags a0
 * to a9 into GameControl.wassaved and marks iPad devices. Start loads and re-saves data; when
 * GameControl.exists is not 1, it also sets controler to 1 and lowers firstscreen by one, not
 * below 0. Update fades the lanrodex sprite out, then loads the loadit scene.
 */
using UnityEngine;

[System.Serializable]
public class firstload : MonoBehaviour
{
 private GameControl gc;
 private int adver;
 private SystemManager sm;
 public RaycastHit hit;
 private int ready;
 public PackedSprite lanrodex;
 private string speech=string.Empty;
 private float currenttime;
 private float starttime;
 private bool once=true;
 private float alpha=1;
 private float beta=1;

 public void Awake ()
{
PlayerPrefs.SetString("installedversion","einspunktvier");
GameControl.unlocked=PlayerPrefs.GetInt("isunlocked");
Application.targetFrameRate=45;
// -1 is SleepTimeout.NeverSleep, so the screen stays on.
Screen.sleepTimeout=-1;
Screen.autorotateToLandscapeLeft=false;
Screen.autorotateToPortrait=false;
Screen.autorotateToPortraitUpsideDown=false;
Screen.autorotateToLandscapeRight=false;
if(SystemInfo.deviceModel.Contains("iPad"))
GameControl.ipad=1;
GameControl.wassaved[0]=PlayerPrefs.GetInt("a0",0);
GameControl.wassaved[1]=PlayerPrefs.GetInt("a1",0);
GameControl.wassaved[2]=PlayerPrefs.GetInt("a2",0);
GameControl.wassaved[3]=PlayerPrefs.GetInt("a3",0);
GameControl.wassaved[4]=PlayerPrefs.GetInt("a4",0);
GameControl.wassaved[5]=PlayerPrefs.GetInt("a5",0);
GameControl.wassaved[6]=PlayerPrefs.GetInt("a6",0);
GameControl.wassaved[7]=PlayerPrefs.GetInt("a7",0);
GameControl.wassaved[8]=PlayerPrefs.GetInt("a8",0);
GameControl.wassaved[9]=PlayerPrefs.GetInt("a9",0);
 }
 public void Start ()
{
SystemManager.loaddata();
 if(GameControl.exists==1 )
		{
			SystemManager.savedata();
		}else{
			GameControl.controler=1;
			SystemManager.savedata();
			if(GameControl.firstscreen>0)
				GameControl.firstscreen--;
		}
 }
 /// <summary>
 /// Fade timing: both times are in milliseconds, so alpha falls from 1 to 0 over two seconds.
 /// </summary>
 public void Update ()
{
// The start time is taken on the first Update, not in Start, so the fade begins with the first
// rendered frame.
if(once==true)
		{
			once=false;
			starttime=Time.time*1000;
		}
	currenttime=Time.time*1000;	
	alpha=(2000-(currenttime-starttime))/2000;
	if(alpha>=0)
		lanrodex.SetColor(new Color(1,1,1,alpha));
	// Once alpha reaches 0, the scene load is requested again every frame until the level changes.
	if(alpha<=0)
		Application.LoadLevel("loadit");
 }
}
