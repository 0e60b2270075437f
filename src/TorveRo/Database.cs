/*
 * Typed float counters kept through the inherited GetFloat, SetFloat, IncreaseFloat and
 * DecreaseFloat, in three indexed families named IncJP, IncFG and IncLW, plus key-name constants
 * for other stats. Each accessor builds its key by appending the index's decimal digits to the
 * family name, and ClearVirtual zeroes a fixed index range of all three families.
 */
using UnityEngine;

namespace TorveRo
{
	/// <summary>
	/// Per-game counters on top of EvbeVia.Database, stored under the shared "EvbeVia-" key
	/// prefix.
	/// </summary>
	public class Database : EvbeVia.Database
	{
		protected override void Awake()
		{
			base.Awake();

			// Set after base.Awake so this prefix is the one in force, making keys match the
			// "EvbeVia-Credits" key ConfigureState listens on.
			keyPrefix = "EvbeVia-";
		}

		/// <summary>
		/// Index 3 reads the float named "IncJP3"; the index is not range-checked, so any int
		/// yields its own key, a negative one included, such as "IncJP-1".
		/// </summary>
		public float GetIncJP(int index)
		{
			return GetFloat("IncJP" + index.ToString());
		}

		public void SetIncJP(int index, float quantity)
		{
			SetFloat("IncJP" + index.ToString(), quantity);
		}

		public void IncreaseIncJP(int index, float quantity)
		{
			IncreaseFloat("IncJP" + index.ToString(), quantity);
		}

		public void DecreaseIncJP(int index, float quantity)
		{
			DecreaseFloat("IncJP" + index.ToString(), quantity);
		}

		public float GetIncFG(int index)
		{
			return GetFloat("IncFG" + index.ToString());
		}

		public void SetIncFG(int index, float quantity)
		{
			SetFloat("IncFG" + index.ToString(), quantity);
		}

		public void IncreaseIncFG(int index, float quantity)
		{
			IncreaseFloat("IncFG" + index.ToString(), quantity);
		}

		public void DecreaseIncFG(int index, float quantity)
		{
			DecreaseFloat("IncFG" + index.ToString(), quantity);
		}

		public float GetIncLW(int index)
		{
			return GetFloat("IncLW" + index.ToString());
		}

		public void SetIncLW(int index, float quantity)
		{
			SetFloat("IncLW" + index.ToString(), quantity);
		}

		public void IncreaseIncLW(int index, float quantity)
		{
			IncreaseFloat("IncLW" + index.ToString(), quantity);
		}

		public void DecreaseIncLW(int index, float quantity)
		{
			DecreaseFloat("IncLW" + index.ToString(), quantity);
		}

		/// <summary>
		/// Zeroes indices 1 through 40 of each family, 120 keys in all; index 0 and anything above
		/// 40 keep their values.
		/// </summary>
		public void ClearVirtual()
		{
			for (int i = 1; i <= 40; i++)
			{
				SetIncJP(i, 0.0f);
				SetIncFG(i, 0.0f);
				SetIncLW(i, 0.0f);
			}
		}

		/// <summary>
		/// Hides the base IntKey; callers must name TorveRo.Database.IntKey to get these keys.
		/// </summary>
		public new class IntKey
		{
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
			/// <summary>
			/// The constant's name and its string differ; stored data uses the string
			/// "LastPrizeLinesBet".
			/// </summary>
			public const string LastPrizeLinestBet = "LastPrizeLinesBet";
		}

		/// <summary>
		/// The same family names the Inc accessors join with an index; IncAcumulado has no accessor
		/// in this class.
		/// </summary>
		public new class FloatKey
		{
			public const string IncJP = "IncJP";
			public const string IncFG = "IncFG";
			public const string IncLW = "IncLW";
			public const string IncAcumulado = "IncAcumulado";
		}
	}
}
