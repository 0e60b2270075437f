using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Mantem porcentagem e "X" acima do valor (que cresce para cima). Corrige so para cima.
/// Use filho do mesmo slot (pai) que o valor; uma copia em cada Canvas Horizontal/Vertical.
/// </summary>
[AddComponentMenu("Kiosk/Manter acima de")]
public class ManterAcimaDe : MonoBehaviour
{
    [Tooltip("O Text que este deve ficar acima (normalmente o valor)")]
    public RectTransform abaixoDeste;
    [Tooltip("Folga em pixels entre a base deste texto e o topo do de baixo")]
    public float folga = 2f;
    [Tooltip("Nunca descer abaixo do Y original definido na cena")]
    public bool nuncaDescerDoOriginal = true;

    private RectTransform mine;
    private Text myText;
    private float originalY;
    private string textoCache;
    private float alturaCache = -1f;

    private void Awake()
    {
        mine = GetComponent<RectTransform>();
        myText = GetComponent<Text>();
        originalY = mine.anchoredPosition.y;
    }

    private void LateUpdate()
    {
        // The references are checked every frame because abaixoDeste is set in the inspector and
        // may be empty.
        if (abaixoDeste == null || mine == null) return;
        // So corrige quando o pai e o mesmo slot do valor.
        if (mine.parent != abaixoDeste.parent) return;

        // Height is read before the cache check so a size change with the same text still triggers
        // a fix.
        float altura = AlturaAtual();
        string txt = myText != null ? myText.text : null;

        // Cache: evita mexer no layout se o texto nao mudou
        if (txt == textoCache && Mathf.Approximately(altura, alturaCache)) return;
        textoCache = txt;
        alturaCache = altura;

        // Assumes a pivot at the vertical centre: top = y + height/2 and base = y - height/2.
        float topoDeste = abaixoDeste.anchoredPosition.y + abaixoDeste.rect.height * 0.5f;
        float baseMin = mine.anchoredPosition.y - altura * 0.5f;
        // Only moves up: if the base already clears the top plus folga, the position is kept even
        // if it could go lower.
        if (baseMin >= topoDeste + folga) return;

        // Example: top 40, folga 2, height 20 put the centre at 52, so the base sits at 42.
        float y = topoDeste + folga + altura * 0.5f;
        if (nuncaDescerDoOriginal && y < originalY) y = originalY;

        Vector2 p = mine.anchoredPosition;
        p.y = y;
        mine.anchoredPosition = p;
    }

    private float AlturaAtual()
    {
        if (myText == null) return mine.rect.height;
        float pref = myText.preferredHeight;
        // A preferred height of 1 or less counts as unmeasured; the result never exceeds the rect
        // height.
        return pref > 1f ? Mathf.Min(pref, mine.rect.height) : mine.rect.height;
    }
}
