/*
 * These are the game parts that the states reach through their references field, filled in the
 * inspector on the GameController because the class is serializable. Every other field is set
 * there.
 */
using System;
using TorveRo.Raffler;
using TorveRo.UI;
using TorveRo.UI.FreeGame;
using UnityEngine;
using UnityEngine.UI;

namespace TorveRo.Gameplay
{
	/// <summary>
	/// The parts of the game that the states share, assigned in the inspector on the GameController.
	/// </summary>
	[Serializable]
	public class References
	{
		public GameController controller;
		/// <summary>
		/// NonSerialized: the inspector never fills this, so it stays null until code assigns it.
		/// RewardingState reads it as soon as it is enabled.
		/// </summary>
		[NonSerialized]
		public FreeGameController freeGameController;
		public ButtonReferences buttons;
		public SoundPlayer soundPlayer;
		public Message message;
		public AutoPlay autoPlay;
		public Leds leds;
		public BottomElements bottomElements;
		public YouWin youWin;

		[Header("Rafflers")]
		public StartRaffler startRaffler;
		public JackpotRaffler jackpotRaffler;
		public FreeGameRaffler freeGameRaffler;
		public DobraRaffler dobraRaffler;

		[Header("Reels and lines")]
		public SlotsController slotsController;
		public PrizeLinesController prizeLinesController;
		public PrizeLineNumbersController prizeLineNumbersController;

		[Header("Values")]
		public CreditsValue gainValue;
		public CreditsValue creditsValue;
		public CreditsValue aumentoValue;
		public Text grand;
		public Text major;
		public Text minor;
		public Text betText;
		public Text prizeLinesBetText;

		[Header("Free game")]
		public Text freeGameCurrentRepetitions;
		public Canvas freeGameCanvas;
		public CoinsAnimationNotifier freeGameCoins;
		public GameObject freeGameRoot;
		public Animator freeGameTitleAnimator;

		[Header("Screens")]
		public GameObject cashOutScreen;
		public GameObject helpScreen;
	}
}
