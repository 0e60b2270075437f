using UnityEngine;
using UnityEngine.UI;

/// <summary>Botao de app no kiosk: icone e endereco vem da configuracao do pais.</summary>
public class AppButtonUI : MonoBehaviour
{
    public Sprite Icon
    {
        set { GetComponent<Image>().sprite = value; }
    }

    public string Url { get; set; }
}
