// The start: does the host's part and no more. Loads the stand-in scene (which starts Main), then
// reads one command a line from standard input:
//   click PATH    taps the Button at PATH (refused when it is not visible)
//   toggle PATH   flips the Toggle at PATH
//   wait SECONDS  runs frames for that much game time
//   show          prints each visible text as PATH: text
using System;
using System.Globalization;
using EngineStandIn;

class Program {
	static void Main() {
		Host.LoadScene();
		string line;
		while ((line = Console.ReadLine()) != null) {
			string[] words = line.Trim().Split(' ', 2);
			string arg = words.Length > 1 ? words[1].Trim() : string.Empty;
			try {
				switch (words[0]) {
					case "click":
						Host.Click(arg);
						break;
					case "toggle":
						Host.Toggle(arg);
						break;
					case "wait":
						Host.Run(float.Parse(arg, CultureInfo.InvariantCulture));
						break;
					case "show":
						Host.Texts().ForEach(Console.WriteLine);
						break;
					case "":
						break;
					default:
						Console.WriteLine("unknown command: " + words[0]);
						break;
				}
			} catch (InvalidOperationException e) {
				Console.WriteLine(e.Message);
			}
		}
	}
}
