// Stand-in for RebroUpdate.exe, the installer-runner program that the update dialog starts with
// administrator rights; its protocol is the one that ProcInstall in UpdateDialog.cs follows.
// Usage: RebroUpdate.exe "<save folder>\<new version>" <item count>
// Each installer is started in this program's folder, the application folder.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Security.Principal;
using System.Threading;

class RebroUpdate
{
  const int WaitLimit = 600000;

  static int Main(string[] args)
  {
    string path = args[0].Replace('\\', Path.DirectorySeparatorChar);
    bool admin = new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
    File.WriteAllText(path + (admin ? ".admin" : ".user"), "");
    if (!admin)
    {
      return 1;
    }
    for (int i = 0; i < int.Parse(args[1]); i++)
    {
      string key = path + "[" + i + "]";
      Stopwatch watch = Stopwatch.StartNew();
      while (!File.Exists(key + ".2.dlsuc"))
      {
        if (File.Exists(key + ".2.dlerr") || WaitLimit < watch.ElapsedMilliseconds)
        {
          return 1;
        }
        Thread.Sleep(100);
      }
      string result = Run(key);
      File.WriteAllText(key + result, "");
      if (result != ".4.runsuc")
      {
        // The dialog watches for the result file while this process lives.
        Thread.Sleep(5000);
        return 1;
      }
    }
    return 0;
  }

  static string Run(string key)
  {
    string fileName, instArg, instRes;
    bool instNotWait, instNotCheck;
    try
    {
      Dictionary<string, string> ini = new Dictionary<string, string>();
      foreach (string line in File.ReadAllLines(key + ".3.ini"))
      {
        string[] field = line.Split(new char[] { '\t' }, 2);
        ini[field[0]] = field[1];
      }
      fileName = key + ".1." + ini["FileName"];
      instArg = bool.Parse(ini["InstNotArg"]) ? "" : ini["InstArg"];
      instRes = ini["InstRes"];
      instNotWait = bool.Parse(ini["InstNotWait"]);
      instNotCheck = bool.Parse(ini["InstNotCheck"]);
    }
    catch (Exception)
    {
      return ".4.inierr";
    }
    Process process;
    try
    {
      ProcessStartInfo startInfo = new ProcessStartInfo(fileName, instArg);
      startInfo.UseShellExecute = false;
      startInfo.WorkingDirectory = Path.GetDirectoryName(typeof(RebroUpdate).Assembly.Location.Replace('\\', Path.DirectorySeparatorChar));
      process = Process.Start(startInfo);
    }
    catch (Exception)
    {
      return ".4.runerr";
    }
    if (instNotWait)
    {
      return ".4.runsuc";
    }
    if (!process.WaitForExit(WaitLimit))
    {
      return ".4.timeout";
    }
    if (instNotCheck || Array.IndexOf(instRes.Split(','), process.ExitCode.ToString()) >= 0)
    {
      return ".4.runsuc";
    }
    File.WriteAllText(key + ".4.existcode", process.ExitCode.ToString());
    return ".4.reserr";
  }
}
