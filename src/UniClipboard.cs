/*
 * Static clipboard access backed by the GUIUtility.systemCopyBuffer property, which is reached
 * through reflection. SetText and GetText forward to a single GUIUtilityClipboard, created on
 * first use and kept in _shared. That object looks the property up on first use, trying a public
 * static binding before a non-public static one, and caches the PropertyInfo. If neither binding
 * finds it, the cache stays null and every call throws.
 */
using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Cross Platform Access to ClipBoard
/// </summary>
public class UniClipboard {

    interface IUniClipboard {
        void SetText(string str);

        string GetText();
    }

    // GUIUtility を経由して、Android、Mac Editor で動作するクリップボードのアクセッサ
    // GUIUtility を使うのでメインスレッド以外は動作しない
    class GUIUtilityClipboard : IUniClipboard {
        static PropertyInfo GetPropertyInfo() {

            if( _cache == null) {

                var type = typeof(GUIUtility);

                // Unity5.4以降
                _cache = type.GetProperty("systemCopyBuffer",BindingFlags.Public|BindingFlags.Static);

                // Unity 5.3 以前
                if (_cache == null) {
                    _cache = type.GetProperty("systemCopyBuffer",BindingFlags.NonPublic|BindingFlags.Static);
                }

                if (_cache == null) {
                    throw new Exception("Can't access internal member 'GUIUtility.systemCopyBuffer' it may have been removed / renamed");
                }
            }
            return _cache;
        }

        static PropertyInfo _cache = null;

        public void SetText(string str){
            PropertyInfo propertyInfo = GetPropertyInfo();
            // systemCopyBuffer is static, so the target is null, and the last null means no index
            // arguments.
            propertyInfo.SetValue(null, str, null);
        }

        public string GetText() {
            PropertyInfo propertyInfo = GetPropertyInfo();
            // The value is cast to string, so a null buffer comes back as null.
            return (string)propertyInfo.GetValue(null, null);
        }
    }

    static IUniClipboard _shared = null;
    static IUniClipboard board {
        get {
            if(_shared == null) {
                _shared = new GUIUtilityClipboard();
            }
            return _shared;
        }
    }

    /// <summary>
    /// Set text to clipboard.
    /// </summary>
    /// <param name="text">Text.</param>
    public static void SetText(string text) {
        board.SetText(text);
    }

    /// <summary>
    /// Get text from clipboard.
    /// </summary>
    /// <returns>The text.</returns>
    public static string GetText() {
        return board.GetText();
    }
}
