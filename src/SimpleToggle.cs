/*
 * ToggleState flips a stored flag, swaps the background sprite to match, pushes the flag to the
 * Toggle and raises onChange with it.
 */
using UnityEngine;
using UnityEngine.UI;

public class SimpleToggle : MonoBehaviour
{
  [System.Serializable]
  public delegate void Changed();

  public delegate void OnChange (bool a);

  public Image tBack;
  public Sprite imgOn, imgOff;
  public Toggle tBase;
  bool loc;

  public event OnChange onChange;

  void Start ()
  {
    // Copies the Toggle's initial state so the first flip starts from it.
    loc = tBase.isOn;
    tBack.sprite = (loc == true) ? imgOn : imgOff;
  }

  public void ToggleState ()
  {
    loc = !loc;

    tBack.sprite = (loc == true) ? imgOn : imgOff;

    tBase.isOn = loc;

    if (onChange != null)
    {
      onChange(loc);
    }
  }

  void Update ()
  {
    
  }

}
