/*
 * Plays the engine for the popup scripts. It builds a popup parent holding the Publicity popup and
 * the show, exit and market buttons, plus a separate menu button. Then each stdin line is one
 * frame: it sets Input, runs every Update in a fixed order and prints one status line.
 */
using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Does the engine's part: builds the scene that the scripts expect, feeds them input one frame a
/// line and prints what a player would see after each frame.
/// </summary>
public class Program
{
	public static MenuOtherGames menu;

	public static void Main(string[] args)
	{
		// args[0] goes into Publicity's private static httpPath before Start runs, so Main needs
		// at least one argument.
		typeof(Publicity).GetField("httpPath", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, args[0]);
		// Colliders register themselves in a static list and Raycast takes the first match, so
		// colliders left from an earlier Main call in the same process would catch taps.
		Physics.colliders.Clear();
		GameObject parent = new GameObject("popups", null);
		Animation animation = parent.AddComponent<Animation>();
		GameObject popup = new GameObject("popup", parent);
		Renderer renderer = popup.AddComponent<Renderer>();
		Publicity publicity = popup.AddComponent<Publicity>();
		PopupShow show = Button<PopupShow>(parent, 0);
		PopupExit exit = Button<PopupExit>(parent, 100);
		PopupMarket market = Button<PopupMarket>(parent, 200);
		if (args.Length > 1)
		{
			market.shopVersion = Enum.Parse<ShopVersion>(args[1]);
		}
		menu = Button<MenuOtherGames>(null, 300);
		menu.gameObject.AddComponent<Animation>();
		menu.gameObject.AddComponent<AudioSource>();
		Action[] updates = { show.Update, exit.Update, market.Update, menu.Update };
		publicity.Start();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			// "tap 350 50 360 60" splits into 5 words and gives 2 touches, at (350, 50) and (360,
			// 60), each keeping the default phase Began.
			Input.touches = new Touch[line.StartsWith("tap ") ? words.Length / 2 : 0];
			for (int i = 0; i < Input.touches.Length; i++)
			{
				Input.touches[i].position = new Vector2(float.Parse(words[2 * i + 1]), float.Parse(words[2 * i + 2]));
			}
			Input.keyDown = line == "back" ? KeyCode.Escape : KeyCode.None;
			foreach (Action update in updates)
			{
				// An exception from one script is printed, and the remaining Updates still run.
				try
				{
					update();
				}
				catch (Exception e)
				{
					Console.WriteLine(e.GetType().Name + ": " + e.Message);
				}
			}
			// Disables every state of the menu's Animation, so IsPlaying reports false in the next
			// frame.
			menu.animation.Stop();
			Texture2D texture = (Texture2D)renderer.material.mainTexture;
			Vector3 scale = parent.transform.localScale;
			Game game = publicity.GetGame();
			Console.WriteLine((renderer.enabled ? "shown" : "hidden") + ", texture " + (texture == null ? "none" : texture.bytes.Length + " bytes")
				+ ", scale " + scale.x + " " + scale.y + " " + scale.z + ", played " + animation.played + ", game " + (game == null ? "none" : game.Name));
		}
	}

	/// <summary>
	/// A button is a 100 by 100 square on the screen, from (x, 0) to (x + 100, 100).
	/// </summary>
	public static T Button<T>(GameObject parent, float x) where T : MonoBehaviour, new()
	{
		GameObject button = new GameObject(typeof(T).Name, parent);
		Collider collider = button.AddComponent<Collider>();
		// Raycast includes min but not max, so x 200 takes taps from 200 up to but not including
		// 300.
		collider.min = new Vector2(x, 0);
		collider.max = new Vector2(x + 100, 100);
		return button.AddComponent<T>();
	}
}
