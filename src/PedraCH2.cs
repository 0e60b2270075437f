using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One cell of a Champion 2 card: its number, marked when drawn, done when a pattern paid, and the
/// "best magic number" hint on the ball that would pay most.
/// </summary>
public class PedraCH2 : MonoBehaviour
{
    public Text txtNumero;
    public Image fundo;
    public GameObject feito;
    public GameObject bestMagic;

    [NonSerialized]
    public bool isMarked;

    int _numero;

    public int numero
    {
        get { return _numero; }
        set
        {
            _numero = value;
            txtNumero.text = value.ToString();
        }
    }

    public void setNormal(Color cor)
    {
        isMarked = false;
        fundo.color = cor;
        feito.SetActive(false);
    }

    public void setMarcado(Color cor)
    {
        isMarked = true;
        fundo.color = cor;
    }

    public void setFeito(Color cor)
    {
        fundo.color = cor;
        feito.SetActive(true);
    }

    public void showBestMagicNumber(bool on)
    {
        bestMagic.SetActive(on);
    }
}
