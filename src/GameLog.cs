/// <summary>
/// One slot round as ler_matematica.php lists it; filled by ScrJogadasTigre, shown by LogRow.
/// </summary>
public class GameLog
{
    public int id;
    public string dataHora;
    public float CreditoInicial;
    public float Aposta;
    public int Linhas;
    public int Ganho;
    // [coluna, linha]: cinco colunas por tres linhas
    public int[,] slots;
    public float[] Bonus;
    public float[] acumulados;
    public int lastInsert;
    public int lastCob;
}
