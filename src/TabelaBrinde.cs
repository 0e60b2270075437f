/*
 * Shows a sequence of table images one at a time, picking language-specific sprites and refreshing
 * them on language changes while enabled. Advancing past the last image resets to the first,
 * raises closeTabela and deactivates the object.
 */
using UnityEngine;
using UnityEngine.UI;

public class TabelaBrinde : MonoBehaviour {

	public delegate void OnCloseTabela();
	public event OnCloseTabela closeTabela;

	public Image tabela;
	public Sprite[] tabelas;
	public Sprite[] tabelasEn;
	public Sprite[] tabelasEs;

	int tabIndex = 0;

	private Sprite GetSpriteForCurrentIndex(int index)
	{
		if(tabelas == null || index < 0 || index >= tabelas.Length)
		{
			return null;
		}

		Sprite[] localized = null;
		if (Idioma.LangID == 1)
		{
			localized = tabelasEn;
		}
		else if (Idioma.LangID == 2)
		{
			localized = tabelasEs;
		}

		// Falls back to the default sprite when the language array is missing, too short, or has
		// an empty slot at this index.
		if(localized != null && index < localized.Length && localized[index] != null)
		{
			return localized[index];
		}

		return tabelas[index];
	}

	private void LocalizeSprite()
	{
		if(tabela != null)
		{
			tabela.sprite = GetSpriteForCurrentIndex(tabIndex);
		}
	}

	void OnEnable()
	{
		LocalizeSprite();
		Idioma.OnLanguageChanged += LocalizeSprite;
	}

	void OnDisable()
	{
		Idioma.OnLanguageChanged -= LocalizeSprite;
	}

	public void NextTab()
	{
		// tabelas sets the page count; with 3 sprites, index 2 closes instead of advancing.
		if (tabIndex + 1 < tabelas.Length)
		{
			tabIndex++;
			LocalizeSprite();
		}
		else
		{
			tabIndex = 0;
			if(closeTabela != null){
				closeTabela();
			}
			gameObject.SetActive(false);
		}

	}

	// Update is called once per frame
	void Update () 
	{
		if(Input.GetKeyDown(KeyCode.T) || Input.GetKeyDown(KeyCode.B) || Input.GetKeyDown(KeyCode.Y))
		{
			NextTab();
		}

	}
}
