/*
 * Holds the player's credits and the entrada and saida totals, and raises events when credits
 * enter or leave from outside so that listeners such as the integrator can react. Start makes
 * PerceConf hold 70 on first run or whenever it reads zero.
 */
using System;
using UnityEngine;

namespace EvbeVia {
	/// <summary>
	/// Player-level storage with no key prefix, so its keys already carry the "EvbeVia-" text in
	/// their names.
	/// </summary>
	public class PlayerDatabase : Database {
        #region Constants

        public class IntKey {
			public const string Credits = "EvbeVia-Credits";
			public const string Entrada = "EvbeVia-Entrada";
			public const string Saida = "EvbeVia-Saida";
			public const string FirstRun = "EvbeVia-FirstRun";

			public const string PerceConf = "EvbeVia-PerceConf";
		}

        private static class Constants {
			public const int PERCE_MAX = 70;
        }

        #endregion

        public event Action<int> OnIncreaseCreditsFromExternal;
		public event Action<int> OnRemoveAllCreditsFromExternal;

		protected override void Awake() {
			base.Awake();
			keyPrefix = string.Empty;
		}

		private void Start () {
			bool firstRun = GetInt(IntKey.FirstRun) == 0;

			if(firstRun) {
				SetInt(IntKey.FirstRun, 1);
				SetInt(IntKey.PerceConf, Constants.PERCE_MAX);
			}

			if(GetInt(IntKey.PerceConf) == 0) {
				SetInt(IntKey.PerceConf, Constants.PERCE_MAX);
			}
		}

		/// <summary>
		/// Credits and entrada rise together, so entrada counts all money inserted until it is
		/// cleared.
		/// </summary>
		public void IncreaseCreditsFromExternal(int increase) {
			IncreaseInt(IntKey.Credits, increase);
			IncreaseInt(IntKey.Entrada, increase);

			OnIncreaseCreditsFromExternal?.Invoke(increase);
		}

		/// <summary>
		/// The whole balance moves into saida and is reported to listeners as the removed amount,
		/// so 500 credits make saida grow by 500.
		/// </summary>
		public void RemoveAllCreditsFromExternal() {
			int credits = GetInt(IntKey.Credits);

			SetInt(IntKey.Credits, 0);
			IncreaseInt(IntKey.Saida, credits);
			
			OnRemoveAllCreditsFromExternal?.Invoke(credits);
		}
        
		/// <summary>
		/// Chame isso ao finalizar a cashout
		/// </summary>
        public void ClearVirtual() {
            SetInt(IntKey.Entrada, 0);
            SetInt(IntKey.Saida, 0);
        }
	}
}
