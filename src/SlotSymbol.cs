using UnityEngine;

/// <summary>
/// Marks a reel symbol object, the one a reel probe (RayCaster) finds under its point.
/// </summary>
public class SlotSymbol : MonoBehaviour
{
}
