using UnityEngine;

namespace TorveRo
{
    public class Databases : MonoBehaviour
    {
        private static Databases instance;

        [SerializeField] private PlayerDatabase player;
        [SerializeField] private Database torveRo;

        private static Databases Instance
        {
            get
            {
                // Finds the object lazily on first use and caches it until it is destroyed.
                if (instance == null) //Caso o singleton ainda não tenha sido criado
                {
                    //Acha o script Databases, já que existe apenas um na cena
                    instance = FindObjectOfType<Databases>();
                }
                return instance;
            }
        }


        public static PlayerDatabase Player { 
            get {
                // Returns null when no Databases object exists, unlike TorveRo, which would
                // throw.
                return Instance != null ? Instance.player : null;
            }
        }

        public static Database TorveRo { 
            get {
                return Instance.torveRo;
            }
        }
    }
}
