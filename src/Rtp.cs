using UnityEngine;

/// <summary>
/// Controle do retorno ao jogador (premiado / apostado, em %) contra a porcentagem configurada da base
/// ("hallo-dificul", como Database.dificul()). Os totais ficam no PlayerPrefs; sem nada apostado o retorno vale 0.
/// </summary>
public static class Rtp
{
    const string Apostado = "Rtp-Apostado";
    const string Premiado = "Rtp-Premiado";

    public static void Apostou(int valor)
    {
        PlayerPrefs.SetInt(Apostado, PlayerPrefs.GetInt(Apostado, 0) + valor);
    }

    public static void Premiou(int valor)
    {
        PlayerPrefs.SetInt(Premiado, PlayerPrefs.GetInt(Premiado, 0) + valor);
    }

    static long Retorno(int extra)
    {
        long apostado = PlayerPrefs.GetInt(Apostado, 0);
        if (apostado <= 0) return 0;
        return (PlayerPrefs.GetInt(Premiado, 0) + (long)extra) * 100 / apostado;
    }

    /// <summary>Pagar o premio mantem o retorno dentro da porcentagem configurada.</summary>
    public static bool PodePagar(int premio)
    {
        return Retorno(premio) <= PlayerPrefs.GetInt("hallo-dificul", 40);
    }

    /// <summary>O retorno esta abaixo da porcentagem configurada.</summary>
    public static bool PrecisaPagar()
    {
        return Retorno(0) < PlayerPrefs.GetInt("hallo-dificul", 40);
    }
}
