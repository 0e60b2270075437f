using UnityEngine;

/// <summary>
/// Base of the objects that the touch pad addresses by message (SendMessage by method name), such as
/// the line buttons.
/// </summary>
public class TouchPadMessageTarget : MonoBehaviour
{
}
