using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game as the example does, on an empty engine, and reads what it logs.
public abstract class GameTest
{
	readonly StringWriter output = new();

	protected GameTest()
	{
		Engine.Reset();
		Console.SetOut(output);
	}

	protected string Log => output.ToString();

	protected static void Start()
	{
		Scenes.Title();
		Engine.Step();
	}

	protected static void Level()
	{
		Start();
		Application.LoadLevelAsync("game");
		Engine.Step();
		Engine.Step();
	}

	protected static void Run(params string[] lines)
	{
		foreach (var line in lines)
			Program.Run(line);
	}

	protected static GameObject Find(string name) => GameObject.Find(name);
	protected static T Script<T>(string name) where T : Component => (T)Engine.Find(name).GetComponent(typeof(T).Name);
	protected static string Texture(string name) => Find(name).guiTexture.texture.name;
}
