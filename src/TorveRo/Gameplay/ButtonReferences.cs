/*
 * Serializable bundle of seven game button references, so they can be assigned together as one
 * inspector field.
 */
using System;
using TorveRo.UI;

namespace TorveRo.Gameplay
{
	[Serializable]
	public class ButtonReferences
	{
		public GameButtonMilionario button1;
		public GameButtonMilionario button2;
		public GameButtonMilionario button3;
		public GameButtonMilionario button4;
		public GameButtonMilionario button5;
		public GameButtonMilionario button6;
		public GameButtonMilionario button7;
	}
}
