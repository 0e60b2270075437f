/*
 * After a 2 second delay and then every 0.3 seconds, toggles the text's visibility while the
 * shared flag is true, and otherwise keeps it hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class SuperLinha : MonoBehaviour
{
    public Text flashingText;
    public bool ativo;

    public void blink()
    {
        if (varcolorHot.piscasuperlinha == true)
        {
            ativo = !ativo;
            flashingText.gameObject.SetActive(ativo);
        }
        else
        {
            flashingText.gameObject.SetActive(false);
        }
    }

    void Start()
    {
        InvokeRepeating("blink", 2F, 0.3F);
    }

}
