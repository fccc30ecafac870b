using System;

namespace LR.App
{
  ///
  /// The program's standard output, with its foreground colour.
  ///
  public class ConsoleOut
  {
    public void Write(string format, params object[] args)
    {
      Console.Write(format, args);
    }

    public void WriteLine(string value)
    {
      Console.WriteLine(value);
    }

    public void SetForeground(ConsoleColor color)
    {
      Console.ForegroundColor = color;
    }

    ///
    /// Restores the console's own colours.
    ///
    public void SetColor()
    {
      Console.ResetColor();
    }
  }
}
