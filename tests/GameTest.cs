using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test gets its own data folder, a fresh input state, no one logged in, nothing owned, and the
/// example's scenes; what the game prints is kept.
/// </summary>
public abstract class GameTest : IDisposable
{
	readonly TextWriter console = Console.Out;
	readonly StringWriter output = new StringWriter();
	readonly string data = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

	protected GameTest()
	{
		Application.persistentDataPath = data;
		Application.platform = RuntimePlatform.LinuxPlayer;
		Time.timeScale = 1;
		Engine.Quitted = false;
		Play("axis Horizontal 0", "axis Vertical 0", "release B", "release Escape", "untouch", "tilt 0", "seed 1");
		Facebook.Unity.FB.LogOut();
		Soomla.Store.StoreInventory.TakeItem("super_power_id", 1);
		Console.SetOut(output);
		Scenes.Register();
	}

	public void Dispose()
	{
		Console.SetOut(console);
		if (Directory.Exists(data))
			Directory.Delete(data, true);
	}

	protected void Play(params string[] commands)
	{
		foreach (string command in commands)
			Commands.Execute(command);
	}

	/// <summary>Loads a scene as a start of the program or a finished earlier scene would.</summary>
	protected void Load(string scene, bool tutorialDone = true)
	{
		Engine.Load("Title");
		if (tutorialDone)
			Find<Prefs>().SetString("Tutor", "Done");
		if (scene != "Title")
			Engine.Load(scene);
	}

	/// <summary>The main menu with the first launch's what's-new panel closed.</summary>
	protected void Menu()
	{
		Load("MainMenu");
		Play("run 0.1", "click WhatsNewBack");
	}

	protected static T Find<T>() where T : UnityEngine.Object
	{
		return UnityEngine.Object.FindObjectOfType<T>();
	}

	protected static GameObject Obj(string name)
	{
		return Engine.Objects.Where(o => o.name == name).OrderBy(o => o.activeInHierarchy ? 0 : 1).First();
	}

	protected static bool Active(string name)
	{
		return Engine.Objects.Any(o => o.name == name && o.activeInHierarchy);
	}

	protected static string Text(string name)
	{
		return Obj(name).GetComponent<Text>().text;
	}

	protected static float Energy
	{
		get { return Obj("EnergyBar").GetComponent<RawImage>().rectTransform.sizeDelta.y; }
	}

	protected static Vector3 Ball
	{
		get { return Obj("Player").transform.position; }
	}

	protected string Printed
	{
		get { return output.ToString(); }
	}
}
