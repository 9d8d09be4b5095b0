/*
 * Stores lists of mixed values in Unity PlayerPrefs as one newline-separated string and rebuilds
 * them later. saveDataArrayAt writes a type-name line and a value line for each element, and
 * loadDataArray turns those pairs back into strings, ints, booleans and floats. savedata and
 * loaddata use the pair to keep GameControl's settings under the name setting, in a fixed 26-slot
 * order.
 */
using UnityEngine;
using System;
using Array = UnityScript.Lang.Array;

[Serializable]
public class SystemManager : MonoBehaviour
{
	static GameControl gc;
	/// <summary>
	/// Key prefix used when a caller passes an empty array name; being public and static, other
	/// code can redirect both save and load.
	/// </summary>
	public static string savingName="slot";
	public static void saveDataArrayAt (Array dataArray, string arrayName) {
		// Without a position, the sentinel -666 is appended, so the key becomes for example
		// setting-666.
		saveDataArrayAt (dataArray, arrayName, -666);
	}
	
	public static void saveDataArrayAt (Array dataArray, string arrayName, int arrayPosition) {
		var holderName = (arrayName != String.Empty ? arrayName : savingName);
		var counterPos = arrayPosition.ToString();
		// Starts as null; string concatenation treats null as empty, so the first pair gets no
		// leading text.
		string thingsSaved = null;
		
		for(var loopThis=0 ; loopThis<dataArray.length ; loopThis++)
		{
			// The second dot-separated piece of the full type name is kept, e.g. System.Int32
			// gives Int32, so a boxed 5 adds Int32, newline, 5, newline.
			string[] typeAndContent = dataArray[loopThis].GetType().ToString().Split("."[0]);
			thingsSaved += typeAndContent[1] + "\n" + dataArray[loopThis] + "\n";
		}	
		
		PlayerPrefs.SetString(holderName + counterPos, thingsSaved);
	}
	
	public static Array loadDataArray(string arrayName)
	{
		return loadDataArray(arrayName, -666);
	}
	
	public static Array loadDataArray(string arrayName, int arrayPosition) { 
		var holderName = (arrayName != String.Empty ? arrayName : savingName);
		var counterPos = arrayPosition.ToString();
		//get the info
		var containerString = PlayerPrefs.GetString(holderName + counterPos);//gets the string with the 
		string[] loadedData = containerString.Split("\n"[0]);//divides the sub strings
		
		var newArray = new Array();
		// Even entries are type names and the next entry is the value; Int32, 5, String, abc and
		// the empty piece after the last newline give 5 and abc.
		for (var runLoaded=0; runLoaded<loadedData.Length; runLoaded++ ) {
			//assumes it's a pair, 1) type description, 2) #
			//if it's not, it will get into trouble.
			if(runLoaded%2==0 && loadedData[runLoaded] != String.Empty)
			{
				// Matching ignores case; any type other than these four is dropped with no
				// placeholder, which shifts later indices.
				string tempType = loadedData[runLoaded].ToLower();
				//try widely used ones first, with integers and strings;
				if(tempType == "string")
				{
					newArray.Push(loadedData[runLoaded+1]);
				}
				else if (tempType == "int32")
				{
					int tempInt = UnityScript.Lang.UnityBuiltins.parseInt(loadedData[runLoaded+1]);
					newArray.Push(tempInt);
					
				}
				else if (tempType == "boolean")
				{
					bool tempBoo = Convert.ToBoolean(loadedData[runLoaded+1]);
					newArray.Push(tempBoo);
				}
				else if (tempType == "single")
				{
					float tempFloat = UnityScript.Lang.UnityBuiltins.parseFloat(loadedData[runLoaded+1]);
					newArray.Push(tempFloat);
				}
				
			}
		}	
		return newArray;
	}
	public static void loaddata() {
		var readdata=SystemManager.loadDataArray("setting");
		// An empty read sets exists to 0; otherwise indices 0 to 25 are read in the order savedata
		// pushes them.
		if (readdata.length>0) {
			GameControl.exists=1;
			GameControl.tutorial=Convert.ToInt32(readdata[0]);
			GameControl.language=Convert.ToInt32(readdata[1]);
			GameControl.controler=Convert.ToInt32(readdata[2]);
			GameControl.locked[0]=Convert.ToInt32(readdata[3]);
			GameControl.locked[1]=Convert.ToInt32(readdata[4]);
			GameControl.locked[2]=Convert.ToInt32(readdata[5]);
			GameControl.locked[3]=Convert.ToInt32(readdata[6]);
			GameControl.locked[4]=Convert.ToInt32(readdata[7]);
			GameControl.locked[5]=Convert.ToInt32(readdata[8]);
			GameControl.locked[6]=Convert.ToInt32(readdata[9]);
			GameControl.locked[7]=Convert.ToInt32(readdata[10]);
			GameControl.locked[8]=Convert.ToInt32(readdata[11]);
			GameControl.locked[9]=Convert.ToInt32(readdata[12]);
			GameControl.hsscores[0]=Convert.ToInt32(readdata[13]);
			GameControl.hsscores[1]=Convert.ToInt32(readdata[14]);
			GameControl.hsscores[2]=Convert.ToInt32(readdata[15]);
			GameControl.hsscores[3]=Convert.ToInt32(readdata[16]);
			GameControl.hsscores[4]=Convert.ToInt32(readdata[17]);
			GameControl.hsnames[0]=(string)readdata[18];
			GameControl.hsnames[1]=(string)readdata[19];
			GameControl.hsnames[2]=(string)readdata[20];
			GameControl.hsnames[3]=(string)readdata[21];
			GameControl.hsnames[4]=(string)readdata[22];
			// Slot 23 also holds tutorial, so this read replaces the value taken from slot 0.
			GameControl.tutorial=Convert.ToInt32(readdata[23]);
			GameControl.version=Convert.ToSingle(readdata[24]);
			GameControl.firstscreen=Convert.ToInt32(readdata[25]);
			} else GameControl.exists=0;
		}
	public static void savedata() {
			// Push order defines the stored layout and must match the indices read in loaddata.
			var storedata=new Array();
			storedata.Push(GameControl.tutorial);
			storedata.Push(GameControl.language);
			storedata.Push(GameControl.controler);
			storedata.Push(GameControl.locked[0]);
			storedata.Push(GameControl.locked[1]);
			storedata.Push(GameControl.locked[2]);
			storedata.Push(GameControl.locked[3]);
			storedata.Push(GameControl.locked[4]);
			storedata.Push(GameControl.locked[5]);
			storedata.Push(GameControl.locked[6]);
			storedata.Push(GameControl.locked[7]);
			storedata.Push(GameControl.locked[8]);
			storedata.Push(GameControl.locked[9]);
			storedata.Push(GameControl.hsscores[0]);
			storedata.Push(GameControl.hsscores[1]);
			storedata.Push(GameControl.hsscores[2]);
			storedata.Push(GameControl.hsscores[3]);
			storedata.Push(GameControl.hsscores[4]);
			storedata.Push(GameControl.hsnames[0]);
			storedata.Push(GameControl.hsnames[1]);
			storedata.Push(GameControl.hsnames[2]);
			storedata.Push(GameControl.hsnames[3]);
			storedata.Push(GameControl.hsnames[4]);
			storedata.Push(GameControl.tutorial);
			storedata.Push(GameControl.version);
			storedata.Push(GameControl.firstscreen);

			SystemManager.saveDataArrayAt(storedata, "setting");
			}

}
