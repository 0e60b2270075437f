/*
 * Builds, under the canvas it is given, the PIX deposit and withdrawal panel, the self-update
 * controls and the app blocker. PixManager holds every toggle, field and button of the hidden PIX
 * panel, and each button calls back into it. DownloadMannager is wired the same way for the
 * update. The two helpers make grouped toggles and typed input fields.
 */
using UnityEngine;
using UnityEngine.UI;
using static Player.SceneKit;

namespace Player
{
    /// <summary>The game menu's PIX panel, update panel and app blocker (MenuScenes.GameMenu calls Add).</summary>
    public static class PixScenes
    {
        /// <summary>
        /// Key types, one toggle each; index 1 ("cpf") starts on.
        /// </summary>
        static readonly string[] Chaves = { "chave_aleatoria", "cpf", "cnpj", "email", "telephone" };

        public static void Add(GameObject canvas)
        {
            // PIX: the manager stays active, its panel (ClearPix) opens from the menu's Pix button.
            var pix = Add<PixManager>("PixManager", canvas);
            var ui = pix.pixUI = Obj("PainelPix", canvas, false);
            ui.AddComponent<ClearPix>();
            // Two separate ToggleGroups on the panel keep the operation choice apart from the key
            // type choice, so picking one never switches off the other.
            var grupo = ui.AddComponent<ToggleGroup>();
            pix.opToggle = new[] { Toggle("Depositar", ui, grupo, true), Toggle("Sacar", ui, grupo, false) };
            // onValueChanged fires both when Sacar turns on and when it turns off, so
            // UpdateCredits runs on every switch of operation.
            pix.opToggle[1].onValueChanged.AddListener(_ => pix.UpdateCredits());
            var tipos = ui.AddComponent<ToggleGroup>();
            pix.keyToggle = new Toggle[Chaves.Length];
            for (int i = 0; i < Chaves.Length; i++) pix.keyToggle[i] = Toggle(Chaves[i], ui, tipos, i == 1);
            pix.txtValor = Input("Valor", ui, InputField.ContentType.IntegerNumber);
            pix.txtValor.onValueChanged.AddListener(pix.OnChangeValue);
            foreach (var v in new[] { "10", "20", "50", "100" })
                Btn("Valor" + v, ui).onClick.AddListener(() => pix.setValue(v));
            pix.txtDoc2 = Input("DocumentoDeposito", ui, InputField.ContentType.Standard);
            pix.txtKey = Input("Chave", ui, InputField.ContentType.Standard);
            pix.txtDoc = Input("Documento", ui, InputField.ContentType.Standard);
            pix.imgQr = Add<RawImage>("QrCode", ui);
            pix.btSend = Btn("Enviar", ui);
            pix.btSend.onClick.AddListener(pix.sendPix);
            pix.btReceive = Btn("Receber", ui);
            pix.btReceive.onClick.AddListener(pix.receivePix);
            pix.btCopy = Btn("Copiar", ui);
            pix.btCopy.onClick.AddListener(pix.onCopy);
            pix.btClose = Btn("Fechar", ui);
            // Closing only hides the panel; PixManager and the values in its fields stay.
            pix.btClose.onClick.AddListener(() => ui.SetActive(false));
            pix.txtStatus = Label("pix_Status", ui);
            pix.txtStatus2 = Label("pix_Status2", ui);
            pix.txtDisp = Label("pix_Disp", ui);
            pix.txtCobrar = Label("pix_Cobrar", ui);

            // Self-update: the download's URL is the update file on the cabinet's server.
            var dm = Add<DownloadMannager>("Atualizacao", canvas);
            dm.pBar = Add<Slider>("Progresso", dm.gameObject);
            dm.btInstall = Btn("Instalar", dm.gameObject);
            dm.btInstall.onClick.AddListener(dm.begins);
            dm.txtStatus = Label("atualizacao_Status", dm.gameObject);
            dm.seta = Obj("Seta", dm.gameObject);
            dm.btRepeat = Btn("Repetir", dm.gameObject).gameObject;
            dm.btRepeat.GetComponent<Button>().onClick.AddListener(dm.Repeat);
            // The URL is built inside the lambda, at click time, so it uses whatever server
            // address Configs holds when Atualizar is pressed.
            Btn("Atualizar", dm.gameObject).onClick.AddListener(() => dm.Inicio(Configs.Instance.Server.kServer + "update.apk"));

            // App blocker: no licence key is in the repo, and none is made.
            Set(Add<SystemBlockerManager>("SystemBlockerManager", canvas), "configUI", Add<ConfigUI>("ConfigUI", canvas));
        }

        /// <summary>
        /// The group is set before isOn, so the starting state is applied with the toggle already
        /// in its group.
        /// </summary>
        static Toggle Toggle(string name, GameObject parent, ToggleGroup group, bool on)
        {
            var t = Add<Toggle>(name, parent);
            t.group = group;
            t.isOn = on;
            return t;
        }

        /// <summary>
        /// IntegerNumber limits a field to whole numbers; Standard takes any text.
        /// </summary>
        static SubmitInputField Input(string name, GameObject parent, InputField.ContentType type)
        {
            var f = Add<SubmitInputField>(name, parent);
            f.contentType = type;
            return f;
        }
    }
}
