/*
 * On start, keeps the app running in the background, stops screen sleep and applies 800 by 600
 * through ScreenHelper.
 */
using UnityEngine;

namespace SelnoTro
{

  public class ScreenSet : MonoBehaviour
  {
    private void Start()
    {
      Application.runInBackground = true;
      Screen.sleepTimeout = SleepTimeout.NeverSleep;

      ScreenHelper.Apply(800, 600, true);
    }
    
    private void Update()
    {

    }

  }

}
