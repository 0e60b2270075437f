/*
 * Holds one reward row's coin text and its normal and current-day backgrounds.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TorveRo
{
    public class RewardPrefabHelper : MonoBehaviour
    {
        [Header("References")]
        public Text rewardCoinsText;
        public GameObject defaultBackground;
        public GameObject todayBackground;
    }
}
