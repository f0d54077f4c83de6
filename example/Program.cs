using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The engine host: starts at the title scene and plays commands read from standard input.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		string data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "BallGame");
		for (int i = 0; i + 1 < args.Length; i++)
			if (args[i] == "--data")
				data = args[i + 1];
		Directory.CreateDirectory(data);
		Application.persistentDataPath = data;
		Scenes.Register();
		Engine.Load("Title");
		string line;
		while (!Engine.Quitted && (line = Console.ReadLine()) != null)
			Commands.Execute(line);
	}
}
