using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Plays the engine's part: loads the scene, runs Start, then reads one command a line from
/// standard input, runs a quarter second of frames so that each script's Update sees it, and prints
/// the game state and the visible widgets.
///   Store ResponseStoreBtn PlayBtn       a button press: object, handler, button name
///   Over showGameOver true               a public call, with its argument if it takes one
///   slide Play cameraFovS 0.5 DoCameraFovS   set a slider, then send its event
///   wait 10                              run frames for 10 seconds
/// </summary>
public static class Program {
	
	public static void Main(){
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Scene.Load();
		EngineLoop.Run(0);
		Show();
		string line;
		while ((line = Console.ReadLine()) != null) {
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0 || words[0].StartsWith("#")) continue;
			Console.WriteLine("> " + line);
			if (words[0] == "slide") {
				MonoBehaviour script = Scene.scripts[words[1]];
				((UISlider)script.GetType().GetField(words[2]).GetValue(script)).sliderValue = float.Parse(words[3]);
				script.GetType().GetMethod(words[4]).Invoke(script, null);
			} else if (words[0] != "wait") {
				MonoBehaviour script = Scene.scripts[words[0]];
				MethodInfo method = script.GetType().GetMethod(words[1]);
				ParameterInfo[] parameters = method.GetParameters();
				method.Invoke(script, parameters.Length == 0 ? null : new[]{Convert.ChangeType(words[2], parameters[0].ParameterType)});
			}
			EngineLoop.Run(words[0] == "wait" ? float.Parse(words[1]) : 0.25f);
			Show();
		}
	}
	
	// The state, then each visible widget by its field: a label's text, a slider's value, a sprite's
	// name or colour.
	static void Show(){
		Console.WriteLine("  state " + GameData.gameState + ", camera fov " + Camera.mainCamera.fov);
		foreach (MonoBehaviour script in Scene.scripts.Values) {
			foreach (FieldInfo field in script.GetType().GetFields()) {
				foreach (Component widget in field.GetValue(script) as Component[] ?? new[]{field.GetValue(script) as Component}) {
					string shown = widget is UILabel label ? label.text
						: widget is UISlider slider ? "" + slider.sliderValue
						: widget is UISlicedSprite sliced ? (sliced.color == Color.red ? "red" : "white")
						: (widget as UISprite)?.spriteName;
					if (shown != null && widget.gameObject.activeInHierarchy) {
						Console.WriteLine("  " + script.gameObject.name + "." + widget.name + ": " + shown);
					}
				}
			}
		}
	}
}
