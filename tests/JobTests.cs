/*
 * Tests the popup scripts end to end. Each test copies the www files beside the test assembly into
 * its own temp directory. It then points Console at a lazy line reader and a StringWriter and runs
 * Program.Main with that directory's file URI and a shop name. Finally it checks the printed
 * lines: one per frame, plus any that the scripts print themselves.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Runs the example over a copy of stubs/www, one frame an input line, and reads what it prints.
/// </summary>
public class JobTests
{
	const string Hidden = "hidden, texture none, scale 1 1 1, played 0, game none";
	/// <summary>
	/// {0} is the play count of the popup parent's Animation.
	/// </summary>
	const string Shown = "shown, texture 72 bytes, scale 1 1 1, played {0}, game HurryUp";
	const string Menu = "opened https://play.google.com/store/apps/details?id=com.lanriza.hurryfree";
	string server = Directory.CreateTempSubdirectory().FullName;

	public JobTests()
	{
		foreach (string file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "www")))
		{
			File.Copy(file, Path.Combine(server, Path.GetFileName(file)));
		}
	}

	class Frames : TextReader
	{
		IEnumerator<string> lines;

		public Frames(IEnumerable<string> lines)
		{
			this.lines = lines.GetEnumerator();
		}

		public override string ReadLine()
		{
			// A line is pulled only when Main reads the next frame, so code between yields in a
			// test's iterator runs after the previous frame has been printed.
			return lines.MoveNext() ? lines.Current : null;
		}
	}

	string[] Run(IEnumerable<string> lines, string shop = "android")
	{
		StringWriter output = new StringWriter();
		Console.SetIn(new Frames(lines));
		Console.SetOut(output);
		Program.Main(new[] { new Uri(server + "/").AbsoluteUri, shop });
		return output.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
	}

	[Fact]
	public void StartsHidden()
	{
		Assert.Equal(new[] { Hidden }, Run(new[] { "" }));
	}

	[Fact]
	public void ShowFetchesTheGameOnceAndShowsIt()
	{
		IEnumerable<string> Frames()
		{
			yield return "tap 50 50";
			// With the files gone, the second tap still shows the game, so the game comes from the
			// first fetch.
			Directory.Delete(server, true);
			yield return "tap 50 50";
		}
		Assert.Equal(new[] { string.Format(Shown, 1), string.Format(Shown, 2) }, Run(Frames()));
	}

	[Fact]
	public void MissingImageKeepsThePopupHiddenUntilItIsThere()
	{
		string image = Path.Combine(server, "hurryup.png");
		File.Move(image, image + ".away");
		IEnumerable<string> Frames()
		{
			yield return "tap 50 50";
			File.Move(image + ".away", image);
			yield return "tap 50 50";
		}
		Assert.Equal(new[] { Hidden, string.Format(Shown, 1) }, Run(Frames()));
	}

	[Theory]
	[InlineData("ios", "ios")]
	[InlineData("android", "googleplay")]
	[InlineData("microsoft", "microsoftstore")]
	[InlineData("amazon", "amazon")]
	public void MarketOpensTheFoundGamesStore(string shop, string store)
	{
		string[] lines = Run(new[] { "tap 250 50", "tap 50 50", "tap 250 50" }, shop);
		// The first tap on market comes before any game is fetched and throws. The host prints
		// that exception and then the frame's status line.
		Assert.StartsWith("NullReferenceException", lines[0]);
		Assert.Equal(new[] { Hidden, string.Format(Shown, 1), "opened https://store.example/" + store + "/hurryup", string.Format(Shown, 1) }, lines[1..]);
	}

	[Theory]
	[InlineData("tap 150 50")]
	[InlineData("back")]
	public void ExitHidesThePopupAndScalesItsParentToZero(string exit)
	{
		// Index 1 is the frame of the exit input; the texture and the game stay while the popup
		// hides.
		Assert.Equal("hidden, texture 72 bytes, scale 0 0 0, played 1, game HurryUp", Run(new[] { "tap 50 50", exit })[1]);
	}

	[Fact]
	public void MenuButtonPlaysTheSoundAndOpensTheStoreOncePerPress()
	{
		// Two touches in one frame still give one sound and one opened URL.
		string[] lines = Run(new[] { "tap 350 50 360 60", "tap 350 50" });
		Assert.Equal(new[] { "sound played", Menu, Hidden, "sound played", Menu, Hidden }, lines);
		AnimationState state = Program.menu.animation["button_pressed"];
		Assert.Equal(AnimationBlendMode.Additive, state.blendMode);
		Assert.Equal(2, state.layer);
		Assert.Equal(0, state.weight);
		Assert.Same(Program.menu.transform, state.mixingTransform);
	}

	[Fact]
	public void InputOutsideEveryButtonChangesNothing()
	{
		string[] lines = Run(new[] { "tap 50 50", "tap 500 500", "" });
		Assert.Equal(new[] { lines[0], lines[0], lines[0] }, lines);
	}
}
