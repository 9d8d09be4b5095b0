/*
 * A Unity component whose Start and Update are empty virtual hooks, so on its own it does nothing
 * each frame.
 */
using UnityEngine;

[System.Serializable]
public class GameCenter : MonoBehaviour
{
    #region Variables...
    private GameControl gc;
    #endregion	
    public virtual void Start()
    {
	}
	
	public virtual void Update()
	{
	}
}
