using UnityEngine;
using UnityEngine.UI;

public class HotpiscaDupla : MonoBehaviour
{   
	public Text flashingText;
	public bool ativo;

    public void blink()
	{ //This methods turn on and off the text to flash
		// The toggle only happens while varcolorHot.piscadupla is true, so the text switches every
		// 0.3 seconds.
		if (varcolorHot.piscadupla == true) 
		{
			flashingText.color = Color.white;
			ativo = !ativo;
			flashingText.gameObject.SetActive(ativo);
		}
		else
		{ //Otherwise the text stays visible in yellow
			flashingText.color = Color.yellow;
			flashingText.gameObject.SetActive(true);
		}
	}

	void Start () 
	{ //This code call the blink method to flash
		// InvokeRepeating finds the method by its name, so renaming blink stops the flashing
		// without any compile error.
		InvokeRepeating("blink", 2,0.3f);
		// 2 = time before starting the flash
	}
}
