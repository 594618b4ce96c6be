// Stand-in for the Unity engine: only the members called here. It draws and plays nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public string name;
    bool destroyed;

    public static implicit operator bool(Object target)
    {
        return target != null && !target.destroyed;
    }

    public static void DestroyImmediate(Object target)
    {
        // Only flags the object so that it tests false, whereas Unity destroys it outright.
        target.destroyed = true;
    }
}

public class GameObject : Object
{
    public GameObject parent;
    readonly List<Component> components = new();
    public bool activeSelf { get; private set; } = true;
    public bool activeInHierarchy => activeSelf && (parent == null || parent.activeInHierarchy);

    public GameObject(string name, GameObject parent = null)
    {
        this.name = name;
        this.parent = parent;
    }

    public void SetActive(bool value)
    {
        activeSelf = value;
    }

    public T AddComponent<T>() where T : Component, new()
    {
        // Unity would run Awake on an added MonoBehaviour at this point, but this stub runs none.
        var component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public T GetComponentInChildren<T>() where T : Component
    {
        return activeInHierarchy ? (T)components.Find(component => component is T) : null;
    }
}

public class Component : Object
{
    public GameObject gameObject;

    public void SendMessage(string methodName)
    {
        // Only this component's method is called and a missing one is skipped, whereas Unity calls
        // it on every script of the GameObject.
        GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
    }
}

public class MonoBehaviour : Component
{
    public void StartCoroutine(IEnumerator routine)
    {
        Time.Resume(routine);
    }
}

public record WaitForSeconds(float seconds);

public static class Time
{
    static float time;
    static readonly List<(float at, IEnumerator routine)> waiting = new();

    // Runs a coroutine to its next yield; Advance resumes it when due.
    internal static void Resume(IEnumerator routine)
    {
        if (routine.MoveNext())
        {
            waiting.Add((time + ((routine.Current as WaitForSeconds)?.seconds ?? 0), routine));
        }
    }

    public static void Advance(float seconds)
    {
        time += seconds;
        foreach (var due in waiting.FindAll(entry => entry.at <= time))
        {
            waiting.Remove(due);
            Resume(due.routine);
        }
    }
}

public class Animator : Component
{
    public string state;

    public void Play(string stateName)
    {
        state = stateName;
    }
}

public class AnimationClip : Object
{
    public float length;
}

public class AudioClip : Object
{
}

public class AudioSource : Component
{
    public AudioClip clip;
    public bool loop;
    public bool isPlaying;

    public void Play()
    {
        isPlaying = true;
    }
}

public static class PlayerPrefs
{
    static readonly Dictionary<string, int> ints = new();

    public static int GetInt(string key, int defaultValue)
    {
        return ints.GetValueOrDefault(key, defaultValue);
    }

    public static void SetInt(string key, int value)
    {
        ints[key] = value;
    }

    public static void DeleteAll()
    {
        ints.Clear();
    }
}

public static class Application
{
    public static event Action quitting;

    public static void OpenURL(string url)
    {
        Console.WriteLine("Opens " + url);
    }

    public static void Quit()
    {
        quitting?.Invoke();
    }
}
