using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// One test a job of the design, through the example's "game" scene and the real scripts.
public class JobTests
{
	readonly StringWriter log = new StringWriter();

	public JobTests()
	{
		PlayerPrefs.path = Path.GetTempFileName();
		File.Delete(PlayerPrefs.path);
		Console.SetOut(log);
	}

	static GameObject Player => GameObject.Find("Player1");
	static AudioSource Audio(string name) => GameObject.Find(name).GetComponent<AudioSource>();
	static float[] Volumes() => new[] { "GameController", "SoundControl", "MovingSounds", "Player1" }.Select(name => Audio(name).volume).ToArray();
	static GameObject[] All(string name) => GameObject.scene.Where(o => o.name == name).ToArray();

	[Fact]
	public void J1_RoundStartBuildsTheCorridorAndNamesTheQuest()
	{
		PlayerPrefs.SetInt("SoundStatus", 0);
		Game.Start(20, 5);
		Assert.Contains("label \"Your Quests:\\n1. Collect 5 Diamonds\\n2. Collect 13 Coins\\n3. Return Here\" myFont2 cyan", Game.Drawn());
		Assert.Equal(6, All("Floor(Clone)").Length);
		var walls = All("Wall(Clone)");
		Assert.Equal(11, walls.Length);
		int number = GameObject.Find("GameController").GetComponent<Game_Controller>().GetRandomNumber;
		Assert.InRange(number, 1, 3);
		Assert.All(walls, wall => Assert.Equal("wallTexture" + number, wall.GetComponent<Renderer>().material.name));
		Assert.Equal(new float[] { 0, 0, 0, 0 }, Volumes());
	}
}
