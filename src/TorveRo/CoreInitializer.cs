/*
 * Spawns corePrefab once per app run and keeps it across scene loads. The static flag makes every
 * later copy of this initializer simply destroy itself.
 */
using UnityEngine;

namespace TorveRo
{
	public class CoreInitializer : MonoBehaviour
    {
        [SerializeField]
        private GameObject corePrefab;

        private static bool initialized = false;

        void Awake()
        {
            if (initialized)
            {
                Destroy(gameObject);
                return;
            }

            GameObject core = Instantiate(corePrefab);
            DontDestroyOnLoad(core);
            initialized = true;
            Destroy(gameObject);
        }
    }
}
