using UnityEngine;

namespace EvbeVia.TorveRo {
	/// <summary>
	/// Game-level storage whose keys get the "EvbeVia-" prefix, so "Rodada" is stored under
	/// "EvbeVia-Rodada".
	/// </summary>
	public class Database : EvbeVia.Database {
		#region Keys

		/// <summary>
		/// Names of integer counters, each stored with the EvbeVia- prefix.
		/// </summary>
		public class IntKey {
			public const string Apostado = "Apostado";
			public const string ApostadoVirtual = "ApostadoVirtual";
			public const string Premiado = "Premiado";
			public const string PremiadoVirtual = "PremiadoVirtual";
			public const string Rodada = "Rodada";
			public const string LuckyWheelBonus = "LuckyWheelBonus";
			public const string IncrementoAcumulado = "IncrementoAcumulado";
			public const string LastLuckyWheel = "LastLuckyWheel";
			public const string LastFreeGame = "LastFreeGame";
            public const string LastJackpot = "LastJackpot";
            public const string DobraWin = "DobraWin";
            public const string DobraLose = "DobraLose";
            public const string LastBet = "LastBet";
            public const string LastPrizeLinestBet = "LastPrizeLinesBet";
        }

		/// <summary>
		/// IncJP, IncFG and IncLW are only used with a line index appended, while IncAcumulado is
		/// used on its own.
		/// </summary>
		public class FloatKey {
			public const string IncJP = "IncJP";
			public const string IncFG = "IncFG";
			public const string IncLW = "IncLW";
			public const string IncAcumulado = "IncAcumulado";
		}

        #endregion

        protected override void Awake()
        {
            base.Awake();
            keyPrefix = "EvbeVia-";
        }

        public float GetIncJP(int lineIndex)
        {
            return GetFloat(FloatKey.IncJP + lineIndex);
        }

        public void SetIncJP(int lineIndex, float value){
            SetFloat(FloatKey.IncJP + lineIndex, value);
        }

        public void IncreaseIncJP(int lineIndex, float value)
        {
            IncreaseFloat(FloatKey.IncJP + lineIndex, value);
        }

        public void DecreaseIncJP(int lineIndex, float value)
        {
            DecreaseFloat(FloatKey.IncJP + lineIndex, value);
        }


        public float GetIncFG(int lineIndex)
        {
            return GetFloat(FloatKey.IncFG + lineIndex);
        }

        public void SetIncFG(int lineIndex, float value)
        {
            SetFloat(FloatKey.IncFG + lineIndex, value);
        }

        public void IncreaseIncFG(int lineIndex, float value)
        {
            IncreaseFloat(FloatKey.IncFG + lineIndex, value);
        }

        public void DecreaseIncFG(int lineIndex, float value)
        {
            DecreaseFloat(FloatKey.IncFG + lineIndex, value);
        }

        public float GetIncLW(int lineIndex)
        {
            return GetFloat(FloatKey.IncLW + lineIndex);
        }

        public void SetIncLW(int lineIndex, float value)
        {
            SetFloat(FloatKey.IncLW + lineIndex, value);
        }

        public void IncreaseIncLW(int lineIndex, float value)
        {
            IncreaseFloat(FloatKey.IncLW + lineIndex, value);
        }

        public void DecreaseIncLW(int lineIndex, float value)
        {
            DecreaseFloat(FloatKey.IncLW + lineIndex, value);
        }

		/// <summary>
		/// Only indexes 1 to 40 are reset; values under any other index, and the IncAcumulado
		/// total, stay as they are.
		/// </summary>
		public void ClearVirtual() {
			for(int i = 1; i <= 40; i++) {
				SetIncJP(i, 0f);
				SetIncFG(i, 0f);
				SetIncLW(i, 0f);
			}
		}
	}
}
