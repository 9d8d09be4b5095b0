/*
 * When GameControl.gamecenter is 1, Start clears the first of ten reportachievement flags equal to
 * 1 and logs a report call with its index.
 */
using UnityEngine;

[RequireComponent(typeof(GameControl))]
[AddComponentMenu(" Control/reportachievement ")]
public class reportachievement : MonoBehaviour
{
	int i;

	GameControl gc;

	void Start () {
	// Control the achievements
		if(GameControl.gamecenter==1) {
		for(i=0;i<10;i++) {
			if (GameControl.reportachievement[i]==1) {
				GameControl.reportachievement[i]=0;

			Debug.Log("GameCenterBinding.reportAchievement(p"+i+")");
			break;
			}
			}
		}
	}
}
