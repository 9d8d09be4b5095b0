/*
 * Costs the player one life on each "Player" trigger entry while the game is not frozen.
 */
using System;
using UnityEngine;

[Serializable]
public class eSplitter : MonoBehaviour
{
    private GameControl gc;

    public virtual void OnTriggerEnter(Collider other)
    {
        if (GameControl.freeze == 0 && other.gameObject.tag == "Player")
        {
            GameControl.lifes -= 1;
            GameControl.contact = 1;
            // Requests message 6 unless it is marked done or another message is already showing.
            if (GameControl.messagedone[6] == 0)
            {
                if (GameControl.showmessage == 0)
                {
                    GameControl.message = 6;
                    GameControl.showmessage = 1;
                }
            }
        }
    }
}
