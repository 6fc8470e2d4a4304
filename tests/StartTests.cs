/*
 * Runs the program through Harness, against a Server or against a free port with nothing
 * listening, and checks which windows open, the exit code and the collected messages. The cases
 * cover a run with no server, the version comparison, opening notice files, and replacing the
 * arguments through files under XDG_DATA_HOME.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace RebroUp.Tests
{
  public class StartTests
  {
    [Fact]
    public void DialogFromMenuLoadsWhenNoServerAnswers()
    {
      string[] args = Harness.Args("1", "01.00.00.00", Harness.NewFolder(), "http://127.0.0.1:" + Harness.FreePort() + "/");
      // With args[1] blank and nothing listening, one window must still open, with upload disabled
      // and only the protector-number message collected.
      args[1] = "";
      List<Form> windows = new List<Form>();
      List<string> messages = new List<string>();
      bool uploadEnabled = true;
      int exitCode = Harness.Run(args, form =>
      {
        uploadEnabled = Harness.Find<Button>(form, "buttonUpload").Enabled;
        form.Close();
      }, windows, messages);
      Assert.Equal(0, exitCode);
      Assert.Single(windows);
      Assert.False(uploadEnabled);
      Assert.Equal(new string[] { "Failed in acquisition of protector number." }, messages);
    }

    [Theory]
    [InlineData("01.00.00.00", true)]
    [InlineData("02.00.00.00", false)]
    public void StartUpCheckShowsTheDialogOnlyForANewerVersion(string versionNow, bool shown)
    {
      using (Server server = new Server("02.00.00.00,2.0.0,2026/12/01"))
      {
        List<Form> windows = new List<Form>();
        int exitCode = Harness.Run(Harness.Args("2", versionNow, Harness.NewFolder(), server.Url), form => form.Close(), windows, new List<string>());
        Assert.Equal(0, exitCode);
        Assert.Equal(shown, windows.Count > 0);
      }
    }

    [Fact]
    public void NoticeOpensEachListedFileAndIsNotShownAgain()
    {
      string notice = Path.Combine(Harness.NewFolder(), "notice.exe");
      File.Copy(Path.Combine(Harness.Bin, "release", "RebroSetup.exe"), notice);
      using (Server server = new Server("02.00.00.00,2.0 NOTIFY,2026/12/01", "0\tFileName\t" + notice))
      {
        string[] args = Harness.Args("2", "01.00.00.00", Harness.NewFolder(), server.Url);
        List<Form> windows = new List<Form>();
        Harness.Run(args, form => Harness.Find<Button>(form, "buttonNotify").PerformClick(), windows, new List<string>());
        Assert.Single(windows);
        // Polls up to 100 times at 100 ms, about ten seconds in all, for notice.log beside the
        // copy, which is taken as the sign that the listed file was started.
        for (int i = 0; i < 100 && !File.Exists(Path.ChangeExtension(notice, ".log")); i++)
        {
          System.Threading.Thread.Sleep(100);
        }
        Assert.True(File.Exists(Path.ChangeExtension(notice, ".log")));
        windows.Clear();
        // The same arguments must now open no window, so the notice is not shown a second time.
        Assert.Equal(0, Harness.Run(args, form => form.Close(), windows, new List<string>()));
        Assert.Empty(windows);
      }
    }
    [Fact]
    public void DebugFileReplacesTheArgumentsAndMsgFileShowsTheRequests()
    {
      string dataHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
      string data = Harness.NewFolder();
      string aids = Path.Combine(data, "TALDEVIA Systems", "Rebro UpdateData");
      Directory.CreateDirectory(aids);
      using (Server server = new Server("02.00.00.00,2.0.0,2026/12/01"))
      {
        File.WriteAllLines(Path.Combine(aids, "Debug.txt"), new string[] { "1", "", "", "", "", "", "", "", server.Url });
        File.WriteAllText(Path.Combine(aids, "Msg.txt"), "");
        List<string> messages = new List<string>();
        string newVersion = null;
        // The command-line URL points at a free port, so the label can only come from the
        // Debug.txt lines, whose last line is the real server URL. The variable is restored in
        // finally so later tests see the old value.
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", data);
        try
        {
          Harness.Run(Harness.Args("2", "01.00.00.00", Harness.NewFolder(), "http://127.0.0.1:" + Harness.FreePort() + "/"), form =>
          {
            newVersion = Harness.Find<Label>(form, "labelNew").Text;
            form.Close();
          }, new List<Form>(), messages);
        }
        finally
        {
          Environment.SetEnvironmentVariable("XDG_DATA_HOME", dataHome);
        }
        Assert.Equal("・2.0.0", newVersion);
        // An empty Msg.txt is enough for the request URL and its outcome to reach the collected
        // messages.
        Assert.Contains("Request:\n" + server.Url + "\n\nresponseText\nConnectionSucsess", messages);
      }
    }
  }
}
