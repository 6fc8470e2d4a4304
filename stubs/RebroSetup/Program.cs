// Stand-in for an installer of the updated application, and for that application itself.
// "RebroSetup.exe <folder>" installs: it copies itself to <folder>/RebroSTD.exe, the program
// that the dialog checks and starts for the default application type.
// Started with no argument (as RebroSTD.exe), it is the application: it writes its version to
// RebroSTD.log beside itself.
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;

class RebroSetup
{
  static int Main(string[] args)
  {
    string self = Assembly.GetExecutingAssembly().Location;
    if (args.Length > 0)
    {
      File.Copy(self, Path.Combine(Path.GetFullPath(args[0]), "RebroSTD.exe"), true);
      return 0;
    }
    string line = DateTime.Now + " started " + FileVersionInfo.GetVersionInfo(self).FileVersion;
    Console.WriteLine(line);
    File.AppendAllText(Path.ChangeExtension(self, ".log"), line + Environment.NewLine);
    return 0;
  }
}
