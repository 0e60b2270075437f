/*
 * Holds references for one rank row: the backgrounds for other players and for the local player,
 * position text, the three medal icons, photo, name, level and coins.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TorveRo
{
    public class RankPlayerPrefabHelper : MonoBehaviour
    {
        [Header("References")]
        public GameObject defaultBackground;
        public GameObject myselfBackground;
        public Text positionText;
        public GameObject medalFirst;
        public GameObject medalSecond;
        public GameObject medalThird;
        public Image photoImage;
        public Text nameText;
        public Text levelText;
        public Text coinsText;
    }
}
