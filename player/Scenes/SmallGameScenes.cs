/*
 * Runs three small games from the keyboard and builds their scenes in code. SlotSevenMesa copies
 * the cabinet credits into SlotPlayer on start, charges each spin, and pays the engine's line and
 * side-bingo prizes. It writes the coins back to GlobalDatabase every frame, and keeps its bonus
 * wheel hidden until a spin opens it. CopaMesa starts and replays the lamp roulette, and
 * RoletaMesa sets the roulette captions and starts its countdown. SmallGameScenes.Core makes the
 * database and configs only when no GlobalDatabase exists, so a scene opened without the boot
 * scene still runs.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Copa2002H;
using GarmeVio;
using UnityEngine;
using UnityEngine.UI;
using static Player.SceneKit;

namespace Player
{
    /// <summary>
    /// Stands for the SlotSeven game script (not in the repo). Keys for its buttons: B = spin, Up = bet per line
    /// (1..10), L = lines (1..20), S = RTP simulation, W = the bonus wheel's spin button. It decides the stake
    /// (bet x lines) and puts the first commit's classes in sequence: the engine spins under the cabinet's payout
    /// rule (Rtp), each spin draws one ball of the side bingo card, four Bonus icons open the bonus wheel; the coins
    /// are the player's (SlotPlayer), kept equal to the cabinet's credits.
    /// </summary>
    public class SlotSevenMesa : MonoBehaviour
    {
        /// <summary>
        /// aposta cycles 1..10 and linhas 1..20, and a spin costs their product.
        /// </summary>
        public int aposta = 1, linhas = 20;
        public Text[] fileiras;
        public Text txtCreditos, txtPremio, txtInfo, txtCartela;
        public GameObject roda;
        public WheelController wheel;

        readonly SlotSevenEngine motor = new SlotSevenEngine();
        /// <summary>
        /// cartela holds the side card's numbers; bit i of marcadas is set once the number at index
        /// i is marked.
        /// </summary>
        int[] cartela;
        int marcadas;

        void Start()
        {
            SlotPlayer.Instance.SetCoinsCount(GlobalDatabase.Instance.Credits);
            // Two seconds after each wheel result FecharRoda runs, which hides the wheel only if
            // its button can be pressed again.
            wheel.resultEvent.AddListener(() => Invoke("FecharRoda", 2f));
            NovaCartela();
        }

        void Update()
        {
            // Coins flow back to the cabinet every frame, so any charge or win made through
            // SlotPlayer becomes the new credit total; Start copies the other way only once.
            if (SlotPlayer.Instance.Coins != GlobalDatabase.Instance.Credits) GlobalDatabase.Instance.Credits = SlotPlayer.Instance.Coins;
            txtCreditos.text = "Creditos " + SlotPlayer.Instance.Coins;
            // Only one key acts per frame, checked in this order. B is ignored while the wheel
            // shows, and W works only then. aposta % 10 + 1 steps 1, 2 … 10 and back to 1, and the
            // lines step the same way up to 20.
            if (Input.GetKeyDown(KeyCode.B) && !roda.activeSelf) Girar();
            else if (Input.GetKeyDown(KeyCode.UpArrow)) txtInfo.text = "Aposta " + (aposta = aposta % 10 + 1);
            else if (Input.GetKeyDown(KeyCode.L)) txtInfo.text = "Linhas " + (linhas = linhas % 20 + 1);
            else if (Input.GetKeyDown(KeyCode.S)) txtInfo.text = "RTP " + SlotSevenEngine.SimularRTP(100000, aposta, linhas, 7).ToString("0.00") + "%";
            else if (Input.GetKeyDown(KeyCode.W) && roda.activeSelf) wheel.Spin();
        }

        void Girar()
        {
            // With aposta 5 and linhas 20 a spin costs 100. If coins are short, nothing is charged
            // and no spin happens.
            int custo = aposta * linhas;
            if (SlotPlayer.Instance.Coins < custo) { txtInfo.text = "Creditos insuficientes"; return; }
            // The stake is taken and reported to Rtp before the spin, and PodePagar is passed as a
            // delegate for the engine to consult.
            SlotPlayer.Instance.AddCoins(-custo);
            Rtp.Apostou(custo);
            SlotSevenResultado r = motor.JogarComRtp(aposta, linhas, Rtp.PodePagar);
            // antes keeps the marks from before this spin's ball, so PremioBingoNovo gets both the
            // old and the new mark sets.
            int antes = marcadas;
            List<int> bolas;
            marcadas = motor.MarcarBolas(marcadas, 1, out bolas);
            // The bingo prize is stored on the result before r.Total is reported to Rtp and paid.
            r.premioBingo = SlotSevenEngine.PremioBingoNovo(antes, marcadas, aposta);
            Rtp.Premiou(r.Total);
            SlotPlayer.Instance.AddCoins(r.Total);

            // rolos is indexed [column, row], so each of the 3 rows shows its 5 columns joined by
            // spaces.
            for (int l = 0; l < 3; l++)
                fileiras[l].text = string.Join(" ", Enumerable.Range(0, 5).Select(c => r.rolos[c, l]));
            txtPremio.text = "Premio " + r.premio + " Bingo " + r.premioBingo;
            // x.linha + 1 is summed as a number before it meets the text: line index 0 with 3
            // icons of 7 reads "1=3x7".
            txtInfo.text = "Linhas: " + string.Join(", ", r.linhas.Select(x => x.linha + 1 + "=" + x.quantidade + "x" + x.icone))
                + (r.ganhouAcumulado ? " ACUMULADO" : "") + (r.bonusAberto ? " BONUS: W gira a roda" : "");
            MostrarCartela();
            // After the marks are shown, a full card is replaced by a fresh one with no marks.
            if (SlotSevenEngine.CartelaCheia(marcadas)) NovaCartela();
            // The wheel opens last; from then on B is ignored and W spins it.
            if (r.bonusAberto) roda.SetActive(true);
        }

        void NovaCartela()
        {
            cartela = motor.SortearCartela();
            marcadas = 0;
            MostrarCartela();
        }

        void MostrarCartela()
        {
            // Bit i of marcadas brackets number i: marcadas 5 (bits 0 and 2) brackets the first
            // and third numbers.
            txtCartela.text = "Cartela " + string.Join(" ", cartela.Select((n, i) => (marcadas & (1 << i)) != 0 ? "[" + n + "]" : n.ToString()));
        }

        void FecharRoda()
        {
            // GetComponentInChildren finds the first Button under the wheel, and the scene builds
            // only the Girar button there.
            if (roda.GetComponentInChildren<Button>().interactable) roda.SetActive(false);   // not while a new spin turns
        }
    }

    /// <summary>
    /// Stands for the Copa light roulette's game script (not in the repo). Keys: B = spin (stops on a drawn lamp),
    /// 1-4 = replay from side 0, 8, 16 or 24.
    /// </summary>
    public class CopaMesa : MonoBehaviour
    {
        public RoletaCTL roleta;
        public Text txtResultado;

        void Start()
        {
            roleta.OnStop += s => txtResultado.text = "Parou em " + s.name;
            roleta.OnSpin += () => txtResultado.text = "Replay";
        }

        void Update()
        {
            // While Copa.spining is set no key is read, so a spin or replay can't be started over
            // another.
            if (Copa.spining) return;
            // Random.Range with ints excludes the upper bound, so the target index runs 0 to
            // simbolos.Length - 1, which is 0..31 with the 32 lamps the scene builds.
            if (Input.GetKeyDown(KeyCode.B)) { txtResultado.text = "Girando"; roleta.beginSpin(Random.Range(0, roleta.simbolos.Length)); }
            // Alpha1 to Alpha4 are consecutive KeyCodes, so Alpha1 + i replays from 0, 8, 16 or
            // 24, a quarter of the 32 lamps apart.
            for (int i = 0; i < 4; i++)
                if (Input.GetKeyDown(KeyCode.Alpha1 + i)) roleta.doReplay(i * 8);
        }
    }

    /// <summary>
    /// Stands for the roulette's game script (not in the repo): captions on start, T = the countdown before the draw.
    /// </summary>
    public class RoletaMesa : MonoBehaviour
    {
        public TradRoullet trad;
        public TimerTwister timer;
        public Text txtMensagem, txtPago;

        void Start()
        {
            trad.UpLang(0);
            // Captions are arrays indexed by soundsListRol's LangID. The handlers read LangID
            // again when they run, not the value read here.
            int lang = soundsListRol.instance.LangID;
            txtMensagem.text = trad.makeBet[lang];
            txtPago.text = trad.getPago() + 0;
            timer.EndTimer += () => txtMensagem.text = trad.drawing[soundsListRol.instance.LangID];
        }

        void Update()
        {
            // T is ignored while the timer object is active; the scene builds it inactive.
            if (Input.GetKeyDown(KeyCode.T) && !timer.gameObject.activeSelf)
            {
                txtMensagem.text = trad.noBets[soundsListRol.instance.LangID];
                timer.StartImer();
            }
        }
    }

    /// <summary>The small games: SlotSeven (with the bonus wheel), the Copa light roulettes, the roulette RoletaB.</summary>
    public static class SmallGameScenes
    {
        static void Core()
        {
            // An existing GlobalDatabase means the core objects are already there. Otherwise a
            // Core with only the database and configs is made and kept across scene loads.
            if (GlobalDatabase.Instance != null) return;
            // Started straight on this scene: the core objects that the boot scene ("Start") keeps.
            var core = Obj("Core");
            core.AddComponent<GlobalDatabase>();
            core.AddComponent<Configs>();
            Object.DontDestroyOnLoad(core);
        }

        static AudioSource Som(GameObject go) => go.AddComponent<AudioSource>();

        [Scene("SlotSeven")]
        static void SlotSeven()
        {
            Core();
            var canvas = Obj("SlotSeven");
            // SlotPlayer sits on the active canvas, while Mesa is made with false and activated
            // only at the end. This way Mesa's Start, which uses SlotPlayer.Instance and the
            // wheel, runs once everything is set.
            canvas.AddComponent<SlotPlayer>();
            var mesa = Obj("Mesa", canvas, false).AddComponent<SlotSevenMesa>();
            mesa.fileiras = new[] { Label("Fileira1", canvas), Label("Fileira2", canvas), Label("Fileira3", canvas) };
            mesa.txtCreditos = Label("Creditos", canvas);
            mesa.txtPremio = Label("Premio", canvas);
            mesa.txtInfo = Label("Info", canvas);
            mesa.txtCartela = Label("Cartela", canvas);

            // the bonus wheel: 8 sectors, the spin button, the starter that pays the player
            var roda = Obj("Roda", canvas);
            var wheel = roda.AddComponent<WheelController>();
            var eventos = roda.AddComponent<WheelEvent>();
            var disco = Obj("Disco", roda);
            // Sector values in disc order. Index 7 (2500) also gets the HitEvent_2500000 handler,
            // and index 0 (50) is given as winSector.
            int[] valores = { 50, 100, 20, 250, 30, 500, 40, 2500 };
            var setores = new Sector[valores.Length];
            for (int i = 0; i < valores.Length; i++)
            {
                setores[i] = Add<Sector>("Setor" + valores[i], disco);
                setores[i].value = valores[i];
            }
            setores[7].hitEvent.AddListener(eventos.HitEvent_2500000);
            wheel.resultEvent.AddListener(eventos.ResultEvent);
            var botao = Btn("Girar", roda);
            botao.onClick.AddListener(wheel.Spin);
            // The wheel's sectors, disc, button and win sector go in by field name through Set.
            Set(wheel, "sectors", setores);
            Set(wheel, "wheel", disco.transform);
            Set(wheel, "spinButton", botao);
            Set(wheel, "winSector", setores[0]);
            roda.AddComponent<WheelStarter>();
            // The wheel is hidden only after all its parts are added; SlotSevenMesa shows it when
            // a spin opens the bonus.
            roda.SetActive(false);

            mesa.roda = roda;
            mesa.wheel = wheel;
            mesa.gameObject.SetActive(true);
        }

        /// <summary>
        /// The three Copa scene names share one builder and so one layout.
        /// </summary>
        [Scene("Copa2002U17")]
        [Scene("Copa2022")]
        [Scene("CopaMexico")]
        static void Copa()
        {
            Core();
            var canvas = Obj("Copa");
            var roleta = Obj("Roleta", canvas, false).AddComponent<RoletaCTL>();
            var audio = roleta.gameObject.AddComponent<AudioCtrl>();
            audio.source = Som(audio.gameObject);
            audio.spinMusic = new[] { AudioClip.Create("giro1", 3f), AudioClip.Create("giro2", 3f) };
            audio.ledBeep = new[] { AudioClip.Create("led", 0.05f) };
            var snd = roleta.gameObject.AddComponent<SoundCTL>();
            // The sound controller reuses AudioCtrl's source, so both play through one
            // AudioSource.
            snd.source = audio.source;
            snd.leds = new[] { AudioClip.Create("led0", 0.05f), AudioClip.Create("led1", 0.05f) };
            roleta.audioCtrl = audio;
            roleta.snd = snd;
            roleta.speed = 0.05f;
            roleta.roulette = 1;
            roleta.simbolos = new OnOffSimbol[32];
            // All 32 lamps share the two sprites and start unlit.
            Sprite on = Blank("lampada-acesa"), off = Blank("lampada-apagada");
            for (int i = 0; i < 32; i++)
            {
                var s = Obj("Simbolo" + i, roleta.gameObject).AddComponent<OnOffSimbol>();
                s.simbolImg = s.gameObject.AddComponent<Image>();
                s.simbolImg.sprite = off;
                s.sOn = on;
                s.sOff = off;
                roleta.simbolos[i] = s;
            }
            // The blink object is made with false and turned on once txt and intervalo are set.
            var blink = Obj("Insira", canvas, false).AddComponent<TextBlink>();
            blink.txt = blink.gameObject.AddComponent<Text>();
            blink.txt.text = "BOA SORTE";
            blink.intervalo = 0.5f;
            blink.gameObject.SetActive(true);

            var mesa = Add<CopaMesa>("Mesa", canvas);
            mesa.roleta = roleta;
            mesa.txtResultado = Label("Resultado", canvas);
            // The roulette is activated last, after CopaMesa is wired to it.
            roleta.gameObject.SetActive(true);
        }

        [Scene("RoletaB")]
        static void RoletaB()
        {
            Core();
            var canvas = Obj("RoletaB");
            var sons = Add<soundsListRol>("Sons", canvas);
            sons.source = Som(sons.gameObject);
            sons.beep = AudioClip.Create("beep", 0.2f);

            var mesa = Obj("Mesa", canvas, false).AddComponent<RoletaMesa>();
            var trad = mesa.gameObject.AddComponent<TradRoullet>();
            // Every public instance field of TradRoullet typed Text gets its own label named after
            // the field, so new Text fields are filled with no change here.
            foreach (var f in typeof(TradRoullet).GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => f.FieldType == typeof(Text)))
                f.SetValue(trad, Label(f.Name, canvas));
            var timer = Obj("Timer", canvas, false).AddComponent<TimerTwister>();
            timer.iTimer = timer.gameObject.AddComponent<Image>();
            // The countdown draws from five number sprites on the timer's Image.
            timer.tNum = Blanks("num", 5);
            mesa.trad = trad;
            mesa.timer = timer;
            mesa.txtMensagem = Label("Mensagem", canvas);
            mesa.txtPago = Label("Pago", canvas);
            mesa.gameObject.SetActive(true);
        }
    }
}
