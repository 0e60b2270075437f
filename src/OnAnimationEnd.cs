/*
 * Exposes two public methods that each raise their own event, so subscribers can react when either
 * is called.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Scripting;

public class OnAnimationEnd : MonoBehaviour
{
  public delegate void EndAnimation();
  public delegate void EndAnimationT1();

  
  public event EndAnimation endAnimation;
  
  public event EndAnimationT1 endAnimationT1;
  
  public void OnEndAnimation ()
  {
    // The null check skips the call when nothing has subscribed.
    if (endAnimation != null)
    {
      endAnimation();
    }
  }

  public void OnEndAnimation_Tier1 ()
  {
    if (endAnimationT1 != null)
    {
      endAnimationT1();
    }
  }
 
   
}
