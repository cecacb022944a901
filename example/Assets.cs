/*
 * Creates the assets and objects the code-built scenes use: mono clips at 44.1 kHz, video clips,
 * Sound entries that carry their own clip, named GameObjects placed on a parent's origin, and a
 * field setter that works through reflection.
 */
using System;
using System.Reflection;
using Scripts.Audio;
using UnityEngine;
using UnityEngine.Video;

// Placeholder assets and objects for the scenes built in code.
public static class Assets
{
    public static AudioClip Clip(string name, float seconds)
    {
        // The sample count is seconds times the 44100 Hz rate, truncated, so 0.3 s gives 13230
        // samples; the clip has one channel and is not streamed.
        return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
    }

    public static VideoClip Video(string name, double seconds)
    {
        return VideoClip.Create(name, seconds);
    }

    public static Sound Sound(string name, float seconds, string group = null)
    {
        return new Sound { name = name, group = group, clip = Clip(name, seconds) };
    }

    public static GameObject Make(string name, Transform parent = null, string tag = null)
    {
        GameObject gameObject = new GameObject(name);
        if (parent != null)
        {
            gameObject.transform.SetParent(parent);
            // SetParent keeps the world position, so the local position is reset to put the object
            // on its parent's origin.
            gameObject.transform.localPosition = Vector3.zero;
        }
        if (tag != null)
            gameObject.tag = tag;
        return gameObject;
    }

    // Sets a serialized field, a private one too, as the scene file does.
    public static void Set(object target, string field, object value)
    {
        FieldInfo info = null;
        // The loop climbs from the runtime type through its base types, because DeclaredOnly finds
        // a private field only on the class that declares it.
        for (Type type = target.GetType(); info == null; type = type.BaseType)
            info = type.GetField(field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
        info.SetValue(target, value);
    }
}
