using System;
using UnityEngine;

public static class GameObjectExtensions
{
    public static T GetOrAddComponent<T>(this Component component) where T : Component
    {
        return component.gameObject.GetOrAddComponent<T>();
    }

    public static T GetOrAddComponent<T>(this GameObject gameObject) where T : Component
    {
        T c = gameObject.GetComponent<T>();
        return c ? c : gameObject.AddComponent<T>();
    }

    /// <summary>Runs action after delay seconds, unless the object is destroyed or its tweens are cancelled first.</summary>
    public static void DelayAction(this GameObject gameObject, float delay, Action action)
    {
        SimpleTween.Value(gameObject, 0, 1, delay, null, action);
    }
}
