using UnityEngine;
using UnityEngine.UI;


namespace Quamenix
{
    /// <summary>
    /// An empty MonoBehaviour with no fields or methods of its own.
    /// </summary>
    public class DotLine : MonoBehaviour
    {
    }
}
