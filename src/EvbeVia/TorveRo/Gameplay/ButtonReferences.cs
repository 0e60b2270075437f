/*
 * Serializable holder for the seven game buttons that gameplay states read through their
 * references.
 */
using System;
using EvbeVia.TorveRo.UI;

namespace EvbeVia.TorveRo.Gameplay
{
	[Serializable]
	public class ButtonReferences
	{
		public GameButton button1;
		public GameButton button2;
		public GameButton button3;
		public GameButton button4;
		public GameButton button5;
		public GameButton button6;
		public GameButton button7;
	}
}
