using UnityEngine;
using UnityEngine.UI;
using static Player.SceneKit;

namespace Player
{
    /// <summary>The slot play-history screen (ScrJogadasTigre): the list with its row template, the 3x3 reels and the texts.</summary>
    public static class LogScenes
    {
        [Scene("JogadasTigre")]
        static void JogadasTigre()
        {
            if (GlobalDatabase.Instance == null)
            {
                // Started straight on this scene: the core objects that the boot scene ("Start") keeps.
                var core = Obj("Core");
                core.AddComponent<GlobalDatabase>();
                core.AddComponent<Configs>();
                core.AddComponent<LogJogada>();
                Object.DontDestroyOnLoad(core);
            }
            var canvas = Obj("Canvas");
            var lista = Obj("Lista", canvas);
            var linha = Obj("Linha", lista, false);
            var row = linha.AddComponent<LogRow>();
            row.bg = linha.AddComponent<Image>();
            linha.AddComponent<Button>().onClick.AddListener(row.OnClick);
            row.listItem = new[] { Label("Id", linha), Label("DataHora", linha), Label("Ganho", linha) };

            var go = Obj("Jogadas", canvas, false);
            var tela = go.AddComponent<ScrJogadasTigre>();
            tela.baseRow = linha;
            tela.lstContent = lista;
            // the history of the slot game that the cabinet holds (ConfigureState.LogGameName)
            tela.jogo = "TV-Milionario";
            tela.txtCred = Label("Credito", go);
            tela.txtGanho = Label("Ganho", go);
            tela.txtAposta = Label("Aposta", go);
            tela.txtLinhas = Label("Linhas", go);
            tela.txtUCob = Label("UltimoCobrado", go);
            tela.txtUcred = Label("UltimoCredito", go);
            tela.capBonus = Label("CapBonus", go, "BONUS");
            tela.txtBonus = Label("Bonus", go);
            var figuras = Blanks("fig", 12);
            tela.Slots = new SlotBonusTiger[9];
            for (int i = 0; i < 9; i++)
            {
                var s = Add<SlotBonusTiger>("Slot" + i, go);
                s.img = s.gameObject.AddComponent<Image>();
                s.figuras = figuras;
                tela.Slots[i] = s;
            }
            go.SetActive(true);
        }
    }
}
