/*
 * Serializable data for one rank row: position, photo, name, level and coins.
 */
using UnityEngine;

namespace TorveRo
{
	[System.Serializable]
    public class PlayerMilionario
    {
        public int position;
        public Sprite photo;
        public string name;
        public int level;
        public int coins;
    }
}
