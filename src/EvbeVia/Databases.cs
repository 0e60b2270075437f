using UnityEngine;

namespace EvbeVia
{
    /// <summary>
    /// Scene-wide access to the two database components assigned in the inspector.
    /// </summary>
    public class Databases : MonoBehaviour
    {
        private static Databases instance;

        [SerializeField]
        private PlayerDatabase player;
        [SerializeField]
        private TorveRo.Database torveRo;

        private static Databases Instance
        {
            get
            {
                // The Unity bool check also treats a destroyed object as missing, so it searches
                // the scene again. If none exists, Player and TorveRo throw.
                if (!instance)
                {
                    instance = FindObjectOfType<Databases>();
                }
                return instance;
            }
        }

        public static PlayerDatabase Player
        {
            get { return Instance.player; }
        }

        public static TorveRo.Database TorveRo
        {
            get { return Instance.torveRo; }
        }
    }
}
