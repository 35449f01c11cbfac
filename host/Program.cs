using System;

/// <summary>
/// Does Unity's part: `dotnet run --project host [-- N]` starts at scene 1 (or N), saves under ./save and
/// reads commands from standard input, one a line, until its end or until the game quits.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		var session = new Session(args.Length > 0 ? int.Parse(args[0]) : 1, "save");
		string line;
		while (!session.Quit && (line = Console.ReadLine()) != null) session.Do(line);
		session.End();
	}
}
