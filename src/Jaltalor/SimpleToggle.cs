/*
 * Shows imgOn or imgOff on the tBack image according to whether the tBase toggle is on, setting it
 * once at start and again through ToggleState.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Jaltalor {
  public class SimpleToggle : MonoBehaviour {

    public Image tBack;
    public Toggle tBase;

    public Sprite imgOn;
    public Sprite imgOff;

    void Start(){
      tBack.sprite = tBase.isOn? imgOn:imgOff;
    }

    /// <summary>
    /// Start sets the image only once, so this must run after each tBase change, or the image keeps
    /// showing the earlier state.
    /// </summary>
    public void ToggleState(){
      tBack.sprite =  tBase.isOn? imgOn:imgOff;
    }

    private void Update() {

    }

    // Define the delegate type
    [System.Serializable]
    public delegate void Changed();
  }

  public class DotLine : MonoBehaviour{

  }





}
