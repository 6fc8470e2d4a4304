using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace RebroUp.Tests
{
  /// <summary>
  /// Runs the program as its user does: Module1's entry point with the command-line arguments, and
  /// a timer that answers each new window; message boxes are recorded and closed.
  /// </summary>
  static class Harness
  {
    public static readonly string Bin = Path.GetDirectoryName(typeof(UpdateDialog).Assembly.Location);

    public static string NewFolder()
    {
      string folder = Path.Combine(Path.GetTempPath(), "rebroup-" + Guid.NewGuid().ToString("N"));
      Directory.CreateDirectory(folder);
      return folder;
    }

    public static string[] Args(string startType, string versionNow, string saveFolder, string serverUrl)
    {
      // Only the start type, the two version slots, the save folder and the server URL vary; tests
      // read index 7 as the save folder, so the order must stay.
      return new string[] { startType, "12345", "", "STD", "64", versionNow, versionNow, saveFolder, serverUrl };
    }

    public static T Find<T>(Form form, string name) where T : Control
    {
      // Searches nested controls too; a name that matches nothing throws IndexOutOfRangeException.
      return (T)form.Controls.Find(name, true)[0];
    }

    /// <summary>Returns the exit code; windows lists each window that opened, messages each message box text.</summary>
    public static int Run(string[] args, Action<Form> answer, List<Form> windows, List<string> messages)
    {
      int exitCode = -1;
      Exception error = null;
      Thread thread = new Thread(() =>
      {
        System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
        try
        {
          HashSet<Form> seen = new HashSet<Form>();
          timer.Interval = 100;
          timer.Tick += (sender, e) =>
          {
            // seen.Add is true only the first time a form is met, so each form is handled once;
            // ToList copies the list before handlers close forms.
            foreach (Form form in Application.OpenForms.Cast<Form>().Where(seen.Add).ToList())
            {
              if (form.GetType().Name == "MessageBoxForm")
              {
                // Reads the text from a non-public field by reflection, so this depends on the
                // internals of the WinForms implementation in use.
                messages.Add((string)form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form));
                // Posted rather than called, so the close runs from the form's own message loop
                // after this tick returns.
                form.BeginInvoke((Action)form.Close);
              }
              else
              {
                windows.Add(form);
                form.BeginInvoke(answer, form);
              }
            }
          };
          timer.Start();
          // Dialogs shown by the entry point pump messages on this thread, which is what lets the
          // timer fire while they are open.
          exitCode = (int)typeof(UpdateDialog).Assembly.EntryPoint.Invoke(null, new object[] { args });
        }
        catch (Exception ex)
        {
          error = ex;
        }
        timer.Dispose();
      });
      // WinForms requires a single-threaded apartment.
      thread.SetApartmentState(ApartmentState.STA);
      thread.Start();
      // After two minutes the test fails, and the thread is left running.
      Assert.True(thread.Join(120000), "the program did not end");
      if (error != null)
      {
        // Rethrown on the test thread so the test fails with the program's exception.
        throw error;
      }
      return exitCode;
    }

    /// <summary>
    /// Started as "RebroUp.Tests.exe &lt;button&gt; &lt;arguments&gt;": runs the program from this folder, so
    /// that Application.StartupPath holds RebroUpdate.exe, pushes the button and prints each message box.
    /// </summary>
    static int Main(string[] args)
    {
      List<string> messages = new List<string>();
      int exitCode = Run(args.Skip(1).ToArray(), form =>
      {
        // args[0] names the button; the remaining arguments go to the program. A button with a
        // DialogResult hides a modal form without disposing it, hence the check and close.
        Find<Button>(form, args[0]).PerformClick();
        if (!form.IsDisposed)
        {
          form.Close();
        }
      }, new List<Form>(), messages);
      Console.Write(string.Join("\n", messages));
      return exitCode;
    }

    public static string RunFromBin(string button, string[] args)
    {
      ProcessStartInfo startInfo = new ProcessStartInfo(Path.Combine(Bin, "RebroUp.Tests.exe"), button + " \"" + string.Join("\" \"", args) + "\"");
      startInfo.UseShellExecute = false;
      startInfo.RedirectStandardOutput = true;
      using (Process process = Process.Start(startInfo))
      {
        string output = process.StandardOutput.ReadToEnd();
        // The output is read to its end before waiting, so a full pipe can't block the child.
        process.WaitForExit();
        return output;
      }
    }

    public static int FreePort()
    {
      // Port 0 lets the system choose; once stopped, the port is free again and could be taken
      // before the caller binds it.
      TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
      listener.Start();
      int port = ((IPEndPoint)listener.LocalEndpoint).Port;
      listener.Stop();
      return port;
    }
  }

  /// <summary>The update server stand-in (stubs/UpdateServer) on a release folder that the test makes.</summary>
  sealed class Server : IDisposable
  {
    public readonly string Folder = Harness.NewFolder();

    public readonly string Url;

    private readonly Process process;

    public Server(string release, params string[] items)
    {
      File.WriteAllLines(Path.Combine(Folder, "release.txt"), new string[] { release }.Concat(items));
      File.Copy(Path.Combine(Harness.Bin, "release", "RebroSetup.exe"), Path.Combine(Folder, "RebroSetup.exe"));
      int port = Harness.FreePort();
      Url = "http://127.0.0.1:" + port + "/";
      ProcessStartInfo startInfo = new ProcessStartInfo(Path.Combine(Harness.Bin, "UpdateServer.exe"), port + " \"" + Folder + "\"");
      startInfo.UseShellExecute = false;
      process = Process.Start(startInfo);
      // Polls up to 100 times, 100 ms apart (about 10 s), and returns without error if the server
      // never accepts.
      for (int i = 0; i < 100; i++)
      {
        try
        {
          new TcpClient("127.0.0.1", port).Close();
          return;
        }
        catch (SocketException)
        {
          Thread.Sleep(100);
        }
      }
    }

    /// <summary>
    /// Only the server writes this file on a SendLog request, so reading it before one throws
    /// FileNotFoundException.
    /// </summary>
    public string Log => File.ReadAllText(Path.Combine(Folder, "sendlog.txt"));

    public void Dispose()
    {
      // Only the server process is stopped; the release folder is left in the temp directory.
      process.Kill();
    }
  }
}
