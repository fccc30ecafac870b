/*
 * Subclasses register options, then Enter matches leading two-character dash arguments to them,
 * checks the required ones and passes the rest to Main through m_opttail. Options must be
 * registered before Enter runs, and Main reads the results with GetOption and IsOptionSet. A bad
 * command line goes to Usage instead of Main.
 */
using System;
using System.Collections.Generic;

namespace LR.App
{
  ///
  /// Base of a command-line program: registers single-letter options,
  /// parses the command line and runs the Main override.
  ///
  public abstract class CmdLineApp
  {
    private class Option
    {
      public char ShortName;
      public bool TakesValue;
      public bool Required;
      public string DefaultValue;
      public string Usage;
      public string Description;
      /// <summary>
      /// Stays null until the option appears on the command line; IsOptionSet and GetOption's
      /// fallback to DefaultValue both depend on that.
      /// </summary>
      public string Value;
    }

    private List<Option> m_options = new List<Option>();
    protected string[] m_opttail;
    protected ConsoleOut StdOut = new ConsoleOut();

    protected void AddCmdLineOption(string name, char shortName, bool takesValue, bool required,
      string defaultValue, string usage, string description)
    {
      Option option = new Option();
      option.ShortName = shortName;
      option.TakesValue = takesValue;
      option.Required = required;
      option.DefaultValue = defaultValue;
      option.Usage = usage;
      option.Description = description;
      m_options.Add(option);
    }

    ///
    /// Parses args and returns the result of Main, or writes the usage to
    /// standard error and returns 1 when the command line is bad.
    ///
    public int Enter(string[] args)
    {
      int i = 0;
      // Parsing stops at the first argument that is not exactly a dash plus one character, so if
      // -a takes a value, {"-a","f","x"} sets it to "f" and leaves {"x"} as the tail.
      for (; i < args.Length && args[i].Length == 2 && args[i][0] == '-'; i++)
      {
        Option option = Find(args[i][1]);
        // The prefix increment steps onto the value; when the option is the last argument, i
        // reaches args.Length and the command line is rejected.
        if (option == null || (option.TakesValue && ++i == args.Length))
        {
          return Usage();
        }
        option.Value = option.TakesValue ? args[i] : "true";
      }
      foreach (Option option in m_options)
      {
        if (option.Required && option.Value == null)
          return Usage();
      }
      m_opttail = args[i..];
      return Main();
    }

    protected abstract int Main();

    protected virtual string[] UsageLines
    {
      get
      {
        return new string[0];
      }
    }

    protected string GetOption(char shortName)
    {
      Option option = Find(shortName);
      // The letter must be registered, since Find returns null otherwise and this line throws.
      return option.Value ?? option.DefaultValue;
    }

    protected bool IsOptionSet(char shortName)
    {
      return Find(shortName).Value != null;
    }

    private Option Find(char shortName)
    {
      return m_options.Find(o => o.ShortName == shortName);
    }

    private int Usage()
    {
      foreach (string line in UsageLines)
        Console.Error.WriteLine(line);
      foreach (Option option in m_options)
        Console.Error.WriteLine("  {0,-10} {1}", option.Usage, option.Description);
      return 1;
    }
  }
}
