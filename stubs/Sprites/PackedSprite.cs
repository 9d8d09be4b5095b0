// Stand-in for the sprite library (SpriteBase, PackedSprite), a renderer: each sprite keeps its
// state (hidden, colour, the animation last played, size) and draws nothing.
using UnityEngine;

public class SpriteBase : MonoBehaviour
{
    public float width = 1, height = 1;
    public bool hidden;
    public Color color = new Color(1, 1, 1, 1);
    public object lastAnim;
    // How long an animation plays, in seconds of Time.time: the data a scene would carry.
    public float animationLength = 0.25f;
    protected float animStart = float.NegativeInfinity;

    public void Hide(bool hide) { hidden = hide; }
    public void SetColor(Color c) { color = c; }
    public bool IsAnimating() { return Time.time - animStart < animationLength; }
    public void StopAnim() { animStart = float.NegativeInfinity; }
    public void RevertToStatic() { animStart = float.NegativeInfinity; }
}

public class PackedSprite : SpriteBase
{
    public void PlayAnim(int index) { lastAnim = index; animStart = Time.time; }
    public void PlayAnim(string name) { lastAnim = name; animStart = Time.time; }
}
