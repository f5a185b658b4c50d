// Stand-in for the Messenger string-keyed event hub (AddListener / RemoveListener / Broadcast over the project's Callback delegates).
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Messenger
{
	static readonly Dictionary<string, List<Delegate>> listeners = new Dictionary<string, List<Delegate>>();

	static Messenger()
	{
		Host.Resetting += () => listeners.Clear();
	}

	static void Add(string eventType, Delegate handler)
	{
		List<Delegate> list;
		if (!listeners.TryGetValue(eventType, out list))
		{
			listeners[eventType] = list = new List<Delegate>();
		}
		list.Add(handler);
	}

	public static void AddListener(string eventType, Callback handler)
	{
		Add(eventType, handler);
	}

	public static void AddListener<T>(string eventType, Callback<T> handler)
	{
		Add(eventType, handler);
	}

	public static void RemoveListener<T>(string eventType, Callback<T> handler)
	{
		List<Delegate> list;
		if (listeners.TryGetValue(eventType, out list)) list.Remove(handler);
	}

	// The listeners of the key of type D; a listener of another type is an error named after the key,
	// logged, and the broadcast goes on to the others.
	static List<Delegate> Listeners(string eventType, Type d)
	{
		List<Delegate> list;
		if (!listeners.TryGetValue(eventType, out list))
		{
			return new List<Delegate>();
		}
		List<Delegate> matching = new List<Delegate>();
		foreach (Delegate h in list)
		{
			if (h.GetType() != d)
			{
				Debug.LogError(string.Format(
					"Broadcasting message \"{0}\" as {1} but a listener of \"{0}\" is {2}.",
					eventType, Name(d), Name(h.GetType())));
				continue;
			}
			matching.Add(h);
		}
		return matching;
	}

	static string Name(Type t)
	{
		if (!t.IsGenericType) return t.Name;
		string args = string.Join(", ", Array.ConvertAll(t.GetGenericArguments(), a => a.FullName.Replace('+', '.')));
		return t.Name.Substring(0, t.Name.IndexOf('`')) + "<" + args + ">";
	}

	public static void Broadcast(string eventType)
	{
		foreach (Delegate h in Listeners(eventType, typeof(Callback)))
		{
			((Callback)h)();
		}
	}

	public static void Broadcast<T>(string eventType, T arg1)
	{
		foreach (Delegate h in Listeners(eventType, typeof(Callback<T>)))
		{
			((Callback<T>)h)(arg1);
		}
	}
}
