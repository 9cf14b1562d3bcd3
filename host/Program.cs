using System;
using System.Collections.Concurrent;
using System.Threading;

/// <summary>
/// The start: builds the game's scene, then runs its frames in real time while taking typed
/// commands from standard input, one a line, printing the screen after each.
/// Options: --data DIR, --save DIR, --screen WxH, --lang ja|en, --mic FILE.wav.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		string data = "StreamingAssets", save = "persistent", lang = "ja", mic = null;
		int width = SceneBuilder.c_FixWidth, height = SceneBuilder.c_FixHeight;
		for (int i = 0; i + 1 < args.Length; i += 2) {
			switch (args[i]) {
			case "--data": data = args[i + 1]; break;
			case "--save": save = args[i + 1]; break;
			case "--lang": lang = args[i + 1]; break;
			case "--mic": mic = args[i + 1]; break;
			case "--screen":
				string[] wh = args[i + 1].Split('x');
				width = int.Parse(wh[0]);
				height = int.Parse(wh[1]);
				break;
			default:
				Console.Error.WriteLine("unknown option " + args[i]);
				return 2;
			}
		}
		GameHost host = new GameHost(data, save, width, height, lang, mic) { RealTime = true };
		BlockingCollection<string> commands = new BlockingCollection<string>();
		Thread reader = new Thread(() => {
			string line;
			while ((line = Console.ReadLine()) != null) commands.Add(line);
			commands.CompleteAdding();
		}) { IsBackground = true };
		reader.Start();
		host.Frames(120);
		Console.WriteLine("> start");
		Console.Write(host.Screen());
		while (!host.HasQuit) {
			string line;
			if (commands.TryTake(out line)) {
				Console.WriteLine("> " + line.Trim());
				Console.Write(host.Run(line));
			} else if (commands.IsCompleted) {
				break;
			} else {
				host.Frames(1);
			}
		}
		return 0;
	}
}
