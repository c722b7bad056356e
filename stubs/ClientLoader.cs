// Stand-in for the client that the starter loads; it only reports the arguments it was given.
using System;

namespace ClientLoader {
  public class EntryPoint {
    public EntryPoint(string[] args) {
      Console.WriteLine("EntryPoint: " + String.Join(" ", args));
    }
  }
}
