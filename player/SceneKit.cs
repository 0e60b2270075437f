/*
 * Builds scenes in code. RegisterAll finds every static method marked [Scene] in the assembly and
 * registers it with Host under each of its names. The other helpers create named objects, labels,
 * buttons and 4x4 sprites for those builders. Set and Get reach fields and properties of any
 * access by name, walking up the base classes, so builders can fill private serialized fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    /// <summary>Marks a static void method that builds a scene, as the scene file would: objects, components and
    /// the serialized fields that the code reads. No game logic lives here.</summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public class SceneAttribute : Attribute
    {
        public readonly string Name;
        public SceneAttribute(string name) { Name = name; }
    }

    /// <summary>Small helpers the scene builders share.</summary>
    public static class SceneKit
    {
        /// <summary>Registers every [Scene] builder of the player with the engine stand-in.</summary>
        public static void RegisterAll()
        {
            // Scans public and non-public static methods of every type. AllowMultiple lets one
            // method register under several names.
            foreach (var m in typeof(SceneKit).Assembly.GetTypes().SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)))
                foreach (SceneAttribute a in m.GetCustomAttributes(typeof(SceneAttribute), false))
                {
                    var method = m;
                    // Invoked with no instance and no arguments, so a builder must be static and
                    // parameterless, or the call fails when its scene loads.
                    Host.RegisterScene(a.Name, () => method.Invoke(null, null));
                }
        }

        public static GameObject Obj(string name, GameObject parent = null, bool active = true)
        {
            var go = new GameObject(name);
            // With worldPositionStays false, the child keeps its local position, rotation and
            // scale as created.
            if (parent != null) go.transform.SetParent(parent.transform, false);
            if (!active) go.SetActive(false);
            return go;
        }

        public static T Add<T>(string name, GameObject parent = null) where T : Component
        {
            return Obj(name, parent).AddComponent<T>();
        }

        public static Text Label(string name, GameObject parent = null, string text = "")
        {
            var t = Add<Text>(name, parent);
            t.text = text;
            return t;
        }

        public static Button Btn(string name, GameObject parent = null)
        {
            var go = Obj(name, parent);
            go.AddComponent<Image>();
            return go.AddComponent<Button>();
        }

        /// <summary>Fills a serialized field (any access), as the scene file does.</summary>
        public static void Set(object target, string field, object value)
        {
            // Looking up each level with DeclaredOnly is what finds private members declared on a
            // base class, which a lookup on the derived type alone does not return. At each level
            // a field wins over a property, and a read-only property is passed over so the search
            // goes on upward.
            for (var t = target.GetType(); t != null; t = t.BaseType)
            {
                var f = t.GetField(field, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                if (f != null) { f.SetValue(target, value); return; }
                var p = t.GetProperty(field, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                if (p != null && p.CanWrite) { p.SetValue(target, value); return; }
            }
            // Reached when no level declares a writable member of that name. A value of the wrong
            // type throws from SetValue instead.
            throw new MissingFieldException(target.GetType().Name, field);
        }

        public static object Get(object target, string field)
        {
            for (var t = target.GetType(); t != null; t = t.BaseType)
            {
                var f = t.GetField(field, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                if (f != null) return f.GetValue(target);
                var p = t.GetProperty(field, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                // Unlike Set, this reads a property of that name whether or not it is writable.
                if (p != null) return p.GetValue(target);
            }
            throw new MissingFieldException(target.GetType().Name, field);
        }

        /// <summary>A blank placeholder sprite (the art is not in the repo).</summary>
        public static Sprite Blank(string name)
        {
            // A 4x4 texture covered by the full rect, with the pivot at its centre.
            var s = Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f));
            s.name = name;
            return s;
        }

        public static Sprite[] Blanks(string prefix, int count)
        {
            var r = new Sprite[count];
            // Names count up from prefix0: Blanks("tabela", 3) gives tabela0, tabela1 and tabela2.
            for (int i = 0; i < count; i++) r[i] = Blank(prefix + i);
            return r;
        }

        /// <summary>The scene path of an object, for printing.</summary>
        public static string PathOf(Component c)
        {
            var names = new List<string>();
            // Walks up to the root, inserting each name at the front, so a label Creditos under
            // root Bahiti gives "Bahiti/Creditos".
            for (var t = c.transform; t != null; t = t.parent) names.Insert(0, t.name);
            return string.Join("/", names);
        }
    }
}
