/*
 * Defines BingoMesa, which runs bingo rounds against a RaffleManager, and BingoScenes, which
 * builds six bingo scenes around it. Each builder calls Mesa to lay out the shared table and four
 * cards of one card class. Each card is wrapped in a BingoMesa.Cartela delegate table, so the
 * round logic drives every card class the same way. A round charges, deals, draws, offers extra
 * balls, pays, logs and counts statistics while Update locks out input. Credits live in
 * GlobalDatabase.Instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Player.SceneKit;

namespace Player
{
    /// <summary>
    /// Stands for the bingo scenes' game script, which is not in the repo. Its buttons are keys: Up = bet,
    /// Space = play, E = buy the extra ball, Return = end the round, 1-4 = open/close a card (Champion 2),
    /// A = auto-play picker (A again = next count, Return = confirm, Escape = cancel), H = prize table
    /// (T/B/Y = next page). The raffle manager draws the balls, the cards mark and pay; what it decides itself
    /// (charge, card numbers, extra-ball price, Hot multiplier, statistics counters) is listed in the README.
    /// </summary>
    public class BingoMesa : MonoBehaviour
    {
        /// <summary>The calls the script makes on one card, whatever its class.</summary>
        public class Cartela
        {
            /// <summary>
            /// Every adapter must set Reset through PagouAcumulado, because BingoMesa calls them
            /// without checks. Toggle may stay null; it is checked before use.
            /// </summary>
            public Action Reset, Toggle;
            public Action<int, int> SetNum;
            public Action<int> SetAposta, SetAcumulado, Check;
            public Action<bool> Jackpot;
            public Func<int> Ganho, ExtraPrice;
            /// <summary>
            /// By default a card is always open and never busy, unless its adapter overrides these.
            /// </summary>
            public Func<bool> TemExtra, PagouAcumulado, Ocupada = () => false, Aberta = () => true;
        }

        public string jogo;
        /// <summary>
        /// Each card gets casas numbers drawn from 1 to maxNumero. aposta runs from 1 to 10 and is
        /// charged per open card.
        /// </summary>
        public int casas = 15, maxNumero = 90, aposta = 1, acumulado;
        public RaffleManager raffle;
        public List<Cartela> cartelas = new List<Cartela>();
        public Text txtCreditos, txtBola, txtGanho, txtExtra;
        public Statistics estatisticas;
        public AutoSetBahiti autoSet;
        public TabelaBrinde tabela;
        public Animator brinde;

        /// <summary>
        /// jogando locks input during a round. ofertaExtra, comprar and encerrar carry the
        /// extra-ball offer between Update and Rodada. fimBrinde is set by the prize animation's
        /// end event.
        /// </summary>
        bool jogando, ofertaExtra, comprar, encerrar, fimBrinde;
        /// <summary>
        /// Rounds left in auto play; 0 means manual play.
        /// </summary>
        int autoJogadas;

        /// <summary>The cabinet's credits.</summary>
        int creditos
        {
            // Every read and write goes to GlobalDatabase.Instance, so that instance must exist
            // before the table starts; Mesa makes sure of this.
            get { return GlobalDatabase.Instance.Credits; }
            set { GlobalDatabase.Instance.Credits = value; }
        }

        void Start()
        {
            // A count of 0 from the picker starts nothing.
            if (autoSet != null) autoSet.onSet += n => { if (n > 0) { autoJogadas = n; StartCoroutine(Rodada()); } };
            if (brinde != null) brinde.GetComponent<AnimationEndBrinde>().endAnimation += () => fimBrinde = true;
            foreach (var c in cartelas) c.SetAposta(aposta);
            txtCreditos.text = creditos.ToString();
        }

        void Update()
        {
            // Input order: the open auto-play picker takes only its three keys. An open prize
            // table blocks everything, the extra-ball offer accepts only E and Return, and a
            // running round blocks the rest.
            if (autoSet != null && autoSet.gameObject.activeSelf)
            {
                if (Input.GetKeyDown(KeyCode.A)) autoSet.setCompra();
                else if (Input.GetKeyDown(KeyCode.Return)) autoSet.btConfirma();
                else if (Input.GetKeyDown(KeyCode.Escape)) autoSet.btCancela();
                return;
            }
            if (tabela != null && tabela.gameObject.activeSelf) return;
            if (ofertaExtra)
            {
                // |= latches a press until Rodada reads and clears it, so a later frame without
                // the key does not undo it.
                comprar |= Input.GetKeyDown(KeyCode.E);
                encerrar |= Input.GetKeyDown(KeyCode.Return);
                return;
            }
            if (jogando) return;
            if (Input.GetKeyDown(KeyCode.UpArrow))
            {
                // Cycles through 1 to 10: 9 becomes 10 and 10 becomes 1.
                aposta = aposta % 10 + 1;
                foreach (var c in cartelas) c.SetAposta(aposta);
            }
            else if (Input.GetKeyDown(KeyCode.Space)) StartCoroutine(Rodada());
            else if (Input.GetKeyDown(KeyCode.A) && autoSet != null) autoSet.gameObject.SetActive(true);
            else if (Input.GetKeyDown(KeyCode.H) && tabela != null) tabela.gameObject.SetActive(true);
            // Alpha1 + i maps keys 1 to 4 onto cards 0 to 3. This check runs on every idle frame,
            // independent of the keys above.
            for (int i = 0; i < cartelas.Count; i++)
                if (Input.GetKeyDown(KeyCode.Alpha1 + i) && cartelas[i].Toggle != null) cartelas[i].Toggle();
        }

        IEnumerator Rodada()
        {
            // Closed cards are not charged, dealt or drawn for. Only the Champion 2 adapter
            // overrides Aberta.
            var abertas = cartelas.Where(c => c.Aberta()).ToList();
            // Example: a bet of 3 with four open cards charges 12.
            int gasto = aposta * abertas.Count;
            // With no open card or too few credits, nothing is charged and any auto play is
            // cancelled.
            if (gasto == 0 || creditos < gasto) { autoJogadas = 0; yield break; }
            jogando = true;
            creditos -= gasto;
            txtCreditos.text = creditos.ToString();
            txtGanho.text = string.Empty;

            // The bingo jackpot as the cabinet keeps it (the menu stores the server's acum6 there), in credits.
            acumulado = (int)new Database("hallo").GetAcumulado(5);
            var numeros = new List<List<int>>();
            // Every card starts as {0}, so a closed card logs a single 0. Open cards are replaced
            // by their index, so the log always gets four arrays.
            var cartelaNums = cartelas.Select(c => new[] { 0 }).ToArray();
            foreach (var c in abertas)
            {
                // Ordering 1 to maxNumero on random keys and taking casas gives distinct numbers:
                // 15 of 1 to 90, or 25 of 1 to 75 for Champion 2.
                var n = Enumerable.Range(1, maxNumero).OrderBy(x => UnityEngine.Random.value).Take(casas).ToList();
                cartelaNums[cartelas.IndexOf(c)] = n.ToArray();
                // Reset comes first, then the numbers, then the bet and jackpot, so each card
                // shows this round's values.
                c.Reset();
                for (int i = 0; i < casas; i++) c.SetNum(i, n[i]);
                c.SetAposta(aposta);
                c.SetAcumulado(acumulado);
                c.Jackpot(raffle.AccumulatedActive);
                numeros.Add(n);
            }
            // The cards are passed in the same order as abertas.
            raffle.SetCards(numeros);
            raffle.AccumulatedReward = acumulado;
            // The bet of each card is the prize multiplier: spent / (number of cards).
            var bolas = new List<int>(raffle.StartRaffle(gasto, abertas.Count));
            // The Hot flash is on when the raffle's multiplier exceeds the bet.
            varcolorHot.piscasuperlinha = raffle.RewardMultiplier > aposta;
            // Stops at the smaller of StartNumbersAmount and the number of balls returned. A ball
            // of 0 is skipped inside Bola.
            for (int i = 0; i < raffle.StartNumbersAmount && i < bolas.Count; i++)
                yield return Bola(abertas, bolas[i]);
            // The accumulated prize is for a full card within the first balls only.
            foreach (var c in abertas) c.Jackpot(false);
            var log = LogJogada.instance;
            // Only the non-zero balls of the first draw are logged, and the credits logged are
            // already after the charge.
            log.initBingo(creditos, aposta, cartelas.Select(c => c.Aberta() ? 1 : 0).ToArray(), bolas.Take(raffle.StartNumbersAmount).Where(b => b != 0).ToArray(),
                cartelaNums[0], cartelaNums[1], cartelaNums[2], cartelaNums[3], autoJogadas > 0, jogo);

            // Extra balls are offered only in manual play, and at most ExtraNumbersAmount of them.
            for (int extras = 0; autoJogadas == 0 && extras < raffle.ExtraNumbersAmount; extras++)
            {
                // The price is the sum over open cards that still have an extra. The offer ends
                // when it is 0 or more than the credits.
                int preco = abertas.Where(c => c.TemExtra()).Sum(c => c.ExtraPrice());
                if (preco <= 0 || preco > creditos) break;
                txtExtra.text = "Extra " + preco;
                comprar = encerrar = false;
                // The coroutine then polls each frame until Update latches E (buy) or Return
                // (end).
                ofertaExtra = true;
                while (!comprar && !encerrar) yield return null;
                ofertaExtra = false;
                txtExtra.text = string.Empty;
                if (encerrar) break;
                creditos -= preco;
                // Extras count into gasto, so statistics include them as spent.
                gasto += preco;
                txtCreditos.text = creditos.ToString();
                int extra = raffle.RaffleExtra(preco);
                log.addExtra(extras, extra, preco);
                yield return Bola(abertas, extra);
            }

            bool pagou = abertas.Any(c => c.PagouAcumulado());
            int ganho = abertas.Sum(c => c.Ganho());
            // Without a jackpot, the win scales by multiplier over bet, multiplying first: 30 × 6
            // / 3 = 60, and 7 × 2 / 3 = 4 after integer division. A jackpot win is paid unscaled.
            if (!pagou) ganho = ganho * raffle.RewardMultiplier / aposta;
            // With a win, credits are added only after the animation's end event sets fimBrinde.
            if (ganho > 0 && brinde != null)
            {
                fimBrinde = false;
                brinde.Play("brinde");
                while (!fimBrinde) yield return null;
            }
            creditos += ganho;
            txtCreditos.text = creditos.ToString();
            // Closed cards log 0. Indices 0 to 3 rely on the four cards that Mesa builds.
            var p = cartelas.Select(c => c.Aberta() ? c.Ganho() : 0).ToArray();
            log.sendBingoLog(p[0], p[1], p[2], p[3], ganho, acumulado, creditos);
            txtGanho.text = ganho.ToString();
            raffle.FinishGame(ganho);

            if (estatisticas != null)
            {
                estatisticas.qt_jogada++;
                estatisticas.total_apostado += gasto;
                estatisticas.total_pago += ganho;
                if (autoJogadas > 0) estatisticas.qt_joga_auto++;
                // The jackpot counter rises once per round however many cards paid it, and only
                // the wins of those cards are added to the paid value.
                if (pagou) { estatisticas.qt_acumulado1++; estatisticas.valor_pago_acumulado += abertas.Where(c => c.PagouAcumulado()).Sum(c => c.Ganho()); }
                estatisticas.send();
            }
            jogando = false;
            // Counts down after each round: a count of 3 plays three rounds and stops at 0. A
            // round cancelled for lack of credits ends the chain by zeroing autoJogadas.
            if (autoJogadas > 0 && --autoJogadas > 0) StartCoroutine(Rodada());
        }

        IEnumerator Bola(List<Cartela> abertas, int n)
        {
            // 0 marks no ball, so nothing is shown or checked.
            if (n == 0) yield break;
            txtBola.text = n.ToString();
            foreach (var c in abertas) c.Check(n);
            // Each ball shows for at least 0.4 s, then waits while any open card reports busy.
            // Only the BigBingo adapter overrides Ocupada.
            yield return new WaitForSeconds(0.4f);
            while (abertas.Any(c => c.Ocupada())) yield return null;
        }
    }

    public static class BingoScenes
    {
        /// <summary>
        /// Field names on the Plus3 card classes. Plus3 fills each one by name, so a name the class
        /// lacks throws MissingFieldException while the scene is built.
        /// </summary>
        static readonly string[] Sinais = { "linha1", "linha2", "linha3", "perimetro", "duploTriangulo", "mw", "m", "w",
            "quadrado", "vduplo", "triangulo", "triangulo2", "cruz", "v1", "v2" };
        /// <summary>
        /// Sound fields of the Plus3 cards, each filled with an AudioSource named after it.
        /// </summary>
        static readonly string[] Sons = { "sndBaixo", "sndMedio", "sndBingo", "sndAcumulado", "sndPerimetro", "sndDuploTriangulo",
            "sndMW", "sndLinhaDupla", "sndM", "sndW" };
        /// <summary>
        /// Nine colours given to the Bahiti cards as minipColor.
        /// </summary>
        static readonly Color[] Faixas = { Color.red, Color.green, Color.blue, Color.yellow, Color.cyan, Color.magenta, Color.gray, Color.white, Color.black };

        /// <summary>
        /// Only Bahiti passes auto = true, so only it gets the auto-play picker.
        /// </summary>
        [Scene("Bahiti")]
        static void Bahiti() => Mesa("Bahiti", new Turbo90RaffleManager(), 15, 90, CartelaBahiti, true);

        [Scene("ShowBall")]
        static void ShowBall() => Mesa("ShowBall", new Turbo90RaffleManager(), 15, 90, CartelaSB, false);

        [Scene("HotBingo")]
        static void HotBingo()
        {
            var mesa = Mesa("HotBingo", new HotBingoRaffleManager(), 15, 90, CartelaBS, false);
            // SuperLinha is built inactive, so flashingText is set before it is enabled.
            var sl = Inativo<SuperLinha>("SuperLinha", mesa.gameObject);
            sl.flashingText = Label("Texto", sl.gameObject, "SUPER LINHA");
            sl.gameObject.SetActive(true);
        }

        [Scene("Turbo90")]
        static void Turbo90() => Mesa("Turbo90", new Turbo90RaffleManager(), 15, 90, CartelaBS, false);

        [Scene("BigBingo")]
        static void BigBingo() => Mesa("BigBingo", new Turbo90RaffleManager(), 15, 90, CartelaBig, false);

        [Scene("Champion2")]
        static void Champion2()
        {
            // The audio manager is built before the table, with 0.3 s clips for opening and
            // closing cards.
            var audio = Inativo<AudioManagerCH2>("AudioManager", null);
            audio.effectsSource = audio.gameObject.AddComponent<AudioSource>();
            audio.sndAbre = AudioClip.Create("abre", 0.3f);
            audio.sndFecha = AudioClip.Create("fecha", 0.3f);
            audio.gameObject.SetActive(true);
            // Champion 2 cards hold 25 numbers drawn from 1 to 75.
            Mesa("Champion2", new Champion2RaffleManager(), 25, 75, CartelaCH2, false);
        }

        /// <summary>The table: labels, statistics, prize table, prize animation, score, and four cards.</summary>
        static BingoMesa Mesa(string jogo, RaffleManager raffle, int casas, int maxNumero, Func<GameObject, int, BingoMesa.Cartela> cartela, bool auto)
        {
            if (GlobalDatabase.Instance == null)
            {
                // Started straight on this scene: the core objects that the boot scene ("Start") keeps.
                var core = Obj("Core");
                core.AddComponent<GlobalDatabase>();
                core.AddComponent<Configs>();
                core.AddComponent<LogJogada>();
                // DontDestroyOnLoad keeps Core across later scene loads.
                UnityEngine.Object.DontDestroyOnLoad(core);
            }
            var root = Obj(jogo);
            // The table stays inactive until its four cards are added at the end.
            var mesa = Inativo<BingoMesa>("Mesa", root);
            mesa.jogo = jogo;
            mesa.raffle = raffle;
            mesa.casas = casas;
            mesa.maxNumero = maxNumero;
            mesa.txtCreditos = Label("Creditos", root);
            mesa.txtBola = Label("Bola", root);
            mesa.txtGanho = Label("Ganho", root);
            mesa.txtExtra = Label("Extra", root);
            var score = Inativo<ScoreManager>("Score", root);
            score.txtScore = Label("Pontos", score.gameObject);
            score.gameObject.SetActive(true);

            var est = Inativo<Statistics>("Estatisticas", root);
            est.Jogo = jogo;
            est.gameObject.SetActive(true);
            mesa.estatisticas = est;

            // The prize table is left inactive. H activates it, and while it is active it blocks
            // the table's other keys.
            mesa.tabela = Inativo<TabelaBrinde>("Tabela", root);
            mesa.tabela.tabela = mesa.tabela.gameObject.AddComponent<Image>();
            // Three pages in each of three languages.
            mesa.tabela.tabelas = Blanks("tabela", 3);
            mesa.tabela.tabelasEn = Blanks("tabelaEn", 3);
            mesa.tabela.tabelasEs = Blanks("tabelaEs", 3);

            var brinde = Obj("Brinde", root);
            brinde.AddComponent<AnimationEndBrinde>();
            // Rodada plays "brinde" on this Animator. Start hooks the endAnimation event of
            // AnimationEndBrinde on this same object.
            mesa.brinde = brinde.AddComponent<Animator>();
            mesa.brinde.AddClip("brinde", 1.5f, "onEnd");

            if (auto)
            {
                mesa.autoSet = Inativo<AutoSetBahiti>("AutoSet", root);
                // Twelve toggles, Qnt0 to Qnt11. The picker stays inactive until A opens it.
                mesa.autoSet.tQnt = Enumerable.Range(0, 12).Select(i => Add<Toggle>("Qnt" + i, mesa.autoSet.gameObject)).ToArray();
            }
            // Cards are named Cartela1 to Cartela4 and sit at indices 0 to 3, matching keys 1 to 4
            // and the log's four slots.
            for (int k = 0; k < 4; k++) mesa.cartelas.Add(cartela(root, k + 1));
            // Activated last, so its Start applies the bet to all four cards.
            mesa.gameObject.SetActive(true);
            return mesa;
        }

        /// <summary>Adds T on a new inactive object, so that Awake/OnEnable run once the fields are filled.</summary>
        static T Inativo<T>(string name, GameObject parent) where T : Component => Obj(name, parent, false).AddComponent<T>();

        /// <summary>
        /// Creates n children named from prefix0, each with a SpriteRenderer unless comSprite is
        /// false.
        /// </summary>
        static GameObject[] Objs(string prefix, GameObject parent, int n, bool comSprite = true) =>
            Enumerable.Range(0, n).Select(i => { var o = Obj(prefix + i, parent); if (comSprite) o.AddComponent<SpriteRenderer>(); return o; }).ToArray();

        static Text[] Labels(string prefix, GameObject parent, int n, Func<int, string> text = null) =>
            Enumerable.Range(0, n).Select(i => Label(prefix + i, parent, text == null ? string.Empty : text(i))).ToArray();

        /// <summary>
        /// An AudioSource whose clip of the given length carries the same name.
        /// </summary>
        static AudioSource Som(string name, GameObject parent, float length)
        {
            var s = Add<AudioSource>(name, parent);
            s.clip = AudioClip.Create(name, length);
            return s;
        }

        /// <summary>What the three 15-cell Plus3 cards share: prize labels, pattern overlays and sounds.</summary>
        static void Plus3(Component c, GameObject go)
        {
            // Twelve prize labels show Plus3Math.Premios[0] to [11], so that table needs at least
            // twelve entries.
            Set(c, "txtPremios", Labels("Premio", go, 12, i => Plus3Math.Premios[i].ToString()));
            Set(c, "txtPremio", Label("Ganho", go));
            foreach (var s in Sinais) Set(c, s, Objs(s, go, 1)[0]);
            foreach (var s in Sons) Set(c, s, Som(s, go, 1f));
        }

        /// <summary>
        /// dynamic binds member names at run time, so the three Plus3 classes share one adapter. A
        /// member a class lacks fails only when that delegate is first called. Toggle, Ocupada and
        /// Aberta keep their defaults.
        /// </summary>
        static BingoMesa.Cartela Plus3Adapter(dynamic c) => new BingoMesa.Cartela
        {
            Reset = () => c.Reset(), SetNum = (i, n) => c.setNum(i, n), SetAposta = a => c.setAposta(a),
            SetAcumulado = a => c.setAcumulado(a), Jackpot = on => c.desativaAcumulado(on), Check = n => c.check(n),
            Ganho = () => c.Ganho(), TemExtra = () => c.temExtra(), ExtraPrice = () => c.extraPrice,
            PagouAcumulado = () => c.pagouAcumulado,
        };

        static BingoMesa.Cartela CartelaBahiti(GameObject root, int k)
        {
            var c = Inativo<CartelaBahiti>("Cartela" + k, root);
            var go = c.gameObject;
            Plus3(c, go);
            // minipColor gets all nine colours, and CorLinhas colours twelve lines yellow.
            c.minipColor = Faixas;
            c.CorLinhas = Enumerable.Repeat(Color.yellow, 12).ToArray();
            c.txtPosP = Labels("PosP", go, 15);
            c.txtAposta = Label("Aposta", go);
            // Twelve mini prize displays, each with fifteen stone renderers, one per cell.
            c.miniPremio = Enumerable.Range(0, 12).Select(i =>
            {
                var m = Add<MiniPremioBahiti>("Mini" + i, go);
                m.pedras = Objs("Mini", m.gameObject, 15).Select(o => o.GetComponent<SpriteRenderer>()).ToArray();
                return m;
            }).ToArray();
            c.pedras = Objs("Pedra", go, 15);
            // Each stone gets a Num label child and an Animator.
            c.num = c.pedras.Select(p => Label("Num", p)).ToArray();
            c.numBG = c.pedras.Select(p => p.AddComponent<Animator>()).ToArray();
            go.SetActive(true);
            return Plus3Adapter(c);
        }

        static miniPShow[] MiniPShow(GameObject go) => Enumerable.Range(0, 12).Select(i =>
        {
            var m = Add<miniPShow>("Mini" + i, go);
            m.pedras = Objs("Mini", m.gameObject, 15);
            return m;
        }).ToArray();

        static BingoMesa.Cartela CartelaSB(GameObject root, int k)
        {
            var c = Inativo<CartelaSB>("Cartela" + k, root);
            var go = c.gameObject;
            Plus3(c, go);
            c.sndDW = Som("sndDW", go, 1f);
            c.coracao = Objs("Coracao", go, 1)[0];
            c.cartelaAnim = go.AddComponent<Animator>();
            c.txtPosP = Labels("PosP", go, 15);
            c.miniPremio = MiniPShow(go);
            c.pedras = Objs("Pedra", go, 15);
            c.num = c.pedras.Select(p => Label("Num", p)).ToArray();
            c.numBG = c.pedras.Select(p => p.AddComponent<Animator>()).ToArray();
            go.SetActive(true);
            return Plus3Adapter(c);
        }

        /// <summary>
        /// Fifteen stones for both BigBingo card classes, each with a number label, a Melado label,
        /// a background renderer and six colours.
        /// </summary>
        static PedraBigBingo[] PedrasBig(GameObject go) => Enumerable.Range(0, 15).Select(i =>
        {
            var p = Add<PedraBigBingo>("Pedra" + i, go);
            p.txtNumero = Label("Num", p.gameObject);
            p.txtMelado = Label("Melado", p.gameObject);
            p.fundo = p.gameObject.AddComponent<SpriteRenderer>();
            p.cores = new[] { Color.white, Color.blue, Color.red, Color.yellow, Color.green, Color.magenta };
            return p;
        }).ToArray();

        /// <summary>
        /// Sixteen overlay names shared by both BigBingo card classes, filled with plain objects.
        /// </summary>
        static readonly string[] SinaisM = { "linha1M", "linha2M", "linha3M", "linhaVM", "linhaV2M", "linhaCruzM", "linhaTrianguloM",
            "linhaPiramideM", "linhaXXM", "linhaQuadradoM", "linhaMM", "linhaWM", "linhaMWM", "linhaDuploTrianguloM", "linhaPerimetroM", "linhaBingoM" };

        static BingoMesa.Cartela CartelaBS(GameObject root, int k)
        {
            var c = Inativo<CartelaBigBingoBS>("Cartela" + k, root);
            var go = c.gameObject;
            Plus3(c, go);
            c.sndDW = Som("sndDW", go, 1f);
            foreach (var s in SinaisM) Set(c, s, Obj(s, go));
            c.miniPremio = MiniPShow(go);
            c.pedras = PedrasBig(go);
            go.SetActive(true);
            return Plus3Adapter(c);
        }

        static BingoMesa.Cartela CartelaBig(GameObject root, int k)
        {
            var c = Inativo<CartelaBigBingo>("Cartela" + k, root);
            var go = c.gameObject;
            foreach (var s in SinaisM) Set(c, s, Obj(s, go));
            // A second set of sixteen overlays on the plain BigBingo card.
            foreach (var s in new[] { "linha1", "linha2", "linha3", "linhaV", "linhaV2", "linhaCruz", "linhaTriangulo", "linhaTriangulo2", "linhaXX",
                "linhaQuadrado", "linhaM", "linhaW", "linhaMW", "linhaDuploTriangulo", "linhaPerimetro", "linhaBingo" }) Set(c, s, Obj(s, go));
            // These sound fields take AudioClips rather than AudioSources.
            foreach (var s in new[] { "sndLinha", "sndV", "sndV2", "sndCruz", "sndTriangulo", "sndTriangulo2", "sndXX", "sndQuadrado", "sndM", "sndW",
                "sndDupla", "sndMW", "sndDuploTriangulo", "sndPerimetro", "sndBingo", "sndAcumulado" }) Set(c, s, AudioClip.Create(s, 1f));
            c.sndCtl = Som("sndCtl", go, 1f);
            c.sndMelada = Som("sndMelada", go, 1f);
            c.txtAposta = Label("Aposta", go);
            c.txtGanho = Label("Ganho", go);
            c.fundo = go.AddComponent<SpriteRenderer>();
            // 13 background sprites, and 11 cover sprites below.
            c.fundos = Blanks("fundo", 13);
            c.tampa = Add<TampaCartelaBig>("Tampa", go);
            c.tampa.tampa = c.tampa.gameObject.AddComponent<SpriteRenderer>();
            c.tampa.tampas = Blanks("tampa", 11);
            c.mpc = Add<MiniPremioCtl>("Premios", go);
            c.mpc.feitos = Objs("Feito", c.mpc.gameObject, 12, false);
            c.miniPremio = Enumerable.Range(0, 12).Select(i =>
            {
                var m = Add<MiniPremioBigBingo>("Mini" + i, go);
                m.pedras = Objs("Mini", m.gameObject, 15);
                return m;
            }).ToArray();
            c.pedras = PedrasBig(go);
            go.SetActive(true);
            // Method groups bind at compile time, unlike the dynamic adapter. The card counts as
            // busy while paused or while checando is above 0, and Bola waits this out between
            // balls.
            return new BingoMesa.Cartela
            {
                Reset = c.Reset, SetNum = c.setNum, SetAposta = c.setAposta, SetAcumulado = c.setAcumulado,
                Jackpot = on => { if (on) c.ativaAcumulado(); else c.desativaAcumulado(); },
                Check = c.check, Ganho = c.Ganho, TemExtra = () => c.temExtra, ExtraPrice = c.ExtraPrice,
                PagouAcumulado = () => c.pagouAcumulado, Ocupada = () => c.inPause() || c.checando > 0,
            };
        }

        static BingoMesa.Cartela CartelaCH2(GameObject root, int k)
        {
            var c = Inativo<CartelaChampion2>("Cartela" + k, root);
            var go = c.gameObject;
            c.winDisplay = Obj("Win", go);
            c.winText = Label("WinText", c.winDisplay);
            c.prizeSounds = Enumerable.Range(0, 9).Select(i => AudioClip.Create("premio" + i, 1f)).ToArray();
            c.prizeSource = go.AddComponent<AudioSource>();
            c.txtOn = Label("On", go, "ON");
            c.txtOff = Label("Off", go, "OFF");
            c.colorOn = Color.green;
            c.colorOff = Color.gray;
            c.bgImage = go.AddComponent<Image>();
            c.bgs = Blanks("bg", 2);
            // The single Numeros object holds all 25 stones.
            c.onObjects = new[] { Obj("Numeros", go) };
            c.pedras = Enumerable.Range(0, 25).Select(i =>
            {
                var p = Add<PedraCH2>("Pedra" + i, c.onObjects[0]);
                p.txtNumero = Label("Num", p.gameObject);
                p.fundo = p.gameObject.AddComponent<Image>();
                p.feito = Obj("Feito", p.gameObject);
                p.bestMagic = Obj("Magic", p.gameObject);
                return p;
            }).ToArray();
            go.SetActive(true);
            // Holds the last jackpot given to SetAcumulado. SetAposta passes this value along, and
            // it is 0 until SetAcumulado is first called.
            int acumulado = 0;
            // Ganho shows the win display each time it is read, then returns the final prize.
            // Toggle flips isOpen, which Aberta reports, so a closed card drops out of the next
            // round.
            return new BingoMesa.Cartela
            {
                Reset = c.ResetCartela, SetNum = (i, n) => c.pedras[i].numero = n, SetAposta = a => c.setBet(a, acumulado),
                SetAcumulado = a => c.setAcumulado(acumulado = a), Jackpot = c.enableJackpot, Check = c.Check,
                Ganho = () => { c.showWinDisplay(); return c.getFinalPrize(); }, TemExtra = c.temExtra, ExtraPrice = c.GetExtraPrice,
                PagouAcumulado = () => c.pagouAcumulado, Toggle = () => c.Toggle(!c.isOpen), Aberta = () => c.isOpen,
            };
        }
    }
}
