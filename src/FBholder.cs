using System;
using UnityEngine;

/// <summary>
/// Plain stand-in for the Facebook sign-in holder (the Facebook SDK is not here): no one signs in, so
/// nothing raises its events; the games' FbEvents subscribe and unsubscribe as they would.
/// </summary>
public class FBholder : MonoBehaviour
{
    public static FBholder Instance { get; private set; }

    public static event Action<bool, string, string> LoadTextEvent;

    public static event Action LogoutEvent;

    void Awake()
    {
        Instance = this;
    }
}
