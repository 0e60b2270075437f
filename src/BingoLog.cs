/// <summary>
/// One bingo round of the history, shown by LogRowBingo; the credit moves come as text.
/// </summary>
public class BingoLog
{
    public int id;
    public string dataHora;
    public int Ganho;
    public string lastInsert;
    public string lastCob;
}
