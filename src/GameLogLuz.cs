/// <summary>
/// One light-wheel round of the history, shown by LogRowLuz.
/// </summary>
public class GameLogLuz
{
    public int id;
    public string dataHora;
    public int Ganho;
    public int lastInsert;
    public int lastCob;
}
