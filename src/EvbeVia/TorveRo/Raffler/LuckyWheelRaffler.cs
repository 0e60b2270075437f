using System;
using TorveRo.Gameplay.LuckyWheel;

namespace TorveRo.Raffler {
	public class LuckyWheelRaffler : AbstractRaffler {
		public Result GetResult(){
			// The range is 0..179. The bands are 8,10,12,14,16,18,20,18,16,14,12,10,8 wide, and
			// the last 4 values (176-179) give Bonus.
			int value = UnityEngine.Random.Range(0, 180);
			if (value < 8) {
				// Each prize lowers the pool by Aumento times its multiplier. Nothing here stops
				// the pool going negative.
				DecreaseIncLuckyWheel (Controller.Aumento * 2);
				return Result.X2;
			} else if (value < 18) {
				DecreaseIncLuckyWheel (Controller.Aumento * 3);
				return Result.X3;
			} else if (value < 30) {
				DecreaseIncLuckyWheel (Controller.Aumento * 4);
				return Result.X4;
			} else if (value < 44) {
				DecreaseIncLuckyWheel (Controller.Aumento * 5);
				return Result.X5;
			} else if (value < 60) {
				DecreaseIncLuckyWheel (Controller.Aumento * 6);
				return Result.X6;
			} else if (value < 78) {
				DecreaseIncLuckyWheel (Controller.Aumento * 7);
				return Result.X7;
			} else if (value < 98) {
				DecreaseIncLuckyWheel (Controller.Aumento * 8);
				return Result.X8;
			} else if (value < 116) {
				DecreaseIncLuckyWheel (Controller.Aumento * 9);
				return Result.X9;
			} else if (value < 132) {
				DecreaseIncLuckyWheel (Controller.Aumento * 10);
				return Result.X10;
			} else if (value < 146) {
				DecreaseIncLuckyWheel (Controller.Aumento * 11);
				return Result.X11;
			} else if (value < 158) {
				DecreaseIncLuckyWheel (Controller.Aumento * 12);
				return Result.X12;
			} else if (value < 168) {
				DecreaseIncLuckyWheel (Controller.Aumento * 13);
				return Result.X13;
			} else if (value < 176) {
				DecreaseIncLuckyWheel (Controller.Aumento * 14);
				return Result.X14;
			} else {
				// Bonus empties the lucky-wheel pool instead of lowering it.
				SetIncLuckyWheel (0);
				return Result.Bonus;
			}
		}
	}
}
