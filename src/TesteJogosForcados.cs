using System;

/// <summary>
/// Jogos forcados visiveis para teste, mesmo desligados no servidor: indices da lista de
/// get_jogos_habilitados.php.
/// </summary>
public static class TesteJogosForcados
{
    public static int[] indices = new int[0];

    public static bool Forcado(int indice)
    {
        return Array.IndexOf(indices, indice) >= 0;
    }
}
