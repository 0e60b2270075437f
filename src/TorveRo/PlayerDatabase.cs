/*
 * Provides the player-side Database, with no key prefix, that stores credits and the external
 * input and output totals. On the first run, Start seeds FirstRun and PerceConf, and it resets
 * PerceConf to 70 whenever it reads 0. Adding credits from outside raises both Credits and
 * Entrada. Removing all credits moves the whole Credits balance into Saida. Each of these raises
 * its own event with the amount.
 */
using System;
using UnityEngine;

namespace TorveRo
{
    public class PlayerDatabase : Database
    {
        protected override void Awake()
        {
            base.Awake();
            // Runs after base.Awake so that the empty prefix is what stays in place. Keys are then
            // used exactly as written in IntKey.
            keyPrefix = string.Empty;
        }

        private void Start()
        {
            bool isFirstRun = GetInt(IntKey.FirstRun) == 0;
            if (isFirstRun)
            {
                SetInt(IntKey.FirstRun, 1);
                SetInt(IntKey.PerceConf, Constants.PERCE_MAX);
            }

            // Fallback para conta criada antes dessa chave existir
            if (GetInt(IntKey.PerceConf) == 0)
                SetInt(IntKey.PerceConf, Constants.PERCE_MAX);
        }

        public void IncreaseCreditsFromExternal(int value)
        {
            IncreaseInt(PlayerDatabase.IntKey.Credits, value);
            IncreaseInt(PlayerDatabase.IntKey.Entrada, value);
            OnIncreaseCreditsFromExternal?.Invoke(value);
        }
        
        public event Action<int> OnIncreaseCreditsFromExternal;

        public void RemoveAllCreditsFromExternal() 
        { 
            // Read before zeroing so that Saida and the event both get the removed amount. A
            // balance of 500 leaves Credits at 0 and raises Saida by 500.
            var credits = GetInt(PlayerDatabase.IntKey.Credits);
            SetInt(PlayerDatabase.IntKey.Credits, 0);
            IncreaseInt(PlayerDatabase.IntKey.Saida, credits);
            OnRemoveAllCreditsFromExternal?.Invoke(credits);
        }
        
        public event Action<int> OnRemoveAllCreditsFromExternal;

        public void ClearVirtual()
        {
            SetInt(PlayerDatabase.IntKey.Entrada, 0);
            SetInt(PlayerDatabase.IntKey.Saida, 0);
        }

        public class IntKey
        {
            public const string Credits = "EvbeVia-Credits";
            public const string Entrada = "EvbeVia-Entrada";
            public const string Saida = "EvbeVia-Saida";
            public const string FirstRun = "EvbeVia-FirstRun";
            public const string PerceConf = "EvbeVia-PerceConf";
        }

        private static class Constants
        {
            public const int PERCE_MAX = 70;
        }
    }
}
