/// <summary>
/// Valores que o menu passa ao jogo que abre.
/// </summary>
public static class variaveis
{
    /// <summary>Valor de um credito do jogo, em centavos (-1 mostra "M").</summary>
    public static int CurrentGameCoin = 10;
    /// <summary>O menu acabou de trocar a configuracao do jogo.</summary>
    public static bool isDirty;
}
