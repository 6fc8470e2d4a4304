/*
 * Checks a remote server for a newer build of the installed program, shows the result in a dialog,
 * and runs the install of the downloaded pieces. The constructor reads positional arguments (a
 * debug file can override them), reads the installed executable's file version and picks a
 * responding server. IsNeedShowDialog asks the server for the newest version and applies any
 * postponement the user saved earlier. The upload button closes running instances, then
 * ProcInstall downloads each item and coordinates with a separate helper executable through marker
 * files in the save folder. Every server call is a form-encoded POST made through Request or
 * RequestFile, and the outcome is reported back with SendLog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.DirectoryServices;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;
using System.Windows.Forms;

namespace RebroUp
{
  public partial class UpdateDialog : Form
  {
    /// <summary>
    /// Four-part version number plus a display name and date. The four integer parts are the real
    /// value; the Version string is only a view of them, in both directions.
    /// </summary>
    public class VersionInfo
    {
      public int Version1;

      public int Version2;

      public int Version3;

      public int Version4;

      public string VersionName;

      public DateTime VersionDate;

      public string Version
      {
        get
        {
          object[] args = new object[4]
          {
            this.Version1,
            this.Version2,
            this.Version3,
            this.Version4
          };
          return string.Format("{0:00}.{1:00}.{2:00}.{3:00}", args);
        }
        set
        {
          // Missing parts become 0, so "3.1" sets 3, 1, 0, 0. Parts past the fourth are ignored,
          // and a part that is not an integer makes int.Parse throw a FormatException, which the
          // callers catch in their own try blocks.
          char[] separator = new char[1]
          {
            '.'
          };
          string[] array = value.Split(separator);
          this.Version1 = int.Parse((array.Length <= 0) ? "0" : array[0]);
          this.Version2 = int.Parse((array.Length <= 1) ? "0" : array[1]);
          this.Version3 = int.Parse((array.Length <= 2) ? "0" : array[2]);
          this.Version4 = int.Parse((array.Length <= 3) ? "0" : array[3]);
        }
      }
    }

    /// <summary>
    /// One downloadable install step from the server's list. DownloadUploadList fills it from
    /// key/value lines, and ProcInstall passes most of the Inst* and Dlg* fields on to the helper
    /// process unchanged, through an ini file.
    /// </summary>
    public class UploadItem
    {
      /// <summary>
      /// Sent back in the download request, used as the suffix of the local file name, and in
      /// notify mode started directly as a process.
      /// </summary>
      public string FileName;

      public double FileByte;

      /// <summary>
      /// Starts as a copy of the overall new version; a "VerNew" line in the list overrides it per
      /// item. After the item runs, ProcInstall compares the installed file version against it.
      /// </summary>
      public VersionInfo VerNew;

      /// <summary>
      /// When true, ProcInstall skips the post-install check of the executable's file version for
      /// this item.
      /// </summary>
      public bool VerNotCheck;

      public bool InstNotWait;

      public bool InstNotCheck;

      public bool InstNotArg;

      public string InstArg;

      public string InstRes;

      /// <summary>
      /// When true, ProcInstall stops after this item and the dialog closes without a message,
      /// unless an error marker file is found first.
      /// </summary>
      public bool DlgClose;

      public string DlgMsg;

      public UploadItem()
      {
        this.VerNew = new VersionInfo();
      }
    }

    /// <summary>
    /// The member name itself, from ToString(), is sent to the server by SendLog as the errCode
    /// value, so renaming a member changes what the server receives.
    /// </summary>
    public enum ERR_CODE
    {
      SUCCESS,
      DLG_CLOSE,
      REBRO_CLOSE,
      ER1_ADMIN,
      ER2_VERSION,
      ER3_DOWNLOAD,
      ER4_RUN,
      ER5_TIMEOUT,
      ER6_LIST,
      ER7_RUNUPDATE,
      ER8_NULLUPDATE,
      ER9_VERSIONNULL,
      ER10_RES,
      ER11_INI
    }

    /// <summary>
    /// False only when the first argument is "2". While false, IsNeedShowDialog honours saved
    /// postponements, the form stays on top, and closing without installing offers the next-date
    /// dialog.
    /// </summary>
    private bool StartMenu;

    /// <summary>
    /// Set by IsNeedShowDialog when the server's version name contains "NOTIFY". It switches the
    /// buttons, the window title, the close handling and also the PathSaveFolder name.
    /// </summary>
    private bool NotifyMode;

    /// <summary>
    /// Set once any notice item has been started, so that closing records a NOTIFY entry and the
    /// same notice is not shown again.
    /// </summary>
    private bool OpenedNotify;

    /// <summary>
    /// True when the server's version is strictly newer than the installed one; it gates the upload
    /// button, the version panel and the postpone prompt.
    /// </summary>
    private bool ExistNewFile;

    private string ProtectorNo;

    private string RebroBit;

    private string CrackMessage;

    /// <summary>
    /// Built in the constructor as RebroType plus "_EN", and sent to the server as shellType in
    /// every request.
    /// </summary>
    private string ShellType;

    private string RebroType;

    /// <summary>
    /// Empty, except "ACADEMIC" when only the academic executable is found; it is sent as rebroType
    /// and also ends the save-folder name.
    /// </summary>
    private string EditionType;

    private string PathRebro;

    private string BaseSavePath;

    private string ServerUrl;

    /// <summary>
    /// Version of the installed executable, read from its file version unless the arguments
    /// override it.
    /// </summary>
    private VersionInfo VersionNow;

    private VersionInfo VersionNew;

    /// <summary>
    /// Version read back from the executable after an install step or after the whole run; it is
    /// reported to the server by SendLog.
    /// </summary>
    private VersionInfo VersionLast;

    private InternetInfos internetInfos;

    /// <summary>
    /// Index of the item currently being installed, and the list length; both are left at their
    /// final values so that SendLog can report how far the run got.
    /// </summary>
    private int DownLoadItemIndex;

    private int DownLoadItemCount;

    /// <summary>
    /// Exit code read from the helper's ".4.existcode" file when an item reports a result error.
    /// </summary>
    private string ExistCode;

    private bool CommunicationSuccess;

    /// <summary>
    /// Candidate server base URLs, tried in order by SetServerUrl; the ninth argument replaces the
    /// whole list with one URL.
    /// </summary>
    private List<string> urls;

    /// <summary>
    /// When Msg.txt exists in the update-data folder, Request shows the post data, the success flag
    /// and the response text of every call in message boxes.
    /// </summary>
    private bool msgShow;

    /// <summary>
    /// Set when the chosen server answered that it is full; the upload button then refuses to
    /// start.
    /// </summary>
    private bool serverFull;

    /// <summary>
    /// Argument positions: 0 is the start mode, 1 ProtectorNo, 2 CrackMessage, 3 RebroType, 4
    /// RebroBit, 5 installed version, 6 its display name, 7 save folder, 8 server URL. Missing or
    /// empty values fall back to defaults. If anything throws before the end, the finally block
    /// disposes the form before the exception leaves the constructor.
    /// </summary>
    public UpdateDialog(string[] args)
    {
      bool constructed = false;
      try
      {
        InitializeComponent();
        LanguageText.SetupDefaultFont(this);
        Visible = false;
        serverFull = false;
        string basePath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\TALDEVIA Systems\\Rebro UpdateData";
        string debugPath = basePath + "\\Debug.txt";
        // Both debug switches are presence checks on files under the per-user local application
        // data folder; their contents are read only for Debug.txt.
        msgShow = File.Exists(basePath + "\\Msg.txt");
        if (File.Exists(debugPath))
        {
          // Debug.txt replaces the arguments line by line: a non-empty line at position i becomes
          // argument i, and an empty line keeps the original argument at that position. For
          // example, a file whose first two lines are "" and "123" keeps the real start mode and
          // forces ProtectorNo to "123".
          string[] originalArgs = args;
          args = new string[9];
          StreamReader streamReader = null;
          try
          {
            streamReader = new StreamReader(debugPath, Encoding.UTF8);
            string line = null;
            int index = 0;
            while ((line = streamReader.ReadLine()) != null)
            {
              if (!string.IsNullOrEmpty(line) && args.Length > index)
              {
                args[index] = line;
              }
              else if (originalArgs.Length > index)
              {
                args[index] = originalArgs[index];
              }
              index++;
            }
          }
          finally
          {
            if (streamReader != null)
            {
              streamReader.Close();
            }
          }
        }
        StartMenu = true;
        if (args.Length > 0 && args[0] == "2")
        {
          StartMenu = false;
        }
        if (args.Length > 1 && !string.IsNullOrEmpty(args[1]))
        {
          ProtectorNo = args[1];
        }
        // With no ProtectorNo, the placeholder "99999" is used, so requests still carry a value,
        // and the user is told through a message box.
        if (string.IsNullOrEmpty(ProtectorNo))
        {
          ProtectorNo = "99999";
          MessageBox.Show(this, LanguageText.Update.Message01, "Rebro Update");
        }
        CrackMessage = "";
        if (args.Length > 2 && !string.IsNullOrEmpty(args[2]))
        {
          CrackMessage = args[2];
        }
        RebroType = "STD";
        if (args.Length > 3 && !string.IsNullOrEmpty(args[3]))
        {
          RebroType = args[3];
        }
        ShellType = RebroType + "_EN";
        RebroBit = "64";
        if (args.Length > 4 && !string.IsNullOrEmpty(args[4]))
        {
          RebroBit = args[4];
        }
        EditionType = "";
        // Picks the executable whose version is read and that is relaunched after a successful
        // install: the viewer for VIEW, the main executable for LDK (with an academic fallback),
        // or "Rebro" plus the type name otherwise, for example "RebroSTD.exe".
        if (RebroType == "VIEW")
        {
          PathRebro = Application.StartupPath + "\\RebroViewer.exe";
        }
        else if (RebroType == "LDK")
        {
          string pathMain = Application.StartupPath + "\\Rebro.exe";
          PathRebro = pathMain;
          if (!File.Exists(pathMain) && File.Exists(Application.StartupPath + "\\Rebro-A.exe"))
          {
            PathRebro = Application.StartupPath + "\\Rebro-A.exe";
            EditionType = "ACADEMIC";
          }
        }
        else
        {
          PathRebro = Application.StartupPath + "\\Rebro" + RebroType + ".exe";
        }
        VersionNow = new VersionInfo();
        VersionNow.VersionDate = DateTime.Now;
        VersionNow.Version = "0.0.0.0";
        VersionNow.VersionName = LanguageText.Update.Text01;
        // Any failure reading the file version is ignored and the defaults above stay in place;
        // arguments 5 and 6 can still override them afterwards.
        try
        {
          if (File.Exists(PathRebro))
          {
            FileVersionInfo versionInfo = FileVersionInfo.GetVersionInfo(PathRebro);
            VersionNow.Version1 = versionInfo.FileMajorPart;
            VersionNow.Version2 = versionInfo.FileMinorPart;
            VersionNow.Version3 = versionInfo.FileBuildPart;
            VersionNow.Version4 = versionInfo.FilePrivatePart;
            VersionNow.VersionName = versionInfo.ProductVersion;
          }
        }
        catch (Exception)
        {
        }
        if (args.Length > 5 && !string.IsNullOrEmpty(args[5]))
        {
          VersionNow.Version = args[5];
        }
        if (args.Length > 6 && !string.IsNullOrEmpty(args[6]))
        {
          VersionNow.VersionName = args[6];
        }
        string savePath = basePath;
        if (args.Length > 7 && !string.IsNullOrEmpty(args[7]))
        {
          savePath = args[7];
        }
        BaseSavePath = savePath;
        // The folder is created here with NotifyMode still false, so this is the plain save
        // folder; the notify variant is created later in IsNeedShowDialog.
        if (!Directory.Exists(PathSaveFolder))
        {
          Directory.CreateDirectory(PathSaveFolder);
        }
        // Proxy settings and the GUID sent with requests come from this file in the chosen save
        // folder; the settings dialog edits the same object.
        internetInfos = new InternetInfos(savePath + "\\InternetInfos.txt");
        urls = new List<string>();
        // The order in which the two servers are tried depends on whether the current millisecond
        // is odd or even.
        if (DateTime.Now.Millisecond % 2 > 0)
        {
          urls.Add("https://en1.update-server.example/");
          urls.Add("https://en2.update-server.example/");
        }
        else
        {
          urls.Add("https://en2.update-server.example/");
          urls.Add("https://en1.update-server.example/");
        }
        if (args.Length > 8 && !string.IsNullOrEmpty(args[8]))
        {
          urls.Clear();
          urls.Add(args[8]);
        }
        // Runs the connection check at once, so ServerUrl and CommunicationSuccess are already set
        // before the form loads or any version request is made.
        SetServerUrl();
        constructed = true;
      }
      finally
      {
        if (!constructed)
        {
          base.Dispose(true);
        }
      }
    }

    public string PathUpdateFile => PathSaveFolder + "\\update" + VersionNow.Version + ".txt";

    public string PathSaveFolder
    {
      get
      {
        string text = BaseSavePath + "\\update_" + "EN" + "[" + RebroType + RebroBit + "]" + EditionType;
        if (NotifyMode && VersionNew != null)
        {
          text = text + " " + VersionNew.VersionName;
        }
        return text;
      }
    }

    public string MachineName => HttpUtility.UrlEncode(Environment.MachineName);

    public string UserName => HttpUtility.UrlEncode(Environment.UserName);

    /// <summary>
    /// Looks up the user's full name through the WinNT directory provider and falls back to the
    /// plain user name if the lookup throws. The result is URL-encoded like the other identity
    /// values.
    /// </summary>
    public string AccountName
    {
      get
      {
        string text = Environment.UserDomainName;
        string text2 = Environment.UserName;
        string path = "WinNT://" + text + "/" + text2;
        string value = text2;
        try
        {
          using (DirectoryEntry directoryEntry = new DirectoryEntry(path))
          {
            if (directoryEntry != null)
            {
              value = directoryEntry.Properties["FullName"].Value.ToString();
            }
          }
        }
        catch (Exception)
        {
        }
        return HttpUtility.UrlEncode(value);
      }
    }

    /// <summary>
    /// Sends postData to the fixed update page on the current ServerUrl and returns true with the
    /// body in responseText. On any exception it returns false and puts the exception message into
    /// responseText instead, so callers must check the flag before parsing.
    /// </summary>
    private bool Request(string postData, ref string responseText)
    {
      bool flag = false;
      HttpWebResponse httpWebResponse = null;
      try
      {
        HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(ServerUrl + "update/update.aspx");
        IWebProxy proxy;
        // A proxy is set only when the stored settings supply one; otherwise the request keeps its
        // default proxy.
        if ((proxy = internetInfos.GetProxy()) != null)
        {
          httpWebRequest.Proxy = proxy;
        }
        httpWebRequest.Method = "POST";
        httpWebRequest.ContentType = "application/x-www-form-urlencoded";
        // ASCII encoding turns any non-ASCII character into '?', so values that may hold such
        // characters have to be URL-encoded before they are added to postData, as the identity
        // properties are.
        byte[] bytes = new ASCIIEncoding().GetBytes(postData);
        httpWebRequest.ContentLength = bytes.Length;
        Stream requestStream = httpWebRequest.GetRequestStream();
        requestStream.Write(bytes, 0, bytes.Length);
        requestStream.Close();
        httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
        requestStream = httpWebResponse.GetResponseStream();
        StreamReader streamReader = new StreamReader(requestStream, Encoding.UTF8);
        responseText = streamReader.ReadToEnd();
        streamReader.Close();
        requestStream.Close();
        httpWebResponse.Close();
        flag = true;
      }
      catch (Exception ex)
      {
        httpWebResponse?.Close();
        responseText = ex.Message;
        flag = false;
      }
      if (msgShow)
      {
        MessageBox.Show(this, "Request:\n" + ServerUrl + "\n\npostData\n" + postData, "Rebro Update");
        MessageBox.Show(this, "Request:\n" + ServerUrl + "\n\nres\n" + flag, "Rebro Update");
        MessageBox.Show(this, "Request:\n" + ServerUrl + "\n\nresponseText\n" + responseText, "Rebro Update");
      }
      return flag;
    }

    /// <summary>
    /// Same POST as Request, but the body is streamed into savePath, which is created or
    /// overwritten. It returns true only when the saved file is larger than 10240 bytes, so an
    /// empty or short reply, such as an error text, counts as a failed download.
    /// </summary>
    private bool RequestFile(string postData, string savePath)
    {
      bool result = false;
      HttpWebResponse httpWebResponse = null;
      FileStream fileStream = null;
      try
      {
        HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(ServerUrl + "update/update.aspx");
        IWebProxy proxy;
        if ((proxy = internetInfos.GetProxy()) != null)
        {
          httpWebRequest.Proxy = proxy;
        }
        httpWebRequest.Method = "POST";
        httpWebRequest.ContentType = "application/x-www-form-urlencoded";
        byte[] bytes = new ASCIIEncoding().GetBytes(postData);
        httpWebRequest.ContentLength = bytes.Length;
        Stream requestStream = httpWebRequest.GetRequestStream();
        requestStream.Write(bytes, 0, bytes.Length);
        requestStream.Close();
        httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
        fileStream = new FileStream(savePath, FileMode.Create);
        requestStream = httpWebResponse.GetResponseStream();
        byte[] buffer = new byte[10240];
        int num = 0;
        do
        {
          num = requestStream.Read(buffer, 0, buffer.Length);
          fileStream.Write(buffer, 0, num);
          // Lets the dialog process window messages between chunks, since the download runs on the
          // UI thread.
          Application.DoEvents();
        }
        while (num != 0);
        result = (10240 < fileStream.Length);
        fileStream.Close();
        requestStream.Close();
        httpWebResponse.Close();
      }
      catch (Exception)
      {
        fileStream?.Close();
        httpWebResponse?.Close();
      }
      return result;
    }

    private VersionInfo DownloadNewVersion()
    {
      if (string.IsNullOrEmpty(ShellType))
      {
        return null;
      }
      string postData = string.Format("guid={0}", internetInfos.GUID);
      object[] array = new object[7]
      {
        "DownloadNewVersion",
        ProtectorNo,
        RebroBit,
        ShellType,
        EditionType,
        VersionNow.Version,
        CrackMessage
      };
      postData += string.Format("&actiontype={0}&protectorNo={1}&rebroBit={2}&shellType={3}&rebroType={4}&versionOld={5}&crCode={6}", array);
      // Machine, user and account names are sent for every type except VIEW; the same rule is
      // repeated in each request builder.
      if (RebroType != "VIEW")
      {
        postData += string.Format("&machineName={0}&userName={1}&accountName={2}", MachineName, UserName, AccountName);
      }
      VersionInfo versionInfo = null;
      try
      {
        string responseText = null;
        if (Request(postData, ref responseText))
        {
          char[] separator = new char[1]
          {
            '\n'
          };
          string[] lines = responseText.Split(separator);
          if (3 < lines.Length && lines[0] == "DownloadNewVersion" && lines[1] == "OK" && int.Parse(lines[2]) > 0)
          {
            separator = new char[1]
            {
              ','
            };
            string[] fields = lines[3].Split(separator);
            if (fields != null && 2 < fields.Length)
            {
              versionInfo = new VersionInfo();
              versionInfo.Version = fields[0];
              versionInfo.VersionName = fields[1];
              DateTime versionDate = DateTime.Parse(fields[2]);
              versionInfo.VersionDate = versionDate;
            }
          }
        }
      }
      catch (Exception)
      {
        versionInfo = null;
      }
      return versionInfo;
    }

    /// <summary>
    /// Reply lines after "DownloadUpdateList", "OK" and an item count are tab-separated "index,
    /// key, value" triples, grouped by ascending index. Unknown keys, empty keys or values, and
    /// lines with fewer than three fields are skipped. Any exception empties the list, so callers
    /// see zero items.
    /// </summary>
    private UploadItem[] DownloadUploadList()
    {
      string postData = string.Format("guid={0}", internetInfos.GUID);
      object[] array = new object[7]
      {
        "DownloadUpdateList",
        ProtectorNo,
        RebroBit,
        ShellType,
        EditionType,
        VersionNow.Version,
        VersionNew.Version
      };
      postData += string.Format("&actiontype={0}&protectorNo={1}&rebroBit={2}&shellType={3}&rebroType={4}&versionOld={5}&versionNew={6}", array);
      if (RebroType != "VIEW")
      {
        postData += string.Format("&machineName={0}&userName={1}&accountName={2}", MachineName, UserName, AccountName);
      }
      List<UploadItem> list = new List<UploadItem>();
      try
      {
        string responseText = null;
        if (Request(postData, ref responseText))
        {
          char[] separator = new char[1]
          {
            '\n'
          };
          string[] lines = responseText.Split(separator);
          int itemCount = 0;
          if (2 < lines.Length && lines[0] == "DownloadUpdateList" && lines[1] == "OK")
          {
            itemCount = int.Parse(lines[2]);
          }
          // The line cursor i is shared across items: it starts at the first triple and carries
          // over from one item to the next.
          int i = 3;
          for (int j = 0; j < itemCount; j++)
          {
            UploadItem uploadItem = new UploadItem();
            // Each item first inherits the overall new version, in case its lines carry no
            // "VerNew" key.
            uploadItem.VerNew.Version = VersionNew.Version;
            list.Add(uploadItem);
            for (; i < lines.Length; i++)
            {
              separator = new char[1]
              {
                '\t'
              };
              string[] fields = lines[i].Split(separator);
              if (fields != null && 3 <= fields.Length)
              {
                // A line for a later index ends the current item. Stepping i back undoes the
                // loop's increment, which break skips, so that line is read again under the next
                // j. For example, with lines "0\tFileName\ta" and "1\tFileName\tb", item 0 stops
                // at the second line, and item 1 re-reads the first line, skips it as a lower
                // index, then takes "b".
                if (int.Parse(fields[0]) > j)
                {
                  i--;
                  break;
                }
                if (int.Parse(fields[0]) != j)
                {
                  continue;
                }
                string key = fields[1];
                string value = fields[2];
                if (!string.IsNullOrEmpty(key) && !string.IsNullOrEmpty(value))
                {
                  if (key == "FileName")
                  {
                    uploadItem.FileName = value;
                  }
                  else if (key == "FileByte")
                  {
                    uploadItem.FileByte = double.Parse(value);
                  }
                  else if (key == "VerNew")
                  {
                    uploadItem.VerNew.Version = value;
                  }
                  else if (key == "VerNotCheck")
                  {
                    uploadItem.VerNotCheck = (value.ToUpper() == "TRUE");
                  }
                  else if (key == "InstNotWait")
                  {
                    uploadItem.InstNotWait = (value.ToUpper() == "TRUE");
                  }
                  else if (key == "InstNotCheck")
                  {
                    uploadItem.InstNotCheck = (value.ToUpper() == "TRUE");
                  }
                  else if (key == "InstNotArg")
                  {
                    uploadItem.InstNotArg = (value.ToUpper() == "TRUE");
                  }
                  else if (key == "InstArg")
                  {
                    uploadItem.InstArg = value;
                  }
                  else if (key == "InstRes")
                  {
                    uploadItem.InstRes = value;
                  }
                  else if (key == "DlgClose")
                  {
                    uploadItem.DlgClose = (value.ToUpper() == "TRUE");
                  }
                  else if (key == "DlgMsg")
                  {
                    uploadItem.DlgMsg = value;
                  }
                }
              }
            }
          }
        }
      }
      catch (Exception)
      {
        list.Clear();
      }
      return list.ToArray();
    }

    /// <summary>
    /// Downloads one item to keyItem + ".1." + FileName inside the save folder and returns that
    /// path, or null when the download fails or the resulting path would fall outside
    /// PathSaveFolder.
    /// </summary>
    private string DownloadInstaller(string keyItem, int itemIndex, UploadItem uploadItem)
    {
      string postData = string.Format("guid={0}", internetInfos.GUID);
      object[] array = new object[9]
      {
        "DownloadInstaller",
        ProtectorNo,
        RebroBit,
        ShellType,
        EditionType,
        VersionNow.Version,
        VersionNew.Version,
        itemIndex,
        uploadItem.FileName
      };
      postData += string.Format("&actiontype={0}&protectorNo={1}&rebroBit={2}&shellType={3}&rebroType={4}&versionOld={5}&versionNew={6}&itemIndex={7}&fileName={8}", array);
      if (RebroType != "VIEW")
      {
        postData += string.Format("&machineName={0}&userName={1}&accountName={2}", MachineName, UserName, AccountName);
      }
      string savePath = keyItem + ".1." + uploadItem.FileName;
      // FileName comes from the server; a value with ".." segments or a rooted path can resolve
      // outside the save folder, and such paths are refused before anything is written.
      if (!IsInsideFolder(savePath, PathSaveFolder))
      {
        return null;
      }
      if (RequestFile(postData, savePath))
      {
        return savePath;
      }
      return null;
    }

    private static bool IsInsideFolder(string path, string folder)
    {
      try
      {
        string root = Path.GetFullPath(folder).TrimEnd('\\', '/') + Path.DirectorySeparatorChar;
        return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
      }
      catch (Exception)
      {
        return false;
      }
    }

    /// <summary>
    /// Reports an outcome to the server and ignores the reply. Every version may still be null at
    /// this point, so each is sent as an empty string in that case.
    /// </summary>
    private void SendLog(ERR_CODE errCode)
    {
      string str = errCode.ToString();
      // The raw exit code is attached here, for example "ER10_RES:5". SendLog has to run before
      // GetErrMessage, which rewrites ExistCode with a leading colon.
      if (errCode == ERR_CODE.ER10_RES && !string.IsNullOrEmpty(ExistCode))
      {
        str = str + ":" + ExistCode;
      }
      string versionOld = VersionNow?.Version ?? "";
      string versionNew = VersionNew?.Version ?? "";
      string versionLast = VersionLast?.Version ?? "";
      string postData = string.Format("guid={0}", internetInfos.GUID);
      object[] array = new object[11]
      {
        "SendLog",
        ProtectorNo,
        RebroBit,
        ShellType,
        EditionType,
        versionOld,
        versionNew,
        versionLast,
        str,
        DownLoadItemIndex,
        DownLoadItemCount
      };
      postData += string.Format("&actiontype={0}&protectorNo={1}&rebroBit={2}&shellType={3}&rebroType={4}&versionOld={5}" + "&versionNew={6}&versionLast={7}&errCode={8}&itemIndex={9}&itemCount={10}", array);
      if (RebroType != "VIEW")
      {
        postData += string.Format("&machineName={0}&userName={1}&accountName={2}", MachineName, UserName, AccountName);
      }
      string responseText = null;
      Request(postData, ref responseText);
    }

    /// <summary>
    /// Builds the user message from localized pieces. DLG_CLOSE and values with no case return an
    /// empty string.
    /// </summary>
    private string GetErrMessage(ERR_CODE errCode)
    {
      string result = "";
      switch (errCode)
      {
        case ERR_CODE.SUCCESS:
          result = LanguageText.Update.Message05;
          result += LanguageText.Update.Message06;
          break;
        case ERR_CODE.REBRO_CLOSE:
          result = LanguageText.Update.Message11;
          result += LanguageText.Update.Message08;
          result += LanguageText.Update.Message12;
          result += LanguageText.Update.Message13;
          break;
        case ERR_CODE.ER1_ADMIN:
          result = LanguageText.Update.Message14;
          result += LanguageText.Update.Message15;
          break;
        case ERR_CODE.ER2_VERSION:
          result = LanguageText.Update.Message14;
          result += LanguageText.Update.Message16;
          break;
        case ERR_CODE.ER3_DOWNLOAD:
          result = LanguageText.Update.Message14;
          result += LanguageText.Update.Message17;
          break;
        case ERR_CODE.ER4_RUN:
          result = LanguageText.Update.Message14;
          result += LanguageText.Update.Message18;
          break;
        case ERR_CODE.ER5_TIMEOUT:
          result = LanguageText.Update.Message14;
          result += LanguageText.Update.Message19;
          break;
        case ERR_CODE.ER6_LIST:
          result = LanguageText.Update.Message14;
          result += LanguageText.Update.Message20;
          break;
        case ERR_CODE.ER7_RUNUPDATE:
          result = LanguageText.Update.Message14;
          result += LanguageText.Update.Message21;
          result += LanguageText.Update.Message22;
          break;
        case ERR_CODE.ER8_NULLUPDATE:
          result = LanguageText.Update.Message14;
          result += LanguageText.Update.Message24;
          break;
        case ERR_CODE.ER9_VERSIONNULL:
          result = LanguageText.Update.Message14;
          result += LanguageText.Update.Message26;
          break;
        case ERR_CODE.ER10_RES:
          result = LanguageText.Update.Message14;
          // "1618" gets its own pair of messages; any other code is shown in brackets, for example
          // "[ER10:5]", or "[ER10]" when no code was read.
          if (ExistCode == "1618")
          {
            result = result + LanguageText.Update.Message27 + LanguageText.Update.Message28;
          }
          else
          {
            if (!string.IsNullOrEmpty(ExistCode))
            {
              // This changes the field itself, so a second call would add another colon.
              ExistCode = ":" + ExistCode;
            }
            result = result + "[ER10" + ExistCode + "]" + LanguageText.Update.Message29;
          }
          break;
        case ERR_CODE.ER11_INI:
          result = LanguageText.Update.Message14;
          result += LanguageText.Update.Message30;
          break;
      }
      return result;
    }

    /// <summary>
    /// Tries each candidate URL with a ConnectionCheck request. Request reads the ServerUrl field,
    /// so it is set inside the loop before each try. A success reply stops the search at once. A
    /// full reply is remembered but the search goes on, so a later server that succeeds wins. If no
    /// server answers, ServerUrl falls back to the first candidate with CommunicationSuccess false.
    /// </summary>
    private void SetServerUrl()
    {
      CommunicationSuccess = false;
      string serverUrl = urls[0];
      foreach (string current in urls)
      {
        ServerUrl = current;
        string postData = string.Format("actiontype={0}&rebroBit={1}&shellType={2}&rebroType={3}", "ConnectionCheck", RebroBit, ShellType, EditionType);
        string responseText = null;
        if (Request(postData, ref responseText))
        {
          if (responseText == "ConnectionSucsess")
          {
            CommunicationSuccess = true;
            serverUrl = current;
            serverFull = false;
            break;
          }
          if (responseText == "ConnectionServerFull")
          {
            CommunicationSuccess = true;
            serverUrl = current;
            serverFull = true;
          }
        }
      }
      ServerUrl = serverUrl;
    }

    /// <summary>
    /// Lays out the form for the current mode and state: visible buttons, the version panel, the
    /// help page, and the line about an earlier postponement. It depends on IsNeedShowDialog having
    /// set NotifyMode, ExistNewFile and VersionNew first.
    /// </summary>
    private void SetDialogForm()
    {
      if (NotifyMode)
      {
        buttonNotify.Visible = true;
        buttonUpload.Visible = false;
        splitContainerUpdate.Panel2Collapsed = true;
      }
      else
      {
        buttonNotify.Visible = false;
        buttonUpload.Visible = true;
        buttonUpload.Enabled = ExistNewFile;
        // The version panel and upload button appear only when a newer version exists.
        splitContainerUpdate.Panel2Collapsed = !ExistNewFile;
        if (ExistNewFile)
        {
          labelOld.Text = "・" + VersionNow.VersionName;
          labelNew.Text = "・" + VersionNew.VersionName;
        }
      }
      string text = null;
      if (CommunicationSuccess)
      {
        text = ServerUrl + "update_html/";
        if (ExistNewFile)
        {
          text += VersionNew.Version;
        }
        else
        {
          text += VersionNow.Version;
        }
        text = text + "/[" + ShellType + "][" + RebroBit + "]/";
        text += VersionNow.Version + ".htm";
        webBrowser1.Url = new Uri(text, UriKind.Absolute);
      }
      else
      {
        // When no server responded, a local page from the startup folder is shown instead.
        webBrowser1.Url = new Uri(Application.StartupPath + "\\CommunicationErr.htm", UriKind.Absolute);
      }
      text = "";
      string flugValue = "";
      string flugDate = "";
      // The earlier choice is read from the history file; the label's panel is collapsed when the
      // saved type is none of the four known values.
      GetUpdateFileFlug(PathUpdateFile, ref text, ref flugValue, ref flugDate);
      labelUpdateBefore.Text = "";
      switch (text)
      {
        case "Day":
          labelUpdateBefore.Text = string.Format(LanguageText.Update.Format01, flugDate);
          break;
        case "Week":
          labelUpdateBefore.Text = string.Format(LanguageText.Update.Format02, flugDate);
          break;
        case "New":
          labelUpdateBefore.Text = string.Format(LanguageText.Update.Format03, flugDate);
          break;
        case "NOTIFY":
          labelUpdateBefore.Text = string.Format(LanguageText.Update.Format04, flugDate);
          break;
      }
      splitContainerBfMsg.Panel2Collapsed = string.IsNullOrEmpty(labelUpdateBefore.Text);
    }

    /// <summary>
    /// After a plain update dialog closes without OK, and only when it was not opened from the
    /// start menu, this asks when to remind the user and saves that choice.
    /// </summary>
    private void FormClosedUpdate()
    {
      if (!StartMenu && ExistNewFile && DialogResult != DialogResult.OK)
      {
        NextDateDialog nextDateDialog = new NextDateDialog();
        nextDateDialog.VersionNew = VersionNew.Version;
        nextDateDialog.Text = Text;
        if (nextDateDialog.ShowDialog(this) == DialogResult.OK)
        {
          SaveHistoryFile(PathUpdateFile, VersionNew, nextDateDialog.NextType, nextDateDialog.NextValue);
        }
      }
    }

    private void FormClosedNotify()
    {
      // Once a notice item has been opened, a NOTIFY entry is saved so that IsNeedShowDialog hides
      // this notice next time. Otherwise the user is asked when to be reminded, as in the plain
      // update case.
      if (OpenedNotify)
      {
        SaveHistoryFile(PathUpdateFile, VersionNew, "NOTIFY", VersionNew.VersionName);
      }
      else if (!StartMenu && DialogResult != DialogResult.OK)
      {
        NextDateDialog nextDateDialog = new NextDateDialog();
        nextDateDialog.VersionNew = VersionNew.Version;
        nextDateDialog.Text = Text;
        if (nextDateDialog.ShowDialog(this) == DialogResult.OK)
        {
          SaveHistoryFile(PathUpdateFile, VersionNew, nextDateDialog.NextType, nextDateDialog.NextValue);
        }
      }
    }

    /// <summary>
    /// Overwrites the history file with one comma-separated line: version, name, date, type, value,
    /// then the current time in the localized date format. Write errors are ignored.
    /// </summary>
    private static void SaveHistoryFile(string pathUpdateFile, VersionInfo versionNew, string nextType, string nextValue)
    {
      StreamWriter streamWriter = null;
      try
      {
        streamWriter = new StreamWriter(pathUpdateFile, append: false, Encoding.UTF8);
        string str = ",";
        streamWriter.WriteLine(versionNew.Version + str + versionNew.VersionName + str + versionNew.VersionDate + str + nextType + str + nextValue + str + DateTime.Now.ToString(LanguageText.Common.Date01));
      }
      catch (Exception)
      {
      }
      if (streamWriter != null)
      {
        streamWriter.Close();
      }
    }

    /// <summary>
    /// Reads the history file written by SaveHistoryFile. The last non-empty line with at least six
    /// fields wins, and the ref values change only when such a line is parsed. It returns true when
    /// a line was parsed; a missing file or a parse error returns false.
    /// </summary>
    private static bool GetUpdateFileFlug(string pathUpdateFile, ref string flugType, ref string flugValue, ref string flugDate)
    {
      VersionInfo versionInfo = null;
      StreamReader streamReader = null;
      try
      {
        if (File.Exists(pathUpdateFile))
        {
          streamReader = new StreamReader(pathUpdateFile, Encoding.UTF8);
          string line = null;
          while (true)
          {
            line = streamReader.ReadLine();
            if (line == null)
            {
              break;
            }
            if (!string.IsNullOrEmpty(line))
            {
              char[] separator = new char[1]
              {
                ','
              };
              string[] fields = line.Split(separator);
              if (5 < fields.Length)
              {
                versionInfo = new VersionInfo();
                versionInfo.Version = fields[0];
                versionInfo.VersionName = fields[1];
                DateTime versionDate = DateTime.Parse(fields[2]);
                versionInfo.VersionDate = versionDate;
                flugType = fields[3];
                flugValue = fields[4];
                flugDate = fields[5];
              }
            }
          }
        }
      }
      catch (Exception)
      {
        versionInfo = null;
      }
      finally
      {
        if (streamReader != null)
        {
          streamReader.Close();
        }
      }
      return versionInfo != null;
    }

    private bool IsNewVersion(VersionInfo versionNow, VersionInfo versionNew)
    {
      bool result = false;
      if (versionNow != null && versionNew != null)
      {
        int version = versionNow.Version1;
        int version2 = versionNew.Version1;
        if (version < version2 || (version == version2 && versionNow.Version2 < versionNew.Version2) || (version == version2 && versionNow.Version2 == versionNew.Version2 && versionNow.Version3 < versionNew.Version3) || (version == version2 && versionNow.Version2 == versionNew.Version2 && versionNow.Version3 == versionNew.Version3 && versionNow.Version4 < versionNew.Version4))
        {
          result = true;
        }
      }
      return result;
    }

    /// <summary>
    /// Runs the whole install: fetch the item list, start the helper, then for each item download
    /// it, hand it over through marker files, and wait for the helper's result. The folder and its
    /// files are removed only after every item succeeds. ER6_LIST is returned when the list is
    /// empty.
    /// </summary>
    private ERR_CODE ProcInstall()
    {
      // Leftover files from an earlier attempt for this version are removed, so old marker files
      // cannot be taken as fresh results.
      DeleteFile(allFile: false);
      UploadItem[] uploadItems = DownloadUploadList();
      if (uploadItems != null && uploadItems.Length != 0)
      {
        string fileName = Application.StartupPath + "\\RebroUpdate.exe";
        string path = PathSaveFolder + "\\" + VersionNew.Version;
        Process process = null;
        try
        {
          string arguments = $"\"{path}\" \"{uploadItems.Length}\"";
          process = Process.Start(fileName, arguments);
        }
        catch (Exception)
        {
          process = null;
        }
        if (process == null)
        {
          return ERR_CODE.ER7_RUNUPDATE;
        }
        bool notAdmin = false;
        // Waits until the helper exits or creates the ".admin" marker. A ".user" marker means it
        // is running without administrator rights: the handle is released, only the handle and not
        // the process, and ER1_ADMIN is returned.
        while (!process.HasExited && !File.Exists(path + ".admin"))
        {
          if (File.Exists(path + ".user"))
          {
            notAdmin = true;
            process.Close();
            process = null;
          }
          Thread.Sleep(100);
          if (process == null)
          {
            break;
          }
        }
        if (notAdmin)
        {
          return ERR_CODE.ER1_ADMIN;
        }
        DownLoadItemCount = uploadItems.Length;
        DownLoadItemIndex = 0;
        while (DownLoadItemIndex < DownLoadItemCount)
        {
          // A helper that exited early, including one that left during the admin wait without
          // writing a marker, ends the run with ER8_NULLUPDATE.
          if (process == null || process.HasExited)
          {
            return ERR_CODE.ER8_NULLUPDATE;
          }
          string keyItem = path + "[" + DownLoadItemIndex + "]";
          int downLoadItemIndex = DownLoadItemIndex;
          UploadItem uploadItem = uploadItems[downLoadItemIndex];
          labelMsg.Text = LanguageText.Update.Text02 + "(" + (downLoadItemIndex + 1) + "/" + uploadItems.Length + ")";
          string installerPath = DownloadInstaller(keyItem, DownLoadItemIndex, uploadItem);
          if (string.IsNullOrEmpty(installerPath) || !File.Exists(installerPath))
          {
            // An empty ".2.dlerr" file tells the helper that the download failed before the error
            // is returned.
            WriteFile(keyItem + ".2.dlerr", new string[0]);
            return ERR_CODE.ER3_DOWNLOAD;
          }
          labelMsg.Text = LanguageText.Update.Text03 + "(" + (DownLoadItemIndex + 1) + "/" + uploadItems.Length + ")";
          string[] line = new string[7]
          {
            "FileName\t" + uploadItem.FileName,
            "InstNotWait\t" + uploadItem.InstNotWait,
            "InstNotCheck\t" + uploadItem.InstNotCheck,
            "InstNotArg\t" + uploadItem.InstNotArg,
            "InstArg\t" + uploadItem.InstArg,
            "InstRes\t" + uploadItem.InstRes,
            "DlgClose\t" + uploadItem.DlgClose
          };
          WriteFile(keyItem + ".3.ini", line);
          line = new string[0];
          // The settings file is written before the ".2.dlsuc" marker, so it already exists when
          // the helper sees that the download succeeded.
          WriteFile(keyItem + ".2.dlsuc", line);
          // Polls for the helper's result while keeping the UI responsive. Any error marker
          // returns its matching code at once, and the loop also ends if the helper exits.
          while (!process.HasExited && !File.Exists(keyItem + ".4.runsuc"))
          {
            if (File.Exists(keyItem + ".4.runerr"))
            {
              return ERR_CODE.ER4_RUN;
            }
            if (File.Exists(keyItem + ".4.reserr"))
            {
              try
              {
                StreamReader streamReader = new StreamReader(keyItem + ".4.existcode", Encoding.UTF8);
                ExistCode = streamReader.ReadToEnd().Trim();
                streamReader.Close();
              }
              catch (Exception)
              {
              }
              return ERR_CODE.ER10_RES;
            }
            if (File.Exists(keyItem + ".4.inierr"))
            {
              return ERR_CODE.ER11_INI;
            }
            if (File.Exists(keyItem + ".4.timeout"))
            {
              return ERR_CODE.ER5_TIMEOUT;
            }
            Application.DoEvents();
          }
          // For a DlgClose item the error markers are checked once more after the wait, since the
          // loop may have ended because the helper exited.
          if (uploadItem.DlgClose)
          {
            if (File.Exists(keyItem + ".4.runerr"))
            {
              return ERR_CODE.ER4_RUN;
            }
            if (File.Exists(keyItem + ".4.reserr"))
            {
              return ERR_CODE.ER10_RES;
            }
            if (File.Exists(keyItem + ".4.inierr"))
            {
              return ERR_CODE.ER11_INI;
            }
            if (File.Exists(keyItem + ".4.timeout"))
            {
              return ERR_CODE.ER5_TIMEOUT;
            }
            return ERR_CODE.DLG_CLOSE;
          }
          // After each checked item, the executable's file version must match the item's expected
          // version, compared in the normalized two-digit form. A mismatch returns ER2_VERSION and
          // an unreadable file returns ER9_VERSIONNULL.
          if (!uploadItem.VerNotCheck)
          {
            try
            {
              FileVersionInfo versionInfo = FileVersionInfo.GetVersionInfo(PathRebro);
              VersionLast = new VersionInfo();
              VersionLast.Version1 = versionInfo.FileMajorPart;
              VersionLast.Version2 = versionInfo.FileMinorPart;
              VersionLast.Version3 = versionInfo.FileBuildPart;
              VersionLast.Version4 = versionInfo.FilePrivatePart;
              VersionLast.VersionName = versionInfo.ProductVersion;
              if (VersionLast.Version != uploadItem.VerNew.Version)
              {
                return ERR_CODE.ER2_VERSION;
              }
            }
            catch (Exception)
            {
              return ERR_CODE.ER9_VERSIONNULL;
            }
          }
          DownLoadItemIndex++;
        }
        if (process != null)
        {
          process.Close();
        }
        // All files go first because Directory.Delete without recursion only removes an empty
        // folder; any failure there is ignored.
        DeleteFile(allFile: true);
        try
        {
          Directory.Delete(PathSaveFolder);
        }
        catch (Exception)
        {
        }
        return ERR_CODE.SUCCESS;
      }
      return ERR_CODE.ER6_LIST;
    }

    /// <summary>
    /// Overwrites file with one line per entry; an empty array gives an empty marker file. Errors
    /// are ignored.
    /// </summary>
    private void WriteFile(string file, params string[] line)
    {
      StreamWriter streamWriter = null;
      try
      {
        streamWriter = new StreamWriter(file, append: false, Encoding.UTF8);
        for (int i = 0; line != null && i < line.Length; i++)
        {
          streamWriter.WriteLine(line[i]);
        }
      }
      catch (Exception)
      {
      }
      if (streamWriter != null)
      {
        streamWriter.Close();
      }
    }

    /// <summary>
    /// Does nothing while VersionNew is null. Otherwise it deletes either every file in the save
    /// folder or only those whose names start with the new version string, which covers the markers
    /// and downloads of that version. Files that cannot be deleted are skipped.
    /// </summary>
    private void DeleteFile(bool allFile)
    {
      VersionInfo versionInfo = VersionNew;
      if (versionInfo != null)
      {
        string[] files = Directory.GetFiles(PathSaveFolder, "*");
        if (!allFile)
        {
          files = Directory.GetFiles(PathSaveFolder, versionInfo.Version + "*");
        }
        string[] array = files;
        foreach (string path in array)
        {
          try
          {
            File.Delete(path);
          }
          catch (Exception)
          {
          }
        }
      }
    }

    /// <summary>
    /// Refreshes VersionNew, ExistNewFile and NotifyMode from the server, then decides whether the
    /// dialog should appear. Start-menu launches always show it. Other launches need a newer
    /// version and no saved choice that is still in effect. Any exception also shows the dialog.
    /// </summary>
    internal bool IsNeedShowDialog()
    {
      try
      {
        VersionInfo versionNew = DownloadNewVersion();
        VersionNew = versionNew;
        ExistNewFile = IsNewVersion(VersionNow, versionNew);
        if (VersionNew != null)
        {
          // Assigns and tests at once. The notify save folder has a different name from the plain
          // one, so it is created here.
          if (NotifyMode = VersionNew.VersionName.Contains("NOTIFY"))
          {
            if (!Directory.Exists(PathSaveFolder))
            {
              Directory.CreateDirectory(PathSaveFolder);
            }
            Text = "Notice";
          }
        }
        else
        {
          NotifyMode = false;
        }
        if (StartMenu)
        {
          return true;
        }
        if (!ExistNewFile)
        {
          return false;
        }
        string flugType = "";
        string flugValue = "";
        string flugDate = "";
        GetUpdateFileFlug(PathUpdateFile, ref flugType, ref flugValue, ref flugDate);
        // A "Day" choice saved on day D hides the dialog until D+1; a "Week" choice below hides it
        // until D+7. Only calendar dates are compared.
        if (flugType == "Day")
        {
          DateTime date = DateTime.Parse(flugValue).AddDays(1.0).Date;
          if (DateTime.Now.Date < date)
          {
            return false;
          }
        }
        if (flugType == "Week")
        {
          DateTime date = DateTime.Parse(flugValue).AddDays(7.0).Date;
          if (DateTime.Now.Date < date)
          {
            return false;
          }
        }
        if (NotifyMode && flugType == "NOTIFY")
        {
          return false;
        }
        if (flugType == "New")
        {
          VersionInfo versionNow = new VersionInfo
          {
            Version = flugValue
          };
          if (!IsNewVersion(versionNow, VersionNew))
          {
            return false;
          }
        }
        return true;
      }
      catch (Exception)
      {
      }
      return true;
    }

    /// <summary>
    /// After the network settings change, the server choice, the version check and the layout are
    /// all redone in that order; the show/hide result is ignored because the dialog is already
    /// open.
    /// </summary>
    private void buttonSetting_Click(object sender, EventArgs e)
    {
      InternetDialog internetDialog = new InternetDialog();
      internetDialog.InternetInfos = internetInfos;
      if (internetDialog.ShowDialog(this) == DialogResult.OK)
      {
        SetServerUrl();
        IsNeedShowDialog();
        SetDialogForm();
      }
    }

    /// <summary>
    /// Runs the install from the UI thread: refuses when the server is full, asks running instances
    /// to close, installs, reports, then restores the buttons and shows the outcome.
    /// </summary>
    private void buttonUpload_Click(object sender, EventArgs e)
    {
      if (serverFull)
      {
        MessageBox.Show(this, LanguageText.Update.Message02, "Rebro Update");
        return;
      }
      TopMost = false;
      buttonUpload.Enabled = false;
      buttonCancel.Enabled = false;
      buttonSetting.Enabled = false;
      labelMsg.Text = LanguageText.Update.Text05;
      MessageBox.Show(this, LanguageText.Update.Message04, "Rebro Update");
      List<Process> list = new List<Process>();
      // LDK covers four executable names; every other type closes only "Rebro" plus its type name.
      if (RebroType == "LDK")
      {
        list.AddRange(Process.GetProcessesByName("Rebro"));
        list.AddRange(Process.GetProcessesByName("Rebro-E"));
        list.AddRange(Process.GetProcessesByName("Rebro-A"));
        list.AddRange(Process.GetProcessesByName("Rebro-D"));
      }
      else
      {
        list.AddRange(Process.GetProcessesByName("Rebro" + RebroType));
      }
      labelMsg.Visible = true;
      pictureBoxArrow1_.Visible = true;
      pictureBoxArrow1.Visible = false;
      bool closed = true;
      try
      {
        foreach (Process process in list)
        {
          process.CloseMainWindow();
        }
      }
      catch (Exception)
      {
        closed = false;
      }
      try
      {
        foreach (Process process in list)
        {
          // Each instance gets up to 5000 ms to exit after its close request. One that stays open
          // stops the loop and gives REBRO_CLOSE, in which case nothing is installed and no log is
          // sent.
          if (!process.HasExited && !process.WaitForExit(5000))
          {
            closed = false;
            break;
          }
          process.Close();
        }
      }
      catch (Exception)
      {
        closed = false;
      }
      ERR_CODE errCode;
      if (closed)
      {
        errCode = ProcInstall();
        // Reads the executable's version again so that the log carries the version actually
        // present after the run, whatever the result.
        try
        {
          FileVersionInfo versionInfo = FileVersionInfo.GetVersionInfo(PathRebro);
          VersionLast = new VersionInfo();
          VersionLast.Version1 = versionInfo.FileMajorPart;
          VersionLast.Version2 = versionInfo.FileMinorPart;
          VersionLast.Version3 = versionInfo.FileBuildPart;
          VersionLast.Version4 = versionInfo.FilePrivatePart;
          VersionLast.VersionName = versionInfo.ProductVersion;
        }
        catch (Exception)
        {
        }
        SendLog(errCode);
      }
      else
      {
        errCode = ERR_CODE.REBRO_CLOSE;
      }
      buttonUpload.Enabled = true;
      buttonCancel.Enabled = true;
      buttonSetting.Enabled = true;
      pictureBoxArrow1_.Visible = false;
      pictureBoxArrow1.Visible = true;
      labelMsg.Visible = false;
      // DLG_CLOSE closes the dialog without any message box.
      if (errCode == ERR_CODE.DLG_CLOSE)
      {
        Close();
        return;
      }
      MessageBox.Show(this, GetErrMessage(errCode), "Rebro Update");
      // After success the program is started again: through the launcher for LDK, or by the
      // executable read at startup. Nothing starts if that file is missing.
      if (errCode == ERR_CODE.SUCCESS)
      {
        string launchPath;
        if (RebroType == "LDK")
        {
          launchPath = Application.StartupPath + "\\RebroLauncher.exe";
        }
        else
        {
          launchPath = PathRebro;
        }
        if (File.Exists(launchPath))
        {
          Process.Start(launchPath);
        }
        Close();
      }
    }

    /// <summary>
    /// In notify mode the list items are notices: each FileName is started as a process, and a
    /// failure shows its message and continues with the next one. The dialog closes in every case.
    /// </summary>
    private void buttonNotify_Click(object sender, EventArgs e)
    {
      UploadItem[] array = DownloadUploadList();
      if (array != null && array.Length != 0)
      {
        for (int i = 0; i < array.Length; i++)
        {
          try
          {
            string fileName = array[i].FileName;
            new Process
            {
              StartInfo = new ProcessStartInfo
              {
                FileName = fileName
              }
            }.Start();
            OpenedNotify = true;
          }
          catch (Exception ex)
          {
            MessageBox.Show(this, ex.Message, "Notice");
          }
        }
        Close();
      }
      else
      {
        MessageBox.Show(this, GetErrMessage(ERR_CODE.ER6_LIST), "Notice");
        Close();
      }
    }

    private void buttonCancel_Click(object sender, EventArgs e)
    {
      Close();
    }

    private void UpdateDialog_Load(object sender, EventArgs e)
    {
      Text = "Rebro Update";
      if (NotifyMode)
      {
        Text = "Notice";
      }
      // Start-menu launches keep the normal z-order; other launches stay on top of other windows.
      TopMost = !StartMenu;
      SetDialogForm();
    }

    private void UpdateDialog_FormClosed(object sender, FormClosedEventArgs e)
    {
      if (NotifyMode)
      {
        FormClosedNotify();
      }
      else
      {
        FormClosedUpdate();
      }
    }

    /// <summary>
    /// Blocks new browser windows from the embedded page and hands the browser's current status
    /// text to Process.Start instead; any failure is ignored.
    /// </summary>
    private void WebBrowser1_NewWindow(object sender, CancelEventArgs e)
    {
      e.Cancel = true;
      try
      {
        Process.Start(webBrowser1.StatusText);
      }
      catch (Exception)
      {
      }
    }

    /// <summary>
    /// For managed disposal the designer components are released first, and the base form is
    /// disposed even if that throws.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        try
        {
          DisposeComponents();
        }
        finally
        {
          base.Dispose(true);
        }
      }
      else
      {
        base.Dispose(false);
      }
    }
  }
}
