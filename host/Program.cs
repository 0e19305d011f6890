// The start: loads the first scene (or the one named) and runs each line of standard input as a command.
public static class Program
{
  public static void Main(string[] args)
  {
    GameHost.Start(args.Length > 0 ? args[0] : null);
    string line;
    while ((line = System.Console.ReadLine()) != null)
      GameHost.Run(line);
  }
}
