using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a reset engine, no Messenger listeners, empty PlayerPrefs in a fresh
/// temp folder and a new run (CurrentGame), in English.
/// </summary>
public abstract class TestBase : IDisposable
{
    readonly string _prefsFolder;
    protected readonly List<string> Errors = new List<string>();

    protected TestBase()
    {
        _prefsFolder = Path.Combine(Path.GetTempPath(), "runner-tests-" + Guid.NewGuid().ToString("N"));
        PlayerPrefs.Folder = _prefsFolder;
        Host.Reset();
        CurrentGame.Reset();
        CurrentGame.CurrentLocationType = PLocationType.Jungle;
        AppSettings.Language = SystemLanguage.English;
        Application.RegisterLogCallback(OnLog);
    }

    void OnLog(string message, string stackTrace, LogType type)
    {
        if (type == LogType.Error || type == LogType.Exception)
        {
            Errors.Add(message);
        }
    }

    public virtual void Dispose()
    {
        Host.Reset();
        if (Directory.Exists(_prefsFolder))
        {
            Directory.Delete(_prefsFolder, true);
        }
    }

    /// <summary>
    /// A new active object with the component; Awake and OnEnable run at once.
    /// </summary>
    protected static T Make<T>() where T : Component
    {
        return new GameObject(typeof(T).Name).AddComponent<T>();
    }

    /// <summary>
    /// A component on a child object of parent.
    /// </summary>
    protected static T Child<T>(GameObject parent, string name) where T : Component
    {
        var go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go.AddComponent<T>();
    }

    /// <summary>
    /// Every argument broadcast with the key from now on.
    /// </summary>
    protected static List<T> Listen<T>(string key)
    {
        var heard = new List<T>();
        Messenger.AddListener<T>(key, heard.Add);
        return heard;
    }

    protected static Func<int> Count(string key)
    {
        int count = 0;
        Messenger.AddListener(key, () => count++);
        return () => count;
    }
}
