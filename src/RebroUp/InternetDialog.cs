/*
 * Edits the proxy settings held in InternetInfos: the Load handler copies them into the controls,
 * and the OK handler copies them back and saves them. InternetInfos must be assigned before the
 * dialog is shown, because Load reads it without a null check.
 */
using System;
using System.Windows.Forms;

namespace RebroUp
{
  public partial class InternetDialog : Form
  {
    public InternetInfos InternetInfos;

    public InternetDialog()
    {
      InitializeComponent();
      LanguageText.SetupDefaultFont(this);
    }

    private void InternetDialog_Load(object sender, EventArgs e)
    {
      checkBoxProxy.Checked = InternetInfos.IsProxy;
      radioButtonSystem.Checked = (InternetInfos.ProxyType == "0");
      radioButtonScript.Checked = (InternetInfos.ProxyType == "2");
      // Any ProxyType other than "0" or "2", null included, selects the address option, and the OK
      // handler then writes it back as "1".
      radioButtonAddress.Checked = !radioButtonSystem.Checked && !radioButtonScript.Checked;
      textBoxAddress.Text = InternetInfos.ProxyAddress;
      textBoxPort.Text = InternetInfos.ProxyPort;
      textBoxUserName.Text = InternetInfos.ProxyUserName;
      textBoxUserPswd.Text = InternetInfos.ProxyUserPswd;
      textBoxScript.Text = InternetInfos.ProxyScript;
    }

    private void buttonOK_Click(object sender, EventArgs e)
    {
      InternetInfos.IsProxy = checkBoxProxy.Checked;
      InternetInfos.ProxyType = radioButtonSystem.Checked ? "0" : (radioButtonScript.Checked ? "2" : "1");
      InternetInfos.ProxyAddress = textBoxAddress.Text;
      InternetInfos.ProxyPort = textBoxPort.Text;
      InternetInfos.ProxyUserName = textBoxUserName.Text;
      InternetInfos.ProxyUserPswd = textBoxUserPswd.Text;
      InternetInfos.ProxyScript = textBoxScript.Text;
      // Cancel never reaches this handler, so InternetInfos and its saved copy stay as they were;
      // OK closes the dialog through its DialogResult after this returns.
      InternetInfos.Save();
    }
  }
}
