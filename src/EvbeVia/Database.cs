/*
 * Stores game values in PlayerPrefs and works out payout percentages from them. A generic keyed
 * API for ints, floats and strings puts keyPrefix in front of every key. When an int or float
 * write changes a value, it calls the per-key listeners held in the dictionaries built in Awake.
 * Fixed-key accessors read and write "hallo-" keys directly for entrada, saida, apostado,
 * premiado, slot increments, Acum values and settings. Credits live in GlobalDatabase.Instance and
 * are only cached here. downDificult, getSaldo and Sobra add these totals up as a percentage of
 * entrada and compare it with dificul or a per-mode value.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EvbeVia
{
    public class Database : MonoBehaviour
    {
        /// <summary>
        /// Each table maps a full, prefixed key to its callbacks in registration order. The three
        /// int tables split notifications into every change, rises and falls.
        /// </summary>
        private Dictionary<string, List<Action<int>>> intUpdateListeners;
        private Dictionary<string, List<Action<int>>> intIncreaseListeners;
        private Dictionary<string, List<Action<int>>> intDecreaseListeners;

        private Dictionary<string, List<Action<float>>> floatUpdateListeners;
        private Dictionary<string, List<Action<float>>> floatIncreaseListeners;
        private Dictionary<string, List<Action<float>>> floatDecreaseListeners;

        private Dictionary<string, List<Action<string>>> stringUpdateListeners;

        /// <summary>
        /// Only the generic Get/Set and listener methods add this prefix. The fixed "hallo-" and
        /// "EvbeVia-" accessors further down ignore it.
        /// </summary>
        protected string keyPrefix = string.Empty;

        int leitura;
        public double acum1max;       // ACUMULADO 1 GLOBAL 
        public double acum2max;      // ACUMULADO 2 GLOBAL
        public double acum3max;      // ACUMULADO 3 GLOBAL
        public double acum4max;
        public double acum6max;

        public double acum1ini;       // ACUMULADO 1 GLOBAL 
        public double acum2ini;      // ACUMULADO 2 GLOBAL
        public double acum3ini;      // ACUMULADO 3 GLOBAL
        public double acum4ini;
        public double acum6ini;
        /// <summary>
        /// Scratch value shared by downDificult and Sobra. Both reset it to 0 first, so a zero
        /// entrada leaves it at 0 instead of dividing by zero.
        /// </summary>
        private double porcentagem = 0;
        public double acupor; // indice de sensibilidade do conjunto

        /// <summary>
        /// Cached copies. Most methods re-read PlayerPrefs or GlobalDatabase.Instance into these
        /// before using them, so a value read between calls may be stale.
        /// </summary>
        private int entrada;
        private int saida;
        private int credito;

        private int totalCaixa;

        private int centavosBingo;


        DatabaseHandler databaseHandler;

        /// <summary>
        /// These events are static, so every Database instance raises the same events and
        /// subscribers stay attached until they remove themselves.
        /// </summary>
        public static event Action<int> OnCreditsUpdate;
        public static event Action<int> OnApostadoUpdate;
        public static event Action<int> OnPremiadoUpdate;

        /// <summary>
        /// The listener tables exist only after Awake has run. Registering or calling
        /// SetInt/SetFloat before that throws a NullReferenceException.
        /// </summary>
        protected virtual void Awake()
        {
            intUpdateListeners = new Dictionary<string, List<Action<int>>>();
            intIncreaseListeners = new Dictionary<string, List<Action<int>>>();
            intDecreaseListeners = new Dictionary<string, List<Action<int>>>();

            floatUpdateListeners = new Dictionary<string, List<Action<float>>>();
            floatIncreaseListeners = new Dictionary<string, List<Action<float>>>();
            floatDecreaseListeners = new Dictionary<string, List<Action<float>>>();

            stringUpdateListeners = new Dictionary<string, List<Action<string>>>();
        }

        public void RegisterIntUpdateListener(string key, Action<int> callback)
        {
            RegisterIntCallback(key, callback, intUpdateListeners);
        }

        public void UnregisterIntUpdateListener(string key, Action<int> callback)
        {
            UnregisterIntCallback(key, callback, intUpdateListeners);
        }

        public void RegisterIntIncreaseListener(string key, Action<int> callback)
        {
            RegisterIntCallback(key, callback, intIncreaseListeners);
        }

        public void UnregisterIntIncreaseListener(string key, Action<int> callback)
        {
            UnregisterIntCallback(key, callback, intIncreaseListeners);
        }

        public void RegisterIntDecreaseListener(string key, Action<int> callback)
        {
            RegisterIntCallback(key, callback, intDecreaseListeners);
        }

        public void UnregisterIntDecreaseListener(string key, Action<int> callback)
        {
            UnregisterIntCallback(key, callback, intDecreaseListeners);
        }

        /// <summary>
        /// The list for a key is created on first registration. Registering the same callback twice
        /// adds it twice, and it is then called twice per change.
        /// </summary>
        private void RegisterIntCallback(string key, Action<int> callback, Dictionary<string, List<Action<int>>> dictionary)
        {
            key = GetFullKey(key);

            List<Action<int>> callbacks;
            if (!dictionary.TryGetValue(key, out callbacks))
            {
                callbacks = new List<Action<int>>();
                dictionary.Add(key, callbacks);
            }

            callbacks.Add(callback);
        }

        /// <summary>
        /// An unknown key is a no-op. List.Remove deletes only the first equal delegate, and an
        /// emptied list stays in the dictionary.
        /// </summary>
        private void UnregisterIntCallback(string key, Action<int> callback, Dictionary<string, List<Action<int>>> dictionary)
        {
            key = GetFullKey(key);

            List<Action<int>> callbacks;
            if (!dictionary.TryGetValue(key, out callbacks))
            {
                return;
            }

            callbacks.Remove(callback);
        }

        public void RegisterFloatUpdateListener(string key, Action<float> callback)
        {
            RegisterFloatCallback(key, callback, floatUpdateListeners);
        }

        public void UnregisterFloatUpdateListener(string key, Action<float> callback)
        {
            UnregisterFloatCallback(key, callback, floatUpdateListeners);
        }

        public void RegisterFloatIncreaseListener(string key, Action<float> callback)
        {
            RegisterFloatCallback(key, callback, floatIncreaseListeners);
        }

        public void UnregisterFloatIncreaseListener(string key, Action<float> callback)
        {
            UnregisterFloatCallback(key, callback, floatIncreaseListeners);
        }

        public void RegisterFloatDecreaseListener(string key, Action<float> callback)
        {
            RegisterFloatCallback(key, callback, floatDecreaseListeners);
        }

        public void UnregisterFloatDecreaseListener(string key, Action<float> callback)
        {
            UnregisterFloatCallback(key, callback, floatDecreaseListeners);
        }

        private void RegisterFloatCallback(string key, Action<float> callback, Dictionary<string, List<Action<float>>> dictionary)
        {
            key = GetFullKey(key);

            List<Action<float>> callbacks;
            if (!dictionary.TryGetValue(key, out callbacks))
            {
                callbacks = new List<Action<float>>();
                dictionary.Add(key, callbacks);
            }

            callbacks.Add(callback);
        }

        private void UnregisterFloatCallback(string key, Action<float> callback, Dictionary<string, List<Action<float>>> dictionary)
        {
            key = GetFullKey(key);

            List<Action<float>> callbacks;
            if (!dictionary.TryGetValue(key, out callbacks))
            {
                return;
            }

            callbacks.Remove(callback);
        }

        public void RegisterStringUpdateListener(string key, Action<string> callback)
        {
            RegisterStringCallback(key, callback, stringUpdateListeners);
        }

        public void UnregisterStringUpdateListener(string key, Action<string> callback)
        {
            UnregisterStringCallback(key, callback, stringUpdateListeners);
        }

        private void RegisterStringCallback(string key, Action<string> callback, Dictionary<string, List<Action<string>>> dictionary)
        {
            key = GetFullKey(key);

            List<Action<string>> callbacks;
            if (!dictionary.TryGetValue(key, out callbacks))
            {
                callbacks = new List<Action<string>>();
                dictionary.Add(key, callbacks);
            }

            callbacks.Add(callback);
        }

        private void UnregisterStringCallback(string key, Action<string> callback, Dictionary<string, List<Action<string>>> dictionary)
        {
            key = GetFullKey(key);

            List<Action<string>> callbacks;
            if (!dictionary.TryGetValue(key, out callbacks))
            {
                return;
            }

            callbacks.Remove(callback);
        }

        /// <summary>
        /// A missing key reads as 0, so an absent key and a stored zero look the same.
        /// </summary>
        public int GetInt(string key)
        {
            key = GetFullKey(key);

            return PlayerPrefs.GetInt(key, default(int));
        }

        /// <summary>
        /// Example: stored 5, SetInt(key, 8) gives diff 3, so update listeners get 8 and increase
        /// listeners get 3. Stored 8, SetInt(key, 5) gives diff -3, so decrease listeners get the
        /// positive 3.
        /// </summary>
        public void SetInt(string key, int value)
        {
            int newValue = value;
            // GetInt adds the prefix itself, so it must get the raw key. The key is prefixed only
            // after this call, or the prefix would be applied twice.
            int oldValue = GetInt(key);

            key = GetFullKey(key);

            bool increase = newValue > oldValue;
            int diff = newValue - oldValue;

            // Equal values write nothing, save nothing and call no listener. Because a missing key
            // reads as 0, setting 0 on a key that was never written also stores nothing.
            if (diff == 0)
            {
                return;
            }

            // The value is saved before any listener runs, so a listener that reads it back gets
            // the new value.
            PlayerPrefs.SetInt(key, newValue);
            PlayerPrefs.Save();

            List<Action<int>> updateListeners;
            if (intUpdateListeners.TryGetValue(key, out updateListeners))
            {
                // Callbacks run synchronously, one after another, in the order they were
                // registered.
                updateListeners.ForEach(callback => callback(newValue));
            }

            if (increase)
            {
                List<Action<int>> increaseListeners;
                if (intIncreaseListeners.TryGetValue(key, out increaseListeners))
                {
                    increaseListeners.ForEach(callback => callback(diff));
                }
            }
            else
            {
                List<Action<int>> decreaseListeners;
                if (intDecreaseListeners.TryGetValue(key, out decreaseListeners))
                {
                    decreaseListeners.ForEach(callback => callback(-diff));
                }
            }
        }

        /// <summary>
        /// Read-modify-write through SetInt, so an increment of 0 stores and fires nothing. A
        /// negative value reaches the decrease listeners.
        /// </summary>
        public void IncreaseInt(string key, int value)
        {
            SetInt(key, GetInt(key) + value);
        }

        public void DecreaseInt(string key, int value)
        {
            SetInt(key, GetInt(key) - value);
        }

        /// <summary>
        /// A missing key reads as 0f.
        /// </summary>
        public float GetFloat(string key)
        {
            key = GetFullKey(key);

            return PlayerPrefs.GetFloat(key, default(float));
        }

        /// <summary>
        /// Same flow as SetInt: read before prefixing, skip when unchanged, save, then notify
        /// update listeners and then increase or decrease listeners with the absolute difference.
        /// </summary>
        public void SetFloat(string key, float value)
        {
            float newValue = value;
            float oldValue = GetFloat(key);

            key = GetFullKey(key);

            bool increase = newValue > oldValue;
            float diff = newValue - oldValue;

            // Exact float comparison, so any tiny change counts as a change and is stored and
            // announced.
            if (diff == 0)
            {
                return;
            }

            PlayerPrefs.SetFloat(key, newValue);
            PlayerPrefs.Save();

            List<Action<float>> updateListeners;
            if (floatUpdateListeners.TryGetValue(key, out updateListeners))
            {
                updateListeners.ForEach(callback => callback(newValue));
            }

            if (increase)
            {
                List<Action<float>> increaseListeners;
                if (floatIncreaseListeners.TryGetValue(key, out increaseListeners))
                {
                    increaseListeners.ForEach(callback => callback(diff));
                }
            }
            else
            {
                List<Action<float>> decreaseListeners;
                if (floatDecreaseListeners.TryGetValue(key, out decreaseListeners))
                {
                    decreaseListeners.ForEach(callback => callback(-diff));
                }
            }
        }

        public void IncreaseFloat(string key, float value)
        {
            SetFloat(key, GetFloat(key) + value);
        }

        public void DecreaseFloat(string key, float value)
        {
            SetFloat(key, GetFloat(key) - value);
        }

        /// <summary>
        /// A missing key reads as an empty string.
        /// </summary>
        public string GetString(string key)
        {
            key = GetFullKey(key);

            return PlayerPrefs.GetString(key, string.Empty);
        }

        /// <summary>
        /// Writes and saves every time, with no comparison against the old value.
        /// </summary>
        public void SetString(string key, string value)
        {
            key = GetFullKey(key);

            PlayerPrefs.SetString(key, value);
            PlayerPrefs.Save();
        }

        private string GetFullKey(string key)
        {
            return keyPrefix + key;
        }

        /// <summary>
        /// Example: saida 300, credits 50, ApostaValor 10 and IncSlot4 0 give calculo 360. With
        /// entrada 1000 that is 36 percent, which is at or below the default dificul of 40, so it
        /// returns true.
        /// </summary>
        public bool downDificult(int ApostaValor)
        {
            porcentagem = 0;
            saida = PlayerPrefs.GetInt("hallo-saida", 0);
            entrada = PlayerPrefs.GetInt("hallo-entrada", 0);

            credito = GlobalDatabase.Instance.Credits;
            // GetIncSlot returns float, so the whole sum is float and the division below is not
            // truncated.
            float calculo = (saida + credito + ApostaValor + GetIncSlot(4));

            // With entrada 0, porcentagem stays 0, so the result is true whenever dificul is 0 or
            // more.
            if (entrada > 0)
            {
                porcentagem = 100f * (calculo / entrada);
            }

            
            bool Teste = porcentagem <= dificul(); // OU ESTOU ZERANDO O BONUS OU ESTOU DANDO (creditos + apostaValor)

            Debug.Log("*******************************************");
            if (Teste)
            {
                Debug.Log("RETENÇÃO DESATIVADA");
            }
            else
            {
                Debug.Log("RETENÇÃO ATIVADA");
            }
            Debug.Log("*******************************************");
            return Teste;

        }

        /// <summary>
        /// Returns (saida + credits + slot increments) as a whole percentage of entrada, or 0 when
        /// entrada is 0. MatematicaSlot 1 counts only IncSlot4; any other value counts IncSlot1 to
        /// IncSlot8.
        /// </summary>
        public int getSaldo()
        {
            saida = PlayerPrefs.GetInt("hallo-saida", 0);
            entrada = PlayerPrefs.GetInt("hallo-entrada", 0);

            credito = GlobalDatabase.Instance.Credits;
            int Hsaldo;
            if (GetMatematicaSlot() == 1)
            {
                Hsaldo = (int)(saida + credito + (GetIncSlot(4)));
                // Multiplying by 100L switches to long arithmetic before dividing, so a large
                // Hsaldo cannot overflow an int. Example: 360 * 100 / 1000 = 36, and fractions are
                // dropped.
                Hsaldo = entrada > 0 ? (int)(Hsaldo * 100L / entrada) : 0;
            }
            else
            {
                Hsaldo = (int)(saida + credito + GetIncSlot(1) + GetIncSlot(2) + GetIncSlot(3) + GetIncSlot(4) + GetIncSlot(5) + GetIncSlot(6) + GetIncSlot(7) + GetIncSlot(8));
                Hsaldo = entrada > 0 ? (int)(Hsaldo * 100L / entrada) : 0;
            }



            return Hsaldo;

        }

        /// <summary>
        /// Returns the target percentage minus the current percentage of entrada. A positive value
        /// means the total is below the target, a negative value means above it.
        /// </summary>
        public int Sobra(int apostaValor)
        {
            int result = 0;

            porcentagem = 0;
            saida = PlayerPrefs.GetInt("hallo-saida", 0);
            entrada = PlayerPrefs.GetInt("hallo-entrada", 0);
            credito = GlobalDatabase.Instance.Credits;
            float calculo;
            int diferenca;

            // MatematicaSlot 1 takes the target from dificul and counts only IncSlot4. Otherwise
            // ModoSlot picks 80, 70, 60 or 50 and IncSlot1 to IncSlot8 are summed.
            if (GetMatematicaSlot() == 1)
            {
                diferenca = dificul();
                calculo = saida + credito + apostaValor + (GetIncSlot(4));
            }
            else
            {
                if (GetModoSlot() == 1)
                {
                    diferenca = 80;
                }
                else if (GetModoSlot() == 2)
                {
                    diferenca = 70;
                }
                else if (GetModoSlot() == 3)
                {
                    diferenca = 60;
                }
                else
                { //Modo 4  ou outros
                    diferenca = 50;
                }

                calculo = saida + credito + apostaValor + GetIncSlot(1) + GetIncSlot(2) + GetIncSlot(3) + GetIncSlot(4) + GetIncSlot(5) + GetIncSlot(6) + GetIncSlot(7) + GetIncSlot(8);
            }

            if (entrada > 0)
            {
                porcentagem = 100f * (calculo / entrada);
            }

            // result is always 0 here. The cast drops the fraction, for example target 70 with
            // porcentagem 62.5 gives 70 - 62 = 8.
            int diferenca2 = diferenca + result - (int)porcentagem; // OU ESTOU ZERANDO O BONUS OU ESTOU DANDO (creditos + apostaValor)

            Debug.Log("*******************************************");
            Debug.Log("Quanto veio de bonus para somar: " + apostaValor);
            Debug.Log("PERCE CONFI: " + diferenca);
            Debug.Log("PERCE ATUAL: " + porcentagem);
            Debug.Log("PERCE SOBRA: " + diferenca2);
            Debug.Log("*******************************************");
            return diferenca2;

        }

        /// <summary>
        /// PlayerPrefs has no double type, so the value is stored as "R" round-trip text to keep
        /// full precision. These static helpers use the key as given, without keyPrefix.
        /// </summary>
        public static void SetDouble(string key, double value)
        {
            PlayerPrefs.SetString(key, DoubleToString(value));
            PlayerPrefs.Save();
        }

        /// <summary>
        /// The default is turned into text and used as the PlayerPrefs fallback, so a missing key
        /// parses back to defaultValue.
        /// </summary>
        public static double GetDouble(string key, double defaultValue)
        {
            string str = DoubleToString(defaultValue);
            return StringToDouble(PlayerPrefs.GetString(key, str));
        }

        static string DoubleToString(double target)
        {
            return target.ToString("R");
        }

        /// <summary>
        /// A stored empty string gives 0, not the caller's default. Malformed text makes
        /// double.Parse throw a FormatException.
        /// </summary>
        static double StringToDouble(string target)
        {
            if (string.IsNullOrEmpty(target))
                return 0;
            return double.Parse(target);
        }

        /// <summary>
        /// Returns "000000" when nothing has been stored.
        /// </summary>
        public string pegaSigla()
        {
            return PlayerPrefs.GetString("hallo-Sigla", "000000");
        }

        /// <summary>
        /// This overload writes but does not call PlayerPrefs.Save.
        /// </summary>
        public void pegaSigla(string a)
        {
            PlayerPrefs.SetString("hallo-Sigla", a);
        }

        /// <summary>
        /// Uses the un-numbered key "hallo-Acumefect", which is separate from the keys of the
        /// int-indexed overloads below.
        /// </summary>
        public void SetAcumefect(double a)
        {

            SetDouble("hallo-Acumefect", a);
        }

        public double GetAcumefect()
        {
            return GetDouble("hallo-Acumefect", 0);
        }

        public float GetScore()
        {
            return PlayerPrefs.GetFloat("hallo-score", 0);
        }

        /// <summary>
        /// Writes without calling PlayerPrefs.Save.
        /// </summary>
        public void SetScore(float ff)
        {
            PlayerPrefs.SetFloat("hallo-score", ff);
        }

        /// <summary>
        /// Reloads the cached entrada, saida and credito (and the bingo jackpot maximum) from storage.
        /// </summary>
        public void GetAdmin()
        {
            entrada = GetEntrada();
            saida = GetSaida();
            credito = GlobalDatabase.Instance.Credits;
            acum6max = GetDouble("hallo-Acum6Max", 0);
        }

        /// <summary>
        /// Reads GlobalDatabase.Instance.Credits each time and refreshes the cached credito field
        /// as it does so.
        /// </summary>
        public int GetCredito()
        {
            credito = GlobalDatabase.Instance.Credits;
            return credito;
        }
        /// <summary>
        /// Float division, so 250 credits with GetCentavosBingo 10 gives 25. A stored
        /// GetCentavosBingo of 0 gives Infinity or NaN instead of an exception.
        /// </summary>
        public float GetCreditoBingo()
        {
            return ((float)GetCredito()/(float)GetCentavosBingo());
        }

        /// <summary>
        /// The early return compares val with the cached credito, not with
        /// GlobalDatabase.Instance.Credits. On a change it updates the cache and the global value,
        /// then the handler, then the static event.
        /// </summary>
        public void SetCredito(int val)
        {
            if (credito == val)
            {
                return;
            }

            credito = val;
            GlobalDatabase.Instance.Credits = val;

            if (databaseHandler != null)
            {
                databaseHandler.RaiseOnSetCredits(this, val);
            }

            if (OnCreditsUpdate != null)
            {
                OnCreditsUpdate(credito);
            }
        }
        /// <summary>
        /// Scales whole bingo units to credits, for example 25 * 10 = 250.
        /// </summary>
        public void SetCreditoBingo(int val)      
        {
            SetCredito(val * GetCentavosBingo());
        }

        /// <summary>
        /// The amount is passed to GlobalDatabase.Instance.IncreaseEntrada and added to credits.
        /// The local hallo-entrada counter is then increased separately and saved.
        /// </summary>
        public void InsertCreditsFromExternal(int a, int origem = 1)
        {
            GlobalDatabase.Instance.IncreaseEntrada(a, origem);
            SetCredito(GetCredito() + a);

            entrada = PlayerPrefs.GetInt("hallo-entrada", 0) + a;
            PlayerPrefs.SetInt("hallo-entrada", entrada);
            PlayerPrefs.Save();

        }
        /// <summary>
        /// a is scaled by GetCentavosBingo before use, so 3 with GetCentavosBingo 10 adds 30.
        /// </summary>
        public void InsertCreditsBingoFromExternal(int a)
        {
            a *= GetCentavosBingo();
            GlobalDatabase.Instance.IncreaseEntrada(a, 1);
            SetCredito(GetCredito() + a);
        }
        public void CashOut()
        {
            saida = PlayerPrefs.GetInt("hallo-saida", 0) + GetCredito();
            PlayerPrefs.SetInt("hallo-saida", saida);
            PlayerPrefs.Save();
            GlobalDatabase.Instance.CashOut(credito);
            SetCredito(0);
        }

        public void CashOutBingo()
        {
            GlobalDatabase.Instance.CashOut(GetCredito());
            SetCredito(0);
        }

        /// <summary>
        /// Returns 40 when the key has never been written.
        /// </summary>
        public int dificul()
        {
            return PlayerPrefs.GetInt("hallo-dificul", 40);
        }

        /// <summary>
        /// Writes and saves only when the stored value differs, so an unchanged value causes no
        /// disk save.
        /// </summary>
        public void SetDificul(int a)
        {
            int atual = PlayerPrefs.GetInt("hallo-dificul", 0);
            if (atual != a)
            {
                PlayerPrefs.SetInt("hallo-dificul", a);
                PlayerPrefs.Save();
            }
        }

        /// <summary>
        /// Zeroes the cached and stored entrada and saida, the hallo apostado and premiado totals,
        /// and IncSlot1 to IncSlot10, with one Save at the end.
        /// </summary>
        public void ClearVirtual()
        {
            entrada =0;
            PlayerPrefs.SetInt("hallo-entrada", 0);
            saida = 0;
            PlayerPrefs.SetInt("hallo-saida", 0);
            // Going through SetApostado and SetPremiado also raises their handler calls and static
            // events with 0.
            SetApostado(0);
            SetPremiado(0);

            PlayerPrefs.SetFloat("hallo-IncSlot1", 0);
            PlayerPrefs.SetFloat("hallo-IncSlot2", 0);
            PlayerPrefs.SetFloat("hallo-IncSlot3", 0);
            PlayerPrefs.SetFloat("hallo-IncSlot4", 0);
            PlayerPrefs.SetFloat("hallo-IncSlot5", 0);
            PlayerPrefs.SetFloat("hallo-IncSlot6", 0);
            PlayerPrefs.SetFloat("hallo-IncSlot7", 0);
            PlayerPrefs.SetFloat("hallo-IncSlot8", 0);
            PlayerPrefs.SetFloat("hallo-IncSlot9", 0);
            PlayerPrefs.SetFloat("hallo-IncSlot10", 0);
            PlayerPrefs.Save();
        }

        /// <summary>
        /// Returns 1 when unset, so the bingo methods then pass amounts through unscaled.
        /// </summary>
        public int GetCentavosBingo()
        {
            return PlayerPrefs.GetInt("hallo-centavos_bingo", 1);
        }
        public void SetCentavosBingo(int val)
        {
            PlayerPrefs.SetInt("hallo-centavos_bingo", val);
            PlayerPrefs.Save();
        }

        /// <summary>
        /// The key is built from the number, so key 2 reads and writes "hallo-Acumefect2".
        /// </summary>
        public void SetAcumefect(int key, double value)
        {
            SetDouble("hallo-Acumefect" + key.ToString(), value);
        }


        public double GetAcumefect(int key)
        {

            return GetDouble("hallo-Acumefect" + key.ToString(), 0);
        }
        /// <summary>
        /// The key is built from the number, so key 4 reads "hallo-IncSlot4". A missing key reads
        /// as 0.
        /// </summary>
        public float GetIncSlot(int key)
        {
            return PlayerPrefs.GetFloat("hallo-IncSlot" + key.ToString(), 0);
        }

        public void SetIncSlot(int key, float value)
        {
            PlayerPrefs.SetFloat("hallo-IncSlot" + key.ToString(), value);
            PlayerPrefs.Save();
        }

        /// <summary>
        /// Read-modify-write that saves through SetIncSlot.
        /// </summary>
        public void IncSlot(int key, float value)
        {
            SetIncSlot(key, GetIncSlot(key) + value);
        }
        /// <summary>
        /// The total is the sum of this class's key and the EvbeVia-Apostado key. ClearVirtual
        /// resets only the hallo key.
        /// </summary>
        public int GetApostado()
        {
            var BELVAFENApostado = PlayerPrefs.GetInt("EvbeVia-Apostado", 0);
            return (PlayerPrefs.GetInt("hallo-apostado", 0)) + (BELVAFENApostado);
        }
        /// <summary>
        /// Rtp.Apostou is called first, then only the hallo key is raised. Example: hallo 100 and
        /// EvbeVia 50, then IncreaseApostado(10) stores 110 and GetApostado returns 160.
        /// </summary>
        public void IncreaseApostado(int val)
        {
            Rtp.Apostou(val);
            int apostado = PlayerPrefs.GetInt("hallo-apostado", 0);
            SetApostado(apostado + val);
        }
        /// <summary>
        /// Saves first, then calls the handler, then the static event. Listeners receive only the
        /// hallo value, not the combined total from GetApostado.
        /// </summary>
        void SetApostado(int val)
        {


            PlayerPrefs.SetInt("hallo-apostado", val);
            PlayerPrefs.Save();

            if(databaseHandler != null)
            {
                databaseHandler.RaiseOnSetApostado(this, val);
            }

            if(OnApostadoUpdate != null)
            {
                OnApostadoUpdate(val);
            }
        }
        /// <summary>
        /// Returns the sum of the hallo-premiado and EvbeVia-Premiado keys. Only the hallo key is
        /// written by this class.
        /// </summary>
        public int GetPremiado()
        {
            var BELVAFENPremiado = PlayerPrefs.GetInt("EvbeVia-Premiado", 0);
            return (PlayerPrefs.GetInt("hallo-premiado", 0)) + (BELVAFENPremiado);
        }
        /// <summary>
        /// Rtp.Premiou is called before the stored hallo total is raised.
        /// </summary>
        public void IncreasePremiado(int val)
        {
            Rtp.Premiou(val);
            SetPremiado(PlayerPrefs.GetInt("hallo-premiado", 0) + val);
        }
        /// <summary>
        /// Scales by GetCentavosBingo first, for example 3 * 10 = 30 passed on.
        /// </summary>
        public void IncreasePremiadoBingo(int val)
        {
            val *= GetCentavosBingo();
            IncreasePremiado(val);
        }
        void SetPremiado(int val)
        {

            PlayerPrefs.SetInt("hallo-premiado", val);
            PlayerPrefs.Save();

            if (databaseHandler != null)
            {
                databaseHandler.RaiseOnSetPremiado(this, val);
            }

            if (OnPremiadoUpdate != null)
            {
                OnPremiadoUpdate(val);
            }
        }
        /// <summary>
        /// Returns true when the key is absent. Any stored value other than 1 returns false.
        /// </summary>
        public bool GetCreditosPorTeclado()
        {
            return 1 == PlayerPrefs.GetInt("hallo-creditos_por_teclado", 1);
        }
        public void SetCreditosPorTeclado(bool val)
        {
            PlayerPrefs.SetInt("hallo-creditos_por_teclado", val ? 1 : 0);
            PlayerPrefs.Save();
        }

        /// <summary>
        /// These Ini values are also the defaults GetAcumulado uses when an Acum key has no stored
        /// value.
        /// </summary>
        public double Acum1Ini()
        {
            return GetDouble("hallo-Acum1Ini", 100000);
        }
        public double Acum2Ini()
        {
            return GetDouble("hallo-Acum2Ini", 700);
        }

        public double Acum3Ini()
        {
            return GetDouble("hallo-Acum3Ini", 1200);
        }

        public double Acum4Ini()
        {
            return GetDouble("hallo-Acum4Ini", 100);
        }

        public double Acum6Ini()
        {
            return GetDouble("hallo-Acum6Ini", 30000);
        }
        public void SetAcum1Ini(double val)
        {
            SetDouble("hallo-Acum1Ini", val);
        }

        public void SetAcum2Ini(double val)
        {

            SetDouble("hallo-Acum2Ini", val);
        }
        public void SetAcum3Ini(double val)
        {

            SetDouble("hallo-Acum3Ini", val);
        }
        public void SetAcum4Ini(double val)
        {

            SetDouble("hallo-Acum4Ini", val);
        }
        public void SetAcum6Ini(double val)
        {

            SetDouble("hallo-Acum6Ini", val);
        }
        public void SetAcum1Max(double val)
        {
            SetDouble("hallo-Acum1Max", val);
        }
        public void SetAcum2Max(double val)
        {

            SetDouble("hallo-Acum2Max", val);
        }
        public void SetAcum3Max(double val)
        {

            SetDouble("hallo-Acum3Max", val);
        }
        public void SetAcum4Max(double val)
        {

            SetDouble("hallo-Acum4Max", val);
        }


        /// <summary>
        /// Returns 1.5 when unset. The float literal 1.5f converts to exactly 1.5 as a double.
        /// </summary>
        public double AcuPor()
        {
            return GetDouble("hallo-AcuPor", 1.5f);
        }
        public void SetAcuPor(double val)
        {
            SetDouble("hallo-AcuPor", val);
        }

        public void SetMatematicaSlot(int val)
        {

            PlayerPrefs.SetInt("hallo-MatematicaSlot", val);
            PlayerPrefs.Save();
        }

        /// <summary>
        /// Defaults to 1, which makes getSaldo and Sobra take their single-slot branch.
        /// </summary>
        public int GetMatematicaSlot()
        {
            return PlayerPrefs.GetInt("hallo-MatematicaSlot", 1);
        }


        public void SetModoSlot(int val)
        {

            PlayerPrefs.SetInt("hallo-ModoSlot", val);
            PlayerPrefs.Save();
        }

        /// <summary>
        /// Defaults to 1, which gives Sobra a target of 80 when MatematicaSlot is not 1.
        /// </summary>
        public int GetModoSlot()
        {
            return PlayerPrefs.GetInt("hallo-ModoSlot", 1);
        }

        /// <summary>
        /// The index is offset by one: aux 0 reads "hallo-Acum1" and aux 5 reads "hallo-Acum6". Any
        /// other aux returns 0.
        /// </summary>
        public double GetAcumulado(int aux)
        {
            double teste = 0;
            if (aux == 0)
            {
                teste = GetDouble("hallo-Acum1", Acum1Ini());
            }
            else if (aux == 1)
            {
                teste = GetDouble("hallo-Acum2", Acum2Ini());
            }
            else if (aux == 2)
            {
                teste = GetDouble("hallo-Acum3", Acum3Ini());
            }
            else if (aux == 3)
            {
                teste = GetDouble("hallo-Acum4", Acum4Ini());
            }
            else if (aux == 4)
            {
                // Acum5 is stored as an int with a fixed default of 30000, unlike the double keys.
                teste = (PlayerPrefs.GetInt("hallo-Acum5", 30000));
            }
            else if (aux == 5)
            {
                teste = GetDouble("hallo-Acum6", Acum6Ini());
            }


            return teste;
        }
        /// <summary>
        /// Returns 0 when the key has never been written.
        /// </summary>
        public int GetDestrava()
        {
            return PlayerPrefs.GetInt("hallo-destrava", 0);
        }

        public void SetDestrava(int a)
        {
            PlayerPrefs.SetInt("hallo-destrava", a);
            PlayerPrefs.Save();
        }

        /// <summary>
        /// Resets only Acum1 back to its Ini value. The other Acum keys keep their values.
        /// </summary>
        public void ResetAcumulado()
        {
            SetDouble("hallo-Acum1", Acum1Ini());
        }

        /// <summary>
        /// Uses the same offset as GetAcumulado. Key 4 is cast to int, so 1234.9 is stored as 1234.
        /// Keys outside 0 to 5 are ignored.
        /// </summary>
        public void SetAcumulado(int key, double value)
        {
            if (key == 0)
            {
                SetDouble("hallo-Acum1", value);
            }
            else if (key == 1)
            {
                SetDouble("hallo-Acum2", value);
            }
            else if (key == 2)
            {
                SetDouble("hallo-Acum3", value);
            }
            else if (key == 3)
            {
                SetDouble("hallo-Acum4", value);
            }
            else if (key == 4)
            {
                PlayerPrefs.SetInt("hallo-Acum5", (int)value);
                PlayerPrefs.Save();
            }
            else if (key == 5)
            {
                SetDouble("hallo-Acum6", value);
            }

        }
        /// <summary>
        /// Example: premiado 400, creditos 100 and apostado 1000 give 500 * 100 / 1000 = 50. It
        /// returns 0 unless apostado and premiado + creditos are both positive.
        /// </summary>
        public int GetRejogo(int creditos)
        {
            int result = 0;
            if (GetApostado() > 0 && ((GetPremiado() + creditos) > 0))
            {
                print("tem rejogo");
                // The 100L makes the multiplication long, so a large total cannot overflow an int
                // before the division.
                result = (int)((GetPremiado() + creditos) * 100L / GetApostado());

            }
            return result;
        }
        public int letraAtul()
        {
            return PlayerPrefs.GetInt("hallo-letra", 0);
        }

        /// <summary>
        /// Writes without calling PlayerPrefs.Save.
        /// </summary>
        public void setLetra(int val)
        {
            PlayerPrefs.SetInt("hallo-letra", val);
        }



        /// <summary>
        /// Reads the stored value directly and does not refresh the cached saida field.
        /// </summary>
        public int GetSaida()
        {
            return PlayerPrefs.GetInt("hallo-saida", 0);
        }

        public int GetEntrada()
        {
            return PlayerPrefs.GetInt("hallo-entrada", 0);
        }

        /// <summary>
        /// SetSaida and SetEntrada write without calling PlayerPrefs.Save and leave the cached
        /// fields unchanged.
        /// </summary>
        public void SetSaida(int value)
        {
            PlayerPrefs.SetInt("hallo-saida", value);
        }

        public void SetEntrada(int value)
        {
            PlayerPrefs.SetInt("hallo-entrada", value);
        }
    }
}
