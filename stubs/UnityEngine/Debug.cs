// Stand-in for the Unity engine: Debug, printing each message as a line on standard output.
using System;

namespace UnityEngine
{
  public static class Debug
  {
    public static void Log(object message) => Console.WriteLine(message ?? "Null");
    public static void LogError(object message) => Console.WriteLine(message ?? "Null");
  }
}
