/*
 * Shows a "reach level N to unlock" message at a given position and fades it out after a set time;
 * a new Show cancels any pending hide.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class UIGameLockedMessage : MonoBehaviour
{
    private const string MESSAGE = "Atinja o nível #level para desbloquear esse jogo";
    
    [SerializeField] private float showTime;
    [SerializeField] private float hideTime;
    [SerializeField] private Text message;
    
    private bool initialized;
    private RectTransform rectTransform;
    private CanvasGroup canvasGroup;
    private Coroutine hideProcess;

    /// <summary>
    /// Runs lazily on the first Show, so the component references are available even if Awake has
    /// not run.
    /// </summary>
    private void initialize()
    {
        rectTransform = transform as RectTransform;
        canvasGroup = GetComponent<CanvasGroup>();
        initialized = true;
    }
    
    public void Show(int level, Vector2 position, bool isButtonAtLeft)
    {
        if (!initialized)
            initialize();

        if (hideProcess != null) 
            StopCoroutine(hideProcess);
        
        // Puts the level number in place of the #level placeholder; a level of 12 produces the
        // text with 12 in that position.
        message.text = MESSAGE.Replace("#level", level.ToString());
        
        // With the pivot on the left-middle edge, the message extends to the right of the
        // position; otherwise it extends to the left.
        rectTransform.pivot = isButtonAtLeft ? new Vector3(0, 0.5f) : new Vector3(1, 0.5f);
        rectTransform.position = position;
        canvasGroup.alpha = 1;
        // The object is activated before StartCoroutine because Unity cannot start a coroutine on
        // an inactive object.
        gameObject.SetActive(true);
        
        hideProcess = StartCoroutine(hide());
    }

    private IEnumerator hide()
    {
        yield return new WaitForSeconds(showTime);
        // The fade advances by deltaTime / hideTime each frame; with a hideTime of 0.5 at 60 fps,
        // alpha reaches 0 in about 30 frames.
        var porcentagem = 1 / hideTime;
        for (float porcentagemAlcancada = 0; porcentagemAlcancada < 1; porcentagemAlcancada += porcentagem * Time.deltaTime)
        {
            canvasGroup.alpha = Mathf.Lerp(1, 0, porcentagemAlcancada);
            yield return null;
        }
        gameObject.SetActive(false);
        hideProcess = null;
    }
}
