using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One cell of a Big Bingo card: its number, the prize shown while it is one ball away from a
/// pattern (two styles, and the extra-ball style), marked when drawn, done when its pattern paid.
/// </summary>
public class PedraBigBingo : MonoBehaviour
{
    public Text txtNumero;
    public Text txtMelado;
    public SpriteRenderer fundo;
    /// <summary>
    /// Background per state: normal, marcada, feita, melado, melado2, extra.
    /// </summary>
    public Color[] cores;

    const int NORMAL = 0, MARCADA = 1, FEITA = 2, MELADO = 3, MELADO2 = 4, EXTRA = 5;
    int estado;

    public void setNum(int n)
    {
        txtNumero.text = n.ToString();
    }

    public void normaliza()
    {
        estado = NORMAL;
        txtMelado.text = string.Empty;
        sync();
    }

    public void marca()
    {
        estado = MARCADA;
        txtMelado.text = string.Empty;
        sync();
    }

    public void setFeito()
    {
        estado = FEITA;
        txtMelado.text = string.Empty;
        sync();
    }

    public void setMelado(string v)
    {
        estado = MELADO;
        txtMelado.text = v;
        sync();
    }

    public void setMelado2(string v)
    {
        estado = MELADO2;
        txtMelado.text = v;
        sync();
    }

    public void setMeladoExtra()
    {
        if (estado == MELADO || estado == MELADO2)
        {
            estado = EXTRA;
            sync();
        }
    }

    public void sync()
    {
        fundo.color = cores[estado];
        txtNumero.color = estado == MARCADA || estado == FEITA ? Color.white : Color.black;
    }
}
