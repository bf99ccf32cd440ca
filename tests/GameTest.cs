using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh scene, built as the example builds it, with fresh static state and
/// fresh saved data, and drives it as the host does.
/// </summary>
public abstract class GameTest : IDisposable {
	static Dictionary<FieldInfo, object> statics;
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;
	readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");

	protected GameTest() {
		Host.Reset();
		ResetStatics();
		Host.prefsFile = prefs;
		Console.SetOut(output);
	}

	/// <summary>Builds the scene and runs its first frame.</summary>
	protected void Start(RuntimePlatform platform = RuntimePlatform.LinuxPlayer) {
		Host.SetPlatform(platform);
		Scene.Build();
		Host.Frame(1f / 30f);
	}

	protected string Out { get { return output.ToString(); } }

	protected int Count(string text) {
		return Regex.Matches(Out, Regex.Escape(text)).Count;
	}

	protected static void Do(params string[] lines) {
		foreach (string line in lines) Program.Do(line);
	}

	protected static T Find<T>(string name) {
		return GameObject.Find(name).GetComponent<T>();
	}

	protected static string Text(string name) {
		return Find<UILabel>(name).text;
	}

	public void Dispose() {
		Console.SetOut(console);
		File.Delete(prefs);
	}

	/// <summary>Sets every static of the game and the stand-ins back to its value at load.</summary>
	static void ResetStatics() {
		IEnumerable<Type> types = new[] { typeof(GameController), typeof(Host) }.SelectMany(t => t.Assembly.GetTypes()).Where(t => !t.IsGenericTypeDefinition);
		IEnumerable<FieldInfo> fields = types.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)).Where(f => !f.IsLiteral && !f.IsInitOnly);
		if (statics == null) {
			statics = new Dictionary<FieldInfo, object>();
			foreach (FieldInfo f in fields) statics[f] = f.GetValue(null);
		}
		foreach (KeyValuePair<FieldInfo, object> pair in statics) {
			object now = pair.Key.GetValue(null);
			if (now is IDictionary) ((IDictionary)now).Clear();
			else if (now is IList) ((IList)now).Clear();
			else if (now is StringBuilder) ((StringBuilder)now).Clear();
			else pair.Key.SetValue(null, pair.Value is UnityEngine.Object ? null : pair.Value);
		}
	}
}
