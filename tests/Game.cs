using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Facebook;
using Parse;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Test host: starts the game afresh as the phone would (statics back to their first values, no saved data), then drives frames and taps.
public static class Game {
	/// <summary>
	/// Each static field's value at the first start in this process. Every later start puts these
	/// values back.
	/// </summary>
	static readonly Dictionary<FieldInfo, object> firstValues = new Dictionary<FieldInfo, object>();

	public static void Start(Action before = null, int frames = 10) {
		Host.Reset();
		FB.Clear();
		ParseStore.Clear();
		Advertisement.filled = false;
		AdColony.filled = false;
		WebServer.Use();
		// This runs before the callback, so whatever the callback sets survives into the scene.
		RestoreStatics();
		if (before != null) {
			before();
		}
		// Kept so a later reload builds the same scene again.
		Host.buildScene = Scene.Build;
		Scene.Build();
		Host.Frames(frames);
	}

	static void RestoreStatics() {
		// Open generic types have no readable statics. Const and readonly fields can't be set, so
		// they are skipped.
		IEnumerable<FieldInfo> fields = typeof(MenuScript).Assembly.GetTypes()
			.Where(t => !t.ContainsGenericParameters)
			.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			.Where(f => !f.IsLiteral && !f.IsInitOnly);
		foreach (FieldInfo field in fields) {
			// The static constructor runs first, so the stored value is the initialized one rather
			// than the default.
			RuntimeHelpers.RunClassConstructor(field.DeclaringType.TypeHandle);
			if (!firstValues.ContainsKey(field)) {
				firstValues[field] = Copy(field.GetValue(null));
			}
			field.SetValue(null, Copy(firstValues[field]));
		}
	}

	/// <summary>
	/// Arrays are cloned on capture and again on restore, so a test that changes elements can't
	/// alter the stored value. Other objects are shared.
	/// </summary>
	static object Copy(object value) {
		Array array = value as Array;
		return array != null ? array.Clone() : value;
	}

	public static GameObject Find(string name) {
		return GameObject.Find(name);
	}

	public static string Text(string name) {
		return GameObject.Find(name).GetComponent<TextMesh>().text;
	}

	public static void Tap(string button, int frames = 2) {
		Tap(GameObject.Find(button), frames);
	}

	public static void Tap(GameObject button, int frames = 2) {
		Host.pointed = button;
		Host.MouseDown();
		Host.Frame();
		Host.MouseUp();
		Host.Frames(frames);
	}

	public static void Frames(int n) {
		Host.Frames(n);
	}

	public static void NoErrors() {
		Assert.Empty(Host.errors.Select(e => e.ToString()));
	}
}
