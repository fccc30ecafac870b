/*
 * Starts the built Decho.dll through dotnet with captured streams and checks standard output,
 * standard error and exit code for each job: echoing, date prefix, no newline, colour, appending
 * to a file and rejecting bad arguments.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Shell.NET.Decho.Tests
{
  ///
  /// Runs Decho as its users do, one test a job.
  ///
  public class AppTests
  {
    private static (string Out, string Err, int Code) Run(string args, bool color = false)
    {
      ProcessStartInfo info = new ProcessStartInfo("dotnet", "Decho.dll " + args);
      info.WorkingDirectory = AppContext.BaseDirectory;
      info.RedirectStandardOutput = true;
      info.RedirectStandardError = true;
      if (color)
      {
        // Lets the console emit colour escape codes even though its output is redirected.
        info.Environment["DOTNET_SYSTEM_CONSOLE_ALLOW_ANSI_COLOR_REDIRECTION"] = "1";
        info.Environment["TERM"] = "xterm";
      }
      Process process = Process.Start(info);
      string err = process.StandardError.ReadToEnd();
      string output = process.StandardOutput.ReadToEnd();
      process.WaitForExit();
      return (output, err, process.ExitCode);
    }

    [Fact]
    public void EchoesArguments()
    {
      Assert.Equal(("hello big world\n", "", 0), Run("hello big world"));
      Assert.Equal("\n", Run("").Out);
    }

    [Fact]
    public void PrependsDate()
    {
      Assert.Equal(DateTime.Now.ToString("yyyy-MM-dd") + ": hi\n", Run("-d hi").Out);
      Assert.Matches("^\\d\\d:\\d\\d: hi\n$", Run("-D HH:mm -d hi").Out);
    }

    [Fact]
    public void OmitsNewline()
    {
      Assert.Equal("hi", Run("-n hi").Out);
    }

    [Fact]
    public void ColorsThenRestores()
    {
      // Expects a foreground colour escape before the text and another escape after the newline,
      // which restores the colours.
      Assert.Matches("\u001b\\[3\\dmhi\n\u001b\\[", Run("-c RED hi", true).Out);
    }

    [Fact]
    public void AppendsToFile()
    {
      string file = Path.GetTempFileName();
      // Removes the file that GetTempFileName created, so the first run starts with no file.
      File.Delete(file);
      Run("-a " + file + " -n a b");
      // Appending must not change standard output, while the file gets each run's text with a
      // newline and without the date, as the next assertion expects.
      Assert.Equal(Run("-d -n b"), Run("-d -n -a " + file + " b"));
      Assert.Equal("a b\nb\n", File.ReadAllText(file));
      File.Delete(file);
    }

    [Fact]
    public void RejectsBadCommandLine()
    {
      foreach (string args in new string[] { "-x hi", "-a" })
      {
        (string output, string err, int code) = Run(args);
        Assert.Equal("", output);
        Assert.StartsWith("usage: Decho", err);
        Assert.Contains("-a file    append output to file.", err);
        Assert.NotEqual(0, code);
      }
    }
  }
}
