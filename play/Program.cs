// The start: does the host's part, the frame loop on typed input. A number clicks that button of
// the screen last shown, "space" holds the space key for one frame, an empty line lets time pass.
using UnityEngine;

public static class Program {

	public static void Main() {
		System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
		Scenes.Register();
		Application.LoadLevel(0);
		string line = "";
		while(line != null) {
			int click;
			int.TryParse(line.Trim(), out click);
			Host.Frame((float)clock.Elapsed.TotalSeconds, click, line.Trim() == "space");
			Host.Frame((float)clock.Elapsed.TotalSeconds, 0, false);
			System.Console.WriteLine("----\n" + string.Join("\n", Host.Screen));
			System.Console.Write("> ");
			line = System.Console.ReadLine();
		}
	}
}
