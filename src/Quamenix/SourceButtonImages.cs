/*
 * Stores a button's original normal and pressed sprites so that ButtonExtensions can swap between
 * them.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Quamenix
{
    public class SourceButtonImages : MonoBehaviour {

        public Sprite normalSprite;
        public Sprite pressedSprite;
    }
}
