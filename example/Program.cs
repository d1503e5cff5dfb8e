// Starts the game: level 0, then one typed command a line (click, tap, key, drag, wait), each
// followed by the screen. Ends at the end of the input, or when the game quits.
using System;
using UnityEngine;

public static class Program {
	public static void Main () {
		Host.Start ();
		Console.Write (Host.Show ());
		string line;
		while (!Application.quit && (line = Console.ReadLine ()) != null) {
			if (line.Trim () == "") continue;
			Console.WriteLine ("> " + line);
			Console.Write (Host.Do (line));
		}
	}
}
