/*
 * Checks that proxy settings chosen in InternetDialog are written to InternetInfos.txt in the save
 * folder and used for later requests to the update server. Each test starts a loopback fake proxy
 * that records request lines and answers every request with the connection-check success text. It
 * then points the program at a server URL under the .test domain, which does not resolve, and
 * drives the windows through Harness.Run. The expected request line carries the absolute server
 * URL, which shows that the request was sent to the proxy.
 */
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace RebroUp.Tests
{
  public class InternetTests
  {
    // A proxy that records each request line and answers the connection check; returns its port.
    static string StartProxy(List<string> requests)
    {
      TcpListener proxy = new TcpListener(IPAddress.Loopback, 0);
      proxy.Start();
      // Background thread so it ends with the test process; the listener is never stopped.
      new Thread(() =>
      {
        while (true)
        {
          using (TcpClient client = proxy.AcceptTcpClient())
          {
            StreamReader reader = new StreamReader(client.GetStream(), Encoding.ASCII);
            // Locked because the list is shared with the thread that runs the assertions.
            lock (requests)
            {
              requests.Add(reader.ReadLine());
            }
            // Skips the headers up to the blank line; any request body is not read.
            while (!string.IsNullOrEmpty(reader.ReadLine()))
            {
            }
            byte[] answer = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 17\r\nConnection: close\r\n\r\nConnectionSucsess");
            client.GetStream().Write(answer, 0, answer.Length);
          }
        }
      }) { IsBackground = true }.Start();
      return ((IPEndPoint)proxy.LocalEndpoint).Port.ToString();
    }

    [Fact]
    public void SettingsKeepTheProxyAndTheReconnectGoesThroughIt()
    {
      List<string> requests = new List<string>();
      string proxyPort = StartProxy(requests);

      // Requests to a loopback address bypass any proxy, so the server is named by a host that only the proxy knows.
      string serverUrl = "http://update-server.test:" + Harness.FreePort() + "/";
      string[] args = Harness.Args("1", "01.00.00.00", Harness.NewFolder(), serverUrl);
      string infos = Path.Combine(args[7], "InternetInfos.txt");
      string before = null;
      string after = null;
      string shownAddress = null;
      // Counts InternetDialog instances: the first one is filled in and saved, the second is only
      // inspected.
      int opened = 0;
      Harness.Run(args, form =>
      {
        if (form is InternetDialog && opened++ == 0)
        {
          Harness.Find<CheckBox>(form, "checkBoxProxy").Checked = true;
          Harness.Find<RadioButton>(form, "radioButtonAddress").Checked = true;
          Harness.Find<TextBox>(form, "textBoxAddress").Text = "127.0.0.1";
          Harness.Find<TextBox>(form, "textBoxPort").Text = proxyPort;
          Harness.Find<TextBox>(form, "textBoxUserName").Text = "user";
          Harness.Find<TextBox>(form, "textBoxUserPswd").Text = "secret";
          // Runs buttonOK_Click, which saves the settings; the button's DialogResult then closes
          // the dialog.
          Harness.Find<Button>(form, "buttonOK").PerformClick();
        }
        else if (form is InternetDialog)
        {
          // The second dialog shows what its Load handler read back, proving the saved values
          // persist.
          shownAddress = Harness.Find<TextBox>(form, "textBoxAddress").Text + ":" + Harness.Find<TextBox>(form, "textBoxPort").Text;
          form.Close();
        }
        else
        {
          before = File.ReadAllText(infos).Replace("\r\n", "\n");
          // PerformClick returns only after the dialog it opens has been answered, so the next
          // read sees what OK saved.
          Harness.Find<Button>(form, "buttonSetting").PerformClick();
          after = File.ReadAllText(infos).Replace("\r\n", "\n");
          Harness.Find<Button>(form, "buttonSetting").PerformClick();
          form.Close();
        }
      }, new List<Form>(), new List<string>());

      Assert.Contains("POST " + serverUrl + "update/update.aspx HTTP/1.1", requests);
      Assert.Equal("127.0.0.1:" + proxyPort, shownAddress);
      // "1" is the ProxyType that buttonOK_Click writes for the address option.
      Assert.Contains("<IsProxy>true\n<ProxyType>1\n<ProxyAddress>127.0.0.1\n<ProxyPort>" + proxyPort + "\n<ProxyUserName>user\n", after);
      Assert.DoesNotContain("secret", after);
      // The password must appear neither as plain text nor as an empty entry, so it has to be
      // stored in some other form.
      Assert.DoesNotContain("<ProxyUserPswd>\n", after);
      // Everything from the GUID entry onward must survive saving the proxy settings unchanged.
      Assert.Contains(before.Substring(before.IndexOf("<GUID>")), after);
    }

    [Fact]
    public void ScriptSettingSendsTheRequestsToTheProxyThatTheScriptNames()
    {
      List<string> requests = new List<string>();
      string proxyPort = StartProxy(requests);
      string serverUrl = "http://update-server.test:" + Harness.FreePort() + "/";
      string[] args = Harness.Args("1", "01.00.00.00", Harness.NewFolder(), serverUrl);
      string script = Path.Combine(args[7], "proxy.pac");
      File.WriteAllText(script, "function FindProxyForURL(url, host) { return dnsDomainIs(host, '.test') ? 'PROXY 127.0.0.1:" + proxyPort + "; DIRECT' : 'DIRECT'; }");
      Harness.Run(args, form =>
      {
        if (form is InternetDialog)
        {
          Harness.Find<CheckBox>(form, "checkBoxProxy").Checked = true;
          Harness.Find<RadioButton>(form, "radioButtonScript").Checked = true;
          // A local path; ScriptWebProxy fetches it with WebClient just as it would fetch a URL.
          Harness.Find<TextBox>(form, "textBoxScript").Text = script;
          Harness.Find<Button>(form, "buttonOK").PerformClick();
        }
        else
        {
          // One settings click is enough here; the request line in the assertion below must have
          // come through the proxy that the script names.
          Harness.Find<Button>(form, "buttonSetting").PerformClick();
          form.Close();
        }
      }, new List<Form>(), new List<string>());

      Assert.Contains("POST " + serverUrl + "update/update.aspx HTTP/1.1", requests);
    }
  }
}
