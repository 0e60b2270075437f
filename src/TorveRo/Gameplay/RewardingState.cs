using System.Collections;
using UnityEngine;

namespace TorveRo.Gameplay
{
	/// <summary>
	/// Pays the gain to the credits, counting it over, with the big-win popup for large rewards; logs
	/// the round and goes back to ConfigureState. During free games the gain is kept until the last
	/// spin, and the free game is finalized first.
	/// </summary>
	public class RewardingState : State
	{
		[SerializeField] private float timeToContinueFreeGame = 1.0f;
		[SerializeField] private float timeBetweenSteps = 0.05f;
		[SerializeField] private int steps = 20;
		[SerializeField] private float timeToConfigure = 0.5f;

		[SerializeField] private int minRewardToShowWoman = 5000;
		[SerializeField] private int minRewardToShowMan = 10000;

		private ConfigureState configureState;
		private State choosingState;

		protected override void Awake()
		{
			base.Awake();

			configureState = GetComponent<ConfigureState>();
			choosingState = GetComponent<ChoosingState>();
		}

		protected override void OnEnable()
		{
			base.OnEnable();

			DisableAllButtons();

			FreeGameController freeGame = references.freeGameController;

			if (freeGame.Enabled)
			{
				if (freeGame.CurrentRepetition < freeGame.MaxRepetitions)
				{
					ChangeState(choosingState, timeToContinueFreeGame);
				}
				else
				{
					// Ganho da ultima rodada tambem multiplicado
					UpdateFreeGameGain();
					FinalizeFreeGame(() => ChangeState(rewardingState));
				}

				return;
			}

			StartCoroutine(RewardProcess());
		}

		private IEnumerator RewardProcess()
		{
			GameController controller = references.controller;
			int coin = variaveis.CurrentGameCoin;
			int gain = controller.Gain;

			if (gain / coin >= minRewardToShowMan)
				references.youWin.ShowMan();
			else if (gain / coin >= minRewardToShowWoman)
				references.youWin.ShowWoman();
			references.youWin.Reward = gain / coin;

			Databases.TorveRo.IncreaseInt(TorveRo.Database.IntKey.Premiado, gain);
			Databases.TorveRo.IncreaseInt(TorveRo.Database.IntKey.PremiadoVirtual, gain);
			Rtp.Premiou(gain);

			references.soundPlayer.PlayLoop("reward");

			int step = Mathf.Max(coin, gain / steps);

			while (controller.Gain > 0)
			{
				int value = Mathf.Min(step, controller.Gain);

				controller.Gain -= value;
				controller.Credits += value;

				references.gainValue.Value = controller.Gain / coin;
				references.creditsValue.Value = controller.Credits / coin;

				yield return new WaitForSeconds(timeBetweenSteps);
			}

			references.soundPlayer.StopLoop("reward");
			references.youWin.Close();

			LogJogada.instance.setLastParmsBELVAFEN(gain, controller.Credits, configureState.LogGameName, references.autoPlay.Activated);

			ChangeState(configureState, timeToConfigure);
		}
	}
}
