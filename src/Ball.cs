/*
 * When a collider tagged enemy enters its trigger, decrements GameControl.ball and has the
 * SoundControl on object SoundC play an effect and sound 56.
 */
using UnityEngine;

[System.Serializable]
public class Ball : MonoBehaviour
{
 private GameControl gc;
 private SoundControl sc;

 public void Start ()
{
GameControl.sn[56]=1;
sc=(SoundControl)GameObject.Find("SoundC").GetComponent(typeof(SoundControl));
 }
 public void OnTriggerEnter (Collider other)
{
 if(other.gameObject.tag=="enemy")
{
GameControl.ball-=1;
sc.ballfx(transform.position.x,transform.position.y);
sc.sfx(56,transform.position.x,transform.position.y);
}
 }
}
