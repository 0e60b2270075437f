/*
 * Exercises the PIX panel opened from the game menu against the test server. It covers deposits
 * that show a QR code and credit once the charge is paid, cash-out to a PIX key, giving the
 * controls back when the server never answers, and turning PIX on or off through parameters. It
 * also covers downloading and installing a self-update and the Android usage-access prompt of the
 * app blocker. Every test starts from a reset simulated Android device with PIX enabled in the
 * server parameters, then drives the panel by finding its controls by name. The panel checks a
 * pending charge only on certain seconds of a real-time countdown, so NextPoll moves that
 * countdown's deadline by reflection to force a check on the next tick.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Games.Tests
{
    /// <summary>PIX deposit and cash-out, PIX on/off, self-update download, app blocker.</summary>
    public class PixTests : EngineTest
    {
        public PixTests() : base(withServer: true)
        {
            // Clears the simulated device's recorded activities and permissions, then enables PIX
            // before any boot so that the menu offers it.
            Android.Device.Reset();
            lock (Server.State) Server.State.Parametros["pix_habilitado"] = "1";
        }


        static T Find<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();
        static string Txt(string name) => Find<Text>(name).text;
        static void Click(string name) => Find<Button>(name).onClick.Invoke();
        static void Type(string name, string text) => Find<InputField>(name).text = text;
        static PixManager Pix => PixManager.instance;
        /// <summary>
        /// Runs f on the server state under its lock and returns f's result; callers that only
        /// change state return a throwaway value.
        /// </summary>
        T Srv<T>(Func<CabinetServer.ServerState, T> f) { lock (Server.State) return f(Server.State); }

        void Boot(int credits = 0)
        {
            PlayerPrefs.SetInt("Credits", credits);
            Host.LoadFirstScene("Start");
            // Waits for pixChecked so that the PIX setting from the server is known before a test
            // opens the panel.
            Assert.True(Until(() => Host.ActiveSceneName == "GameMenu" && SystemConfig.Instance.pixChecked));
        }

        /// <summary>The polling checks the charge when the countdown's seconds are a multiple of 10 (real time):
        /// move the 5-minute deadline so that the next tick polls.</summary>
        static void NextPoll() => Player.SceneKit.Set(Pix, "endTime", DateTime.Now.AddSeconds(30.9));

        /// <summary>Opens the panel, asks for a deposit and returns its charge once the QR code shows.</summary>
        CabinetServer.ServerState.CobrancaPix Deposit(string valor)
        {
            Click("Pix");
            Type("Valor", valor);
            Type("DocumentoDeposito", "12345678900");
            Click("Enviar");
            // The QR image is enabled only after the server has answered with the charge.
            Assert.True(Until(() => Find<RawImage>("QrCode").enabled));
            // Single throws unless exactly one charge is pending, so an earlier deposit must no
            // longer be pending when this runs.
            return Srv(s => s.CobrancasPix.Values.Single(c => c.Status == "pendente"));
        }

        void Pay(CabinetServer.ServerState.CobrancaPix c)
        {
            // Marks the charge as paid on the server, then forces the next poll so that the panel
            // sees the payment.
            Srv(s => { s.MarcarPixPago(c.TransactionId); return 0; });
            NextPoll();
        }

        [Fact]
        public void Deposit_QrCopyPollAndPaidCredits()
        {
            Boot();
            var cobranca = Deposit("25");
            // The charge is in currency units: "25" gives 25m and is later credited as 2500.
            Assert.Equal(25m, cobranca.Valor);
            Assert.Equal(300, Find<RawImage>("QrCode").texture.width);
            Click("Copiar");
            // Copiar puts the charge's QR payload text on the system clipboard.
            Assert.Equal(cobranca.QrCode, GUIUtility.systemCopyBuffer);

            NextPoll();                                   // unpaid: the charge stays pending, no credit
            Assert.True(Until(() => Srv(s => s.ConsultasPix) > 0));
            // Half a second after the first poll is answered, there is still no credit while the
            // charge is pending.
            Run(0.5f);
            Assert.Equal(0, GlobalDatabase.Instance.Credits);

            Pay(cobranca);
            Assert.True(Until(() => GlobalDatabase.Instance.Credits == 2500));
            Assert.Equal("Pagamento recebido", Txt("pix_Status"));
            Assert.Equal(2500, PlayerPrefs.GetInt("lastReceived"));
            // The panel closes by itself within 5.5 s of showing the payment.
            Run(5.5f);
            Assert.Null(GameObject.Find("PainelPix"));
            Assert.Contains("25", Txt("creditos"));          // the menu shows the deposit
            Host.PressKey(KeyCode.Alpha1);                    // +1.00 by key: the game database's entry meter keeps the deposit
            Run(0.1f);
            // 2500 from the deposit plus 100 by key gives 2600 on the game's entry meter.
            Assert.Equal(2600, PlayerPrefs.GetInt("hallo-entrada"));

            Pay(Deposit("10"));                               // a second deposit in the same menu
            Assert.True(Until(() => GlobalDatabase.Instance.Credits == 3600));
        }

        [Fact]
        public void Deposit_KeepsCreditsAddedMeanwhile()
        {
            Boot(500);
            Host.PressKey(KeyCode.Alpha1);                    // +1.00 by key after the panel read the credits
            Run(0.1f);
            var cobranca = Deposit("25");
            Srv(s => s.CreditosAEnviar = 10);                 // remote credit while the panel is open
            Assert.True(Until(() => GlobalDatabase.Instance.Credits == 1600));
            Pay(cobranca);
            // Credit totals run 500 + 100 by key = 600, plus 1000 remote = 1600, plus 2500 paid =
            // 4100. Entrada counts only what was added, 100 + 1000 + 2500 = 3600, and a later 500
            // from the server makes 4600.
            Assert.True(Until(() => GlobalDatabase.Instance.Credits == 4100));
            Assert.Equal(3600, GlobalDatabase.Instance.Entrada);
            Srv(s => s.CreditosAEnviar = 5);                  // and while it still shows the payment
            Assert.True(Until(() => GlobalDatabase.Instance.Credits == 4600));
        }

        [Fact]
        public void CashOut_PaysKeyRecordsAndReturnsToMenu()
        {
            Boot(1000);
            Click("Pix");
            // Sacar switches the panel to cash-out; the email toggle sets the key type that is
            // sent as tipo_chave.
            Find<Toggle>("Sacar").isOn = true;
            Type("Chave", "jogador@example.com");
            Find<Toggle>("email").isOn = true;
            Type("Documento", "12345678900");
            Click("Receber");
            // All 1000 credits go out and appear as 10,00 in the payment the server records.
            Assert.True(Until(() => Srv(s => s.PagamentosPix.Count) == 1 && GlobalDatabase.Instance.Credits == 0));
            var pago = Srv(s => s.PagamentosPix[0]);
            Assert.Equal("10,00", pago["valor"]);
            Assert.Equal("email", pago["tipo_chave"]);
            Assert.Equal("jogador@example.com", pago["chave"]);
            Assert.Equal(1000, PlayerPrefs.GetInt("lastPay"));
            // After the payout the panel closes itself and the menu returns, with the cash-out
            // amount at R$ 0,00 and PixAberto false.
            Assert.True(Until(() => Host.ActiveSceneName == "GameMenu" && Pix.txtCobrar.text == "R$ 0,00" && !PixManager.PixAberto));
        }

        [Fact]
        public void CashOut_RefusedKeepsCredits()
        {
            Boot(1000);
            Click("Pix");
            Find<Toggle>("Sacar").isOn = true;
            Type("Chave", "123");                          // not a CPF (the key type chosen)
            Type("Documento", "123");
            Click("Receber");
            // A refusal keeps every credit, records no payment and makes the mode toggle usable
            // again.
            Assert.True(Until(() => Txt("pix_Status2") == "Dados do PIX invalidos"));
            Assert.Equal(1000, GlobalDatabase.Instance.Credits);
            Assert.Empty(Srv(s => s.PagamentosPix));
            Assert.True(Find<Toggle>("Sacar").interactable);
        }

        [Fact]
        public void RequestWithoutAnswer_GivesTheControlsBack()
        {
            Boot(1000);
            // With the server stopped the deposit request gets no answer, and the panel must
            // re-enable Enviar, the amount field, Fechar and the mode toggle.
            Server.Stop();
            Click("Pix");
            Type("Valor", "25");
            Type("DocumentoDeposito", "12345678900");
            Click("Enviar");
            Assert.True(Until(() => Find<Button>("Enviar").enabled));
            Assert.True(Find<InputField>("Valor").enabled && Find<Button>("Fechar").interactable && Find<Toggle>("Sacar").interactable);

            Find<Toggle>("Sacar").isOn = true;
            Type("Chave", "jogador@example.com");
            Find<Toggle>("email").isOn = true;
            Type("Documento", "12345678900");
            Click("Receber");
            // Fechar stays disabled while the cash-out request is pending and comes back once the
            // request ends unanswered; credits stay at 1000.
            Assert.False(Find<Button>("Fechar").interactable);
            Assert.True(Until(() => Find<Button>("Fechar").interactable));
            Assert.True(Find<InputField>("Chave").enabled && Find<InputField>("Documento").enabled && Find<Toggle>("Depositar").interactable);
            Assert.Equal(1000, GlobalDatabase.Instance.Credits);
        }

        [Fact]
        public void PixOnOff_FromServerParameters()
        {
            Boot();
            Assert.True(Until(() => GameObject.Find("Pix") != null));
            Srv(s => s.Parametros["pix_habilitado"] = "0");
            // The server-side change takes effect after the menu is loaded again.
            SceneUtils.LoadGameMenu(false);
            Run(0.1f);
            Assert.True(Until(() => SystemConfig.Instance.pixEnabled == false));
            Assert.Null(GameObject.Find("Pix"));
            // Calling showPix directly still opens no panel while PIX is off.
            UnityEngine.Object.FindObjectOfType<MenuScript>().showPix();
            Assert.Null(GameObject.Find("PainelPix"));
        }

        string UpdateFile(int size)
        {
            // A unique temporary file of size bytes counting 0 to 255 and wrapping, which the
            // server then serves as the update.
            var f = Path.Combine(Path.GetTempPath(), "update-" + Guid.NewGuid().ToString("N"));
            File.WriteAllBytes(f, Enumerable.Range(0, size).Select(i => (byte)i).ToArray());
            lock (Server.State) Server.State.ArquivoAtualizacao = f;
            return f;
        }

        [Fact]
        public void Update_DownloadsSavesAndRetriesAfterError()
        {
            Boot();
            Click("Atualizar");                            // no file on the server: 404
            Assert.True(Until(() => GameObject.Find("Repetir") != null));
            Assert.Equal("Contate o administrador (404 Not Found)", Txt("atualizacao_Status"));
            // Install stays disabled after a failed download.
            Assert.False(Find<Button>("Instalar").interactable);

            var f = UpdateFile(200000);
            // Repetir retries the download; the saved newVersion.exe must match the served file
            // byte for byte, and Install becomes available.
            Click("Repetir");
            Assert.True(Until(() => Txt("atualizacao_Status") == "Download Completo..."));
            Assert.Equal(File.ReadAllBytes(f), File.ReadAllBytes(Path.Combine(Application.persistentDataPath, "newVersion.exe")));
            Assert.True(Find<Button>("Instalar").interactable);
            Assert.NotNull(GameObject.Find("Seta"));
            File.Delete(f);
        }

        [Fact]
        public void Update_AndroidInstallsThroughFileProvider()
        {
            // Switches the simulated platform so that the updater and the blocker take their
            // Android paths.
            Application.platform = RuntimePlatform.Android;
            Boot();
            UpdateFile(1000);
            Android.Device.CanRequestPackageInstalls = false;  // Android 8+: ask for "install unknown apps" first
            Click("Atualizar");
            Assert.True(Until(() => Find<Button>("Instalar").interactable));
            Click("Instalar");
            // Without the permission, Install opens the unknown-sources settings for the app and
            // asks the user to try again.
            Assert.Equal("Autorize instalar apps desconhecidos e toque atualizar de novo", Txt("atualizacao_Status"));
            Assert.Contains("android.settings.MANAGE_UNKNOWN_APP_SOURCES package:com.cabinet.games", Android.Device.StartedActivities.Last().ToString());

            Android.Device.CanRequestPackageInstalls = true;
            // With the permission granted, Install starts a VIEW intent for the downloaded APK
            // through the app's file provider and reports success.
            Click("Instalar");
            Assert.Equal("Sucesso", Txt("atualizacao_Status"));
            Assert.Equal("Intent android.intent.action.VIEW content://com.cabinet.games.fileprovider/external_files/NewVer.apk " +
                "application/vnd.android.package-archive flags=0x10000001 ", Android.Device.StartedActivities.Last().ToString());
        }

        [Fact]
        public void Blocker_AsksUsageAccessAndNeverStartsWithoutLicence()
        {
            Application.platform = RuntimePlatform.Android;
            Boot();
            // On Android, boot first opens the usage-access settings; once access is granted and
            // the menu is reloaded, the blocker's start is refused exactly once.
            Assert.StartsWith("Intent android.settings.USAGE_ACCESS_SETTINGS", Android.Device.StartedActivities.Single().ToString());
            Android.Device.UsageStatsPermission = true;   // the user grants usage access
            SceneUtils.LoadGameMenu(false);
            Assert.True(Until(() => Android.Device.BlockerStartsRefused == 1));
        }
    }
}
