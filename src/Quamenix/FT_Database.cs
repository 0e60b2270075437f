/*
 * Keeps in-memory int counters and mirrors them into a Database object and into PlayerPrefs keys
 * built from keyPrefix. InitDbase loads them partly from dbase and partly from the GlobalDatabase
 * singleton. Mutators change the local field, then pass the same amount to dbase; the resets write
 * zeros straight to PlayerPrefs and flush.
 */
using GarmeVio;
using UnityEngine;
using UnityEngine.UI;

namespace Quamenix
{
    public class FT_Database : MonoBehaviour
    {
        public float Rejogo = 94.0f;
        public float PorcentoAtual;
        public float RejogoAtual;

        public int Creditos;

        public int Entrada;

        public int EntradaParcial;

        public int Saida;

        public int SaidaParcial;

        public int Apostado;

        public int PremioPago;

        public Database dbase;

        public string keyPrefix = "hallo-";

        /// <summary>
        /// Returns 70 when dbase is unassigned or the prefixed dificul key is absent; otherwise
        /// dbase.dificul() is clamped to 60..90, so 95 reads as 90.
        /// </summary>
        public float PerceConf
        {
            get
            {
                if (object.ReferenceEquals(dbase, null))
                {
                    return 70.0f;
                }

                if (!PlayerPrefs.HasKey(keyPrefix + "dificul"))
                {
                    return 70.0f;
                }

                return Mathf.Clamp(dbase.dificul(), 60.0f, 90.0f);
            }
        }

        SlotPlayer MPlayer => SlotPlayer.Instance;
        
        public int getJackpot(int ind)
        {
            return (int) dbase.GetAcumulado(ind);
        }

        public void GetDbValues()
        {
            dbase.GetAdmin();
            Creditos = dbase.GetCredito();
        }

        public void InitDbase()
        {
            dbase = new Database("hallo");
            dbase.GetAdmin();
            GetDbValues();
            Entrada = GlobalDatabase.Instance.Entrada;
            EntradaParcial = GlobalDatabase.Instance.EntradaParcial;
            Saida = GlobalDatabase.Instance.Saida;
            SaidaParcial = GlobalDatabase.Instance.SaidaParcial;
            Apostado = dbase.GetApostado();
            PremioPago = dbase.GetPremiado();
        }

        public void ResetTotal(bool clearCredits)
        {
            // Credits are zeroed only when clearCredits is true; otherwise the current value is
            // kept and written back.
            if (clearCredits)
            {
                Creditos = 0;
            }

            Entrada = 0;
            EntradaParcial = 0;
            Saida = 0;
            SaidaParcial = 0;
            Apostado = 0;
            PremioPago = 0;
            // Pushes the kept or zeroed credit value to the player so its coin count matches.
            MPlayer.SetCoinsCount(Creditos);

            // These keys are zeroed directly; nothing here is written through dbase.
            PlayerPrefs.SetInt(keyPrefix + "creditos", Creditos);
            PlayerPrefs.SetInt(keyPrefix + "entrada", 0);
            PlayerPrefs.SetInt(keyPrefix + "entrada_parcial", 0);
            PlayerPrefs.SetInt(keyPrefix + "saida", 0);
            PlayerPrefs.SetInt(keyPrefix + "saida_parcial", 0);
            PlayerPrefs.SetInt(keyPrefix + "apostado", 0);
            PlayerPrefs.SetInt(keyPrefix + "premiado", 0);
            PlayerPrefs.Save();
        }

        public void ResetParcial()
        {
            EntradaParcial = 0;
            SaidaParcial = 0;
            
            PlayerPrefs.SetInt(keyPrefix + "entrada_parcial", 0);
            PlayerPrefs.SetInt(keyPrefix + "saida_parcial", 0);
            PlayerPrefs.Save();
        }

        public void InsertCredits(int val, int table_oppening)
        {
            Creditos += val;
            Entrada += val;
            EntradaParcial += val;
            
            // After the local counters grow, dbase receives the same amount and table_oppening
            // value.
            dbase.InsertCreditsFromExternal(val, table_oppening);
            
            PlayerPrefs.Save();
        }

        public void Cobrar()
        {
            // Saida must take Creditos before Creditos is zeroed: Creditos 300 and Saida 1000 give
            // Saida 1300 and Creditos 0.
            Saida += Creditos;
            SaidaParcial += Creditos;
            Creditos = 0;
            dbase.CashOut();
        }

        public void SetCreditos(int nc)
        {
            Creditos = nc;
            dbase.SetCredito(nc);
        }

        public void IncApostado(int val)
        {
            Apostado += val;
            dbase.IncreaseApostado(val);
        }

        public void IncPremiado(int val)
        {
            PremioPago += val;
            dbase.IncreasePremiado(val);
        }

        public float GetRejogo(int val = 0)
        {
            float ap = dbase.GetApostado();
            float pp = dbase.GetPremiado() + val;
            // Example: apostado 200, premiado 150 and val 10 give 160 / 200 * 100 = 80.
            RejogoAtual = pp / ap * 100.0f;
            return RejogoAtual;
        }

        public int GetSaldo()
        {
            // Example: Entrada 1000, Saida 400 and a stored credit of 100 give 500.
            return GlobalDatabase.Instance.Entrada - (GlobalDatabase.Instance.Saida + dbase.GetCredito());
        }

        public float getPerce(int a = 0)
        {
            float e = GlobalDatabase.Instance.Entrada;
            float s = GlobalDatabase.Instance.Saida;
            float c = dbase.GetCredito();
            float ap = a;
            
            // PorcentoAtual is only stored and does not affect the return: e 1000, s 400, c 100
            // and a 50 give 55.
            PorcentoAtual = (s + c + ap) / e * 100;
            if (a > 0)
            {
                // The result is only ever 0 or 9999.
                return Rtp.PodePagar(a) ? 0 : 9999;
            }
            {
                return Rtp.PrecisaPagar() ? 0 : 9999;
            }
        }

        void Start()
        {
            // dbase is created here, so the dbase-backed methods need this Start to have run.
            InitDbase();
        }
    }
}
