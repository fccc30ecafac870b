using System;
using System.IO;

namespace Shell.NET.Decho
{
  ///
  /// Standard Main app
  /// Behaviors
  /// 1. writes the command line arguments, joined by spaces, to standard output
  /// 2. -d / -D prepend the current date in the default or the given format
  /// 3. -c sets the foreground color, -n suppresses the newline
  /// 4. -a appends the arguments to the given file
  ///
  public class App : LR.App.CmdLineApp
  {
    ///
    /// Program result is the value returned by the Main override.
    ///
    [STAThread]
    static void Main(string[] args)
    {
      System.Environment.Exit( new App().Enter(args) );
    }

    protected App()
    {
      AddCmdLineOption(
        "date-fmt",
        'D',
        true,
        false,
        "",
        "-D format",
        "prepend date using specified format.");
      AddCmdLineOption(
        "file",
        'a',
        true,
        false,
        "",
        "-a file",
        "append output to file.");
      AddCmdLineOption(
        "color",
        'c',
        true,
        false,
        "",
        "-c color",
        "print using specified foreground color.");
      AddCmdLineOption(
        "date",
        'd',
        false,
        false,
        "false",
        "-d",
        "prepend date using default YYYY-MM-DD format.");
      AddCmdLineOption(
        "newline",
        'n',
        false,
        false,
        "false",
        "-n",
        "do not append newline.");
    }

    override protected string[] UsageLines
    {
      get
      {
        return new string[] {"usage: Decho [options] args*"};
      }
    }

    override protected int Main()
    {
      string color = GetOption('c');
      if (!color.Equals(""))
      {
        // Name matching ignores case, so "red" selects ConsoleColor.Red; it is set before writing
        // so both writes use it.
        StdOut.SetForeground((ConsoleColor)Enum.Parse(typeof(ConsoleColor), color, true));
      }
      string outputfmt = "{1}";
      string text = "";
      if (!GetOption('D').Equals(""))
      {
        // -D takes precedence over -d; for example "-D HH:mm" yields "{0:HH:mm}: {1}".
        outputfmt = "{0:" + GetOption('D') + "}: {1}";
      }
      else if (IsOptionSet('d'))
      {
        outputfmt = "{0:yyyy-MM-dd}: {1}";
      }
      // Joins the arguments with single spaces; with none, only the date and newline are written.
      foreach (string val in m_opttail)
      {
        if (text.Length > 0)
          text += " ";
        text += val;
      }

      // The date is always passed but only shown when the format refers to {0}.
      StdOut.Write(outputfmt, DateTime.Now, text);
      if (GetOption('n').Equals("false"))
      {
        StdOut.WriteLine("");
      }
      if (!GetOption('a').Equals(""))
      {
        StreamWriter outFile = new StreamWriter(GetOption('a'), true);
        // The file receives only the joined arguments, without the date, and always ends with a
        // newline, ignoring -n.
        outFile.WriteLine(text);
        outFile.Close();
      }
      StdOut.SetColor();

      return 0;
    }
  }
}
