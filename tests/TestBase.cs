using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on an empty engine with fresh singletons, and reads what was logged.
/// </summary>
public abstract class TestBase : IDisposable
{
	private StringWriter log = new StringWriter();
	private TextWriter console = Console.Out;

	protected TestBase()
	{
		Engine.Reset();
		foreach (Type type in new[] { typeof(CAAdmob), typeof(RTBManager), typeof(RTBNetworkManager), typeof(GoogleMobileAds.Api.RewardBasedVideoAd) })
		{
			FieldInfo field = type.GetField("_instance", BindingFlags.Static | BindingFlags.NonPublic);
			field.SetValue(null, field.FieldType == typeof(GoogleMobileAds.Api.RewardBasedVideoAd) ? Activator.CreateInstance(type, true) : null);
		}
		Console.SetOut(log);
	}

	public virtual void Dispose()
	{
		Console.SetOut(console);
	}

	protected string Log { get { return log.ToString(); } }

	protected static int Count(string text, string part)
	{
		return text.Split(part).Length - 1;
	}

	protected static void Frames(int count, float seconds = 0.1f)
	{
		for (int i = 0; i < count; i++)
		{
			Engine.Step(seconds);
		}
	}

	/// <summary>An object as a scene holds it: inactive until its fields are set.</summary>
	protected static T Make<T>(string name = null, GameObject parent = null) where T : Component, new()
	{
		GameObject gameObject = new GameObject(name ?? typeof(T).Name);
		gameObject.SetActive(false);
		if (parent != null)
		{
			gameObject.transform.SetParent(parent.transform);
		}
		return gameObject.AddComponent<T>();
	}
}
