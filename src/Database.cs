using UnityEngine;

/// <summary>
/// A base de um jogo ("hallo", "roulette"): o EvbeVia.Database com o nome da base.
/// </summary>
public class Database : EvbeVia.Database
{
    public string nBase;

    public Database(string nBase)
    {
        this.nBase = nBase;
    }

    public int GetDestrava2()
    {
        return PlayerPrefs.GetInt("hallo-destrava2", 0);
    }

    public void SetDestrava2(int a)
    {
        PlayerPrefs.SetInt("hallo-destrava2", a);
        PlayerPrefs.Save();
    }

    public void setAcum6Max(double val)
    {
        acum6max = val;
        SetDouble("hallo-Acum6Max", val);
    }

    /// <summary>Texto vazio ou nao numerico vale 0.</summary>
    public static int SafeInt(string valor)
    {
        int r;
        return int.TryParse(valor, out r) ? r : 0;
    }
}
