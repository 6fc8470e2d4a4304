// Stand-in for the update server (update/update.aspx and the update_html pages), which can't be
// had here. Every answer is computed from the release folder and the request.
// Usage: UpdateServer.exe <port> <release folder>
// The release folder holds:
//   release.txt   first line "<version>,<name>,<date>"; then one line per item field,
//                 "<index>\t<key>\t<value>" (FileByte is added from the file named by FileName)
//   <FileName>    each installer of the update list
//   update_html/  the release notes pages, as the dialog asks for them
//   server.full   present: the server answers that it is crowded
//   sendlog.txt   written: one line per SendLog request
using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Web;

class UpdateServer
{
  static void Main(string[] args)
  {
    string folder = Path.GetFullPath(args[1]);
    HttpListener listener = new HttpListener();
    listener.Prefixes.Add("http://127.0.0.1:" + args[0] + "/");
    listener.Start();
    Console.WriteLine("Update server stand-in: " + folder + " on http://127.0.0.1:" + args[0] + "/");
    while (true)
    {
      HttpListenerContext context = listener.GetContext();
      try
      {
        Answer(context, folder);
      }
      catch (Exception ex)
      {
        Console.WriteLine(ex.Message);
        context.Response.StatusCode = 500;
      }
      context.Response.Close();
    }
  }

  static void Answer(HttpListenerContext context, string folder)
  {
    if (context.Request.HttpMethod == "GET")
    {
      string page = Path.GetFullPath(Path.Combine(folder, Uri.UnescapeDataString(context.Request.Url.AbsolutePath).TrimStart('/')));
      if (!page.StartsWith(folder) || !File.Exists(page))
      {
        context.Response.StatusCode = 404;
        return;
      }
      Send(context, File.ReadAllBytes(page));
      return;
    }
    NameValueCollection form = HttpUtility.ParseQueryString(new StreamReader(context.Request.InputStream).ReadToEnd());
    Console.WriteLine(form["actiontype"]);
    string releaseFile = Path.Combine(folder, "release.txt");
    string[] release = File.Exists(releaseFile) ? File.ReadAllLines(releaseFile) : new string[0];
    string[][] fields = release.Skip(1).Select(line => line.Split('\t')).Where(field => field.Length == 3).ToArray();
    string text;
    switch (form["actiontype"])
    {
      case "ConnectionCheck":
        text = File.Exists(Path.Combine(folder, "server.full")) ? "ConnectionServerFull" : "ConnectionSucsess";
        break;
      case "DownloadNewVersion":
        text = "DownloadNewVersion\nOK\n" + ((release.Length > 0) ? ("1\n" + release[0]) : "0");
        break;
      case "DownloadUpdateList":
        text = "DownloadUpdateList\nOK\n" + fields.Select(field => int.Parse(field[0]) + 1).DefaultIfEmpty(0).Max();
        foreach (string[] field in fields)
        {
          text += "\n" + string.Join("\t", field);
          string file = Path.Combine(folder, field[2]);
          if (field[1] == "FileName" && File.Exists(file))
          {
            text += "\n" + field[0] + "\tFileByte\t" + new FileInfo(file).Length;
          }
        }
        break;
      case "DownloadInstaller":
        Send(context, File.ReadAllBytes(Path.Combine(folder, Path.GetFileName(form["fileName"]))));
        return;
      case "SendLog":
        File.AppendAllText(Path.Combine(folder, "sendlog.txt"), string.Join("&", form.AllKeys.Select(key => key + "=" + form[key])) + "\n");
        text = "SendLog\nOK";
        break;
      default:
        context.Response.StatusCode = 400;
        return;
    }
    Send(context, Encoding.UTF8.GetBytes(text));
  }

  static void Send(HttpListenerContext context, byte[] data)
  {
    context.Response.ContentLength64 = data.Length;
    context.Response.OutputStream.Write(data, 0, data.Length);
  }
}
