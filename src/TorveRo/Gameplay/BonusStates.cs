using UnityEngine;

// The bonus states that GameController's states name (lucky wheel, Halloween cauldron and fake jackpot,
// Tiger bonus) and the Halloween counters. Declared here with the members their callers use so that the
// game builds; their rounds are the bonus-round issue's work.
namespace TorveRo.Gameplay
{
	public class PreLuckyWheelState : State
	{
	}

	public class LuckyWheelState : State
	{
	}

	public class CaldeiraoHM : State
	{
		public void selectItem()
		{
		}

		public void clickItem()
		{
		}
	}

	public class FakeJackpotHM : State
	{
		public void selectItem()
		{
		}

		public void clickItem()
		{
		}
	}

	public class BonusTigreST : State
	{
		public void StartBonus()
		{
		}
	}
}

public class CaldLevel : MonoBehaviour
{
	public void refreshLevel(int level)
	{
	}
}

public class LottoSeq : MonoBehaviour
{
	public void IncSeq()
	{
	}
}
