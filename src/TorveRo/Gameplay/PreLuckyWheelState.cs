using TorveRo.UI;
using UnityEngine;

namespace TorveRo.Gameplay
{
	/// <summary>
	/// Entrance of the lucky wheel, reached from ChoosingState after a spin with no prize when the
	/// StartRaffler asks for the wheel: the presentation opens the wheel over the reels, then the
	/// wheel state takes over.
	/// </summary>
	public class PreLuckyWheelState : State
	{
		[SerializeField] private GameObject root;
		[SerializeField] private UI.LuckyWheel.PresentationAnimationNotifier presentation;
		[SerializeField] private UI.LuckyWheel.Leds leds;

		private State luckyWheelState;

		protected override void Awake()
		{
			base.Awake();
			luckyWheelState = GetComponent<LuckyWheelState>();
			presentation.OnMoveWheelEnd += Presentation_OnMoveWheelEnd;
			presentation.OnAnimationEnd += Presentation_OnAnimationEnd;
		}

		protected override void OnEnable()
		{
			base.OnEnable();
			DisableAllButtons();
			references.message.CurrentText = Message.Text.GoodLucky;
			references.leds.SetRunning();
			references.soundPlayer.PlayOneShot("luckywheel-start");
			root.SetActive(true);
			leds.SetAllOff();
			presentation.gameObject.SetActive(true);
		}

		private void Presentation_OnMoveWheelEnd()
		{
			if (enabled) leds.SetBlinking();
		}

		private void Presentation_OnAnimationEnd()
		{
			presentation.gameObject.SetActive(false);
			if (enabled) ChangeState(luckyWheelState);
		}
	}
}
