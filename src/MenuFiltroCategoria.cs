using System;
using System.Collections;
using System.Collections.Generic;
using BestHTTP;
using Leguar.TotalJSON;
using OPS.Obfuscator.Attribute;
using UnityEngine;

[DoNotObfuscateClass]
public class MenuFiltroCategoria : MonoBehaviour
{
    [Tooltip("Todos os cartazes, na ordem em que devem aparecer.")]
    public List<GameObject> todos = new List<GameObject>();

    [Tooltip("Somente os jogos de bingo (subconjunto de 'todos').")]
    public List<GameObject> bingo = new List<GameObject>();

    public LevelMenu2D menu;

    [Tooltip("Distancia em X entre um cartaz e o proximo, em coordenada local.")]
    public float espacamento = 1161.5396f;

    public float baseX;
    public float baseY = -15f;

    /// <summary>
    /// Aplicar stops any iTween on a poster and then restores this saved scale, so an interrupted
    /// animation does not leave it resized.
    /// </summary>
    readonly Dictionary<GameObject, Vector3> escalas = new Dictionary<GameObject, Vector3>();

    [Tooltip("Indice de cada cartaz na lista do servidor (get_jogos_habilitados.php), na mesma ordem de 'todos'. E a posicao do jogo em GameList.Jogos do menu novo: jogoNN -> NN-1.")]
    public int[] indicesServidor;

    /// <summary>
    /// Indexed by position in the server's list. It stays null until a valid response is parsed,
    /// and while it is null every poster counts as allowed.
    /// </summary>
    bool[] liberados;
    List<GameObject> ultimoFiltro;

    void Awake()
    {
        for (int i = 0; i < todos.Count; i++)
        {
            if (todos[i] != null && !escalas.ContainsKey(todos[i]))
                escalas[todos[i]] = todos[i].transform.localScale;
        }
    }

    void Start()
    {
        StartCoroutine(ConsultaJogosHabilitados());
    }

    IEnumerator ConsultaJogosHabilitados()
    {
        // Without a mapping there is no request, so every poster remains allowed.
        if (indicesServidor == null || indicesServidor.Length == 0)
            yield break;

        string url = Configs.Instance.Server.Address + "get_jogos_habilitados.php?id=" + GlobalDatabase.Instance.DeviceID;
        HTTPRequest req = new HTTPRequest(new Uri(url));
        yield return req.Send();

        if (req.Response == null)
        {
            Debug.Log("[MenuFiltroCategoria] sem resposta de " + url);
            yield break;
        }

        string ret = req.Response.DataAsText.Trim();
        // A response that is not a JSON array leaves liberados unchanged.
        if (!ret.StartsWith("["))
        {
            Debug.LogError("[MenuFiltroCategoria] resposta fora do formato esperado: " + ret);
            yield break;
        }

        JSON[] cfgs;
        try
        {
            cfgs = JArray.ParseString(ret).AsJSONArray();
        }
        catch (Exception e)
        {
            Debug.LogError("[MenuFiltroCategoria] JSON invalido: " + e.Message);
            yield break;
        }

        var novos = new bool[cfgs.Length];
        for (int i = 0; i < cfgs.Length; i++)
        {
            // With 0/1 values, only habilitado=1 together with ativo="1" gives 2 and enables the
            // game. A single 1 gives 1 and leaves it disabled.
            int soma = cfgs[i].GetInt("habilitado") + int.Parse(cfgs[i].GetString("ativo"));
            novos[i] = soma > 1;
        }

        liberados = novos;

        // Reaplica o filtro ja aberto, para o jogo sem acesso nao ficar visivel ate o proximo filtro
        Aplicar(ultimoFiltro != null ? ultimoFiltro : todos);
    }

    bool Liberado(int item)
    {
        if (liberados == null || indicesServidor == null || item < 0 || item >= indicesServidor.Length)
            return true;

        int idx = indicesServidor[item];
        if (idx < 0 || idx >= liberados.Length)
            return true;

        // A game the server disables can still show when TesteJogosForcados.Forcado returns true
        // for its server index.
        return liberados[idx] || TesteJogosForcados.Forcado(idx);
    }

    static bool EhEmBreve(GameObject jogo)
    {
        MenuLegadoJogo legado = jogo.GetComponent<MenuLegadoJogo>();
        return legado != null && legado.emBreve;
    }

    /// <summary>Botao "Todos": reatribui todos os cartazes ao menu, do comeco.</summary>
    public void MostrarTodos()
    {
        Aplicar(todos);
    }

    /// <summary>Botao "Bingo": reatribui somente os cartazes de bingo ao menu, do comeco.</summary>
    public void MostrarBingo()
    {
        Aplicar(bingo);
    }

    void Aplicar(List<GameObject> visiveis)
    {
        // An empty or null list is ignored, leaving the current menu and ultimoFiltro as they
        // were.
        if (menu == null || visiveis == null || visiveis.Count == 0)
            return;

        ultimoFiltro = visiveis;

        for (int i = 0; i < todos.Count; i++)
        {
            if (todos[i] == null) continue;
            iTween.Stop(todos[i]);
            todos[i].SetActive(false);
        }

        List<GameObject> exibidos = new List<GameObject>(visiveis.Count);
        for (int i = 0; i < visiveis.Count; i++)
        {
            GameObject jogo = visiveis[i];
            if (jogo == null) continue;

            // Posters marked emBreve are shown even when the server disables them.
            if (!Liberado(todos.IndexOf(jogo)) && !EhEmBreve(jogo))
                continue;

            jogo.SetActive(true);

            Vector3 escala;
            if (escalas.TryGetValue(jogo, out escala))
                jogo.transform.localScale = escala;

            RectTransform rt = jogo.GetComponent<RectTransform>();
            if (rt != null)
                rt.anchoredPosition = new Vector2(baseX + espacamento * exibidos.Count, baseY);

            exibidos.Add(jogo);
        }

        menu.DefinirItens(exibidos);
    }
}
