using UnityEngine;

/// <summary>Base das janelas de mensagem.</summary>
public class Popup : MonoBehaviour
{
}
