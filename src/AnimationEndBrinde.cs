/*
 * Raises the endAnimation event when onEnd is called, if anyone subscribed.
 */
using UnityEngine;

public class AnimationEndBrinde : MonoBehaviour
{
    public delegate void EndAnimation();
    public event EndAnimation endAnimation;
    public void onEnd()
    {
        if (endAnimation != null)
            endAnimation();
    }
}
