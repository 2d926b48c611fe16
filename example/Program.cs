using System;
using System.Globalization;

/// <summary>
/// The start: plays the game scene from typed commands, one a line, printing what the screen shows
/// after each. Ends at the end of input or when another scene is loaded.
/// </summary>
class Program {

	static int Main(string[] args){
		if(args.Length < 4){
			Console.WriteLine("usage: LEVEL MODE CONTROLS SECONDS");
			return 1;
		}
		GameScene scene	=	new GameScene(int.Parse(args[0]),int.Parse(args[1]),int.Parse(args[2]),float.Parse(args[3],CultureInfo.InvariantCulture));
		Console.WriteLine(scene.Status());
		string line;
		while(!scene.loaded && (line = Console.ReadLine()) != null){
			string error	=	scene.Do(line);
			Console.WriteLine(error == null ? scene.Status() : "error: " + error);
		}
		return 0;
	}
}
