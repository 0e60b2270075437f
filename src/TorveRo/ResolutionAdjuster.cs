/*
 * Stretches this object horizontally to fit the screen's aspect ratio. The scale is computed once
 * per run into a static field, so every later instance reuses it.
 */
using UnityEngine;

namespace TorveRo
{
    public class ResolutionAdjuster : MonoBehaviour
    {
        private static int NEW_HEIGHT = -1;
        private static float INVERSE_PROPORTION = -1;
        private static float NEW_SCALE = -1;

        private void Awake()
        {
            SetStandalone();
        }

        private void SetStandalone()
        {
            if (ResolutionAdjuster.NEW_SCALE == -1)
            {
                float currentProportion = (float)Screen.height / (float)Screen.width;
                // The scale works out to 0.75 times width over height: a 1024×768 screen gives 1,
                // and 1920×1080 gives about 1.33.
                ResolutionAdjuster.NEW_SCALE = 1f / (currentProportion / 0.75f);
            }

            // Only x is scaled; y and z stay at 1.
            transform.localScale = new Vector3(ResolutionAdjuster.NEW_SCALE, 1, 1);
        }
    }
}
