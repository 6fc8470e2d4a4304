using System.Windows.Forms;

namespace RebroUp
{
  partial class InternetDialog : Form
  {
    private System.Windows.Forms.CheckBox checkBoxProxy;

    private System.Windows.Forms.RadioButton radioButtonSystem;

    private System.Windows.Forms.RadioButton radioButtonAddress;

    private System.Windows.Forms.Label labelAddress;

    private System.Windows.Forms.TextBox textBoxAddress;

    private System.Windows.Forms.Label labelPort;

    private System.Windows.Forms.TextBox textBoxPort;

    private System.Windows.Forms.Label labelUserName;

    private System.Windows.Forms.TextBox textBoxUserName;

    private System.Windows.Forms.Label labelUserPswd;

    private System.Windows.Forms.TextBox textBoxUserPswd;

    private System.Windows.Forms.RadioButton radioButtonScript;

    private System.Windows.Forms.TextBox textBoxScript;

    private System.Windows.Forms.Button buttonOK;

    private System.Windows.Forms.Button buttonCancel;

    private void InitializeComponent()
    {
      this.checkBoxProxy = new System.Windows.Forms.CheckBox();
      this.radioButtonSystem = new System.Windows.Forms.RadioButton();
      this.radioButtonAddress = new System.Windows.Forms.RadioButton();
      this.labelAddress = new System.Windows.Forms.Label();
      this.textBoxAddress = new System.Windows.Forms.TextBox();
      this.labelPort = new System.Windows.Forms.Label();
      this.textBoxPort = new System.Windows.Forms.TextBox();
      this.labelUserName = new System.Windows.Forms.Label();
      this.textBoxUserName = new System.Windows.Forms.TextBox();
      this.labelUserPswd = new System.Windows.Forms.Label();
      this.textBoxUserPswd = new System.Windows.Forms.TextBox();
      this.radioButtonScript = new System.Windows.Forms.RadioButton();
      this.textBoxScript = new System.Windows.Forms.TextBox();
      this.buttonOK = new System.Windows.Forms.Button();
      this.buttonCancel = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // checkBoxProxy
      // 
      this.checkBoxProxy.AutoSize = true;
      this.checkBoxProxy.Location = new System.Drawing.Point(12, 12);
      this.checkBoxProxy.Name = "checkBoxProxy";
      this.checkBoxProxy.Text = "Use a proxy server";
      // 
      // radioButtonSystem
      // 
      this.radioButtonSystem.AutoSize = true;
      this.radioButtonSystem.Location = new System.Drawing.Point(30, 38);
      this.radioButtonSystem.Name = "radioButtonSystem";
      this.radioButtonSystem.Text = "Use the system's proxy settings";
      // 
      // radioButtonAddress
      // 
      this.radioButtonAddress.AutoSize = true;
      this.radioButtonAddress.Location = new System.Drawing.Point(30, 62);
      this.radioButtonAddress.Name = "radioButtonAddress";
      this.radioButtonAddress.Text = "Use this proxy server:";
      // 
      // labelAddress
      // 
      this.labelAddress.AutoSize = true;
      this.labelAddress.Location = new System.Drawing.Point(48, 90);
      this.labelAddress.Name = "labelAddress";
      this.labelAddress.Text = "Address";
      // 
      // textBoxAddress
      // 
      this.textBoxAddress.Location = new System.Drawing.Point(130, 87);
      this.textBoxAddress.Name = "textBoxAddress";
      this.textBoxAddress.Size = new System.Drawing.Size(200, 20);
      // 
      // labelPort
      // 
      this.labelPort.AutoSize = true;
      this.labelPort.Location = new System.Drawing.Point(340, 90);
      this.labelPort.Name = "labelPort";
      this.labelPort.Text = "Port";
      // 
      // textBoxPort
      // 
      this.textBoxPort.Location = new System.Drawing.Point(376, 87);
      this.textBoxPort.Name = "textBoxPort";
      this.textBoxPort.Size = new System.Drawing.Size(60, 20);
      // 
      // labelUserName
      // 
      this.labelUserName.AutoSize = true;
      this.labelUserName.Location = new System.Drawing.Point(48, 116);
      this.labelUserName.Name = "labelUserName";
      this.labelUserName.Text = "User name";
      // 
      // textBoxUserName
      // 
      this.textBoxUserName.Location = new System.Drawing.Point(130, 113);
      this.textBoxUserName.Name = "textBoxUserName";
      this.textBoxUserName.Size = new System.Drawing.Size(200, 20);
      // 
      // labelUserPswd
      // 
      this.labelUserPswd.AutoSize = true;
      this.labelUserPswd.Location = new System.Drawing.Point(48, 142);
      this.labelUserPswd.Name = "labelUserPswd";
      this.labelUserPswd.Text = "Password";
      // 
      // textBoxUserPswd
      // 
      this.textBoxUserPswd.Location = new System.Drawing.Point(130, 139);
      this.textBoxUserPswd.Name = "textBoxUserPswd";
      this.textBoxUserPswd.Size = new System.Drawing.Size(200, 20);
      this.textBoxUserPswd.UseSystemPasswordChar = true;
      // 
      // radioButtonScript
      // 
      this.radioButtonScript.AutoSize = true;
      this.radioButtonScript.Location = new System.Drawing.Point(30, 168);
      this.radioButtonScript.Name = "radioButtonScript";
      this.radioButtonScript.Text = "Use an automatic configuration script:";
      // 
      // textBoxScript
      // 
      this.textBoxScript.Location = new System.Drawing.Point(48, 192);
      this.textBoxScript.Name = "textBoxScript";
      this.textBoxScript.Size = new System.Drawing.Size(388, 20);
      // 
      // buttonOK
      // 
      this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.buttonOK.Location = new System.Drawing.Point(250, 228);
      this.buttonOK.Name = "buttonOK";
      this.buttonOK.Size = new System.Drawing.Size(90, 25);
      this.buttonOK.Text = "OK";
      this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
      // 
      // buttonCancel
      // 
      this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.buttonCancel.Location = new System.Drawing.Point(346, 228);
      this.buttonCancel.Name = "buttonCancel";
      this.buttonCancel.Size = new System.Drawing.Size(90, 25);
      this.buttonCancel.Text = "Cancel";
      // 
      // InternetDialog
      // 
      this.AcceptButton = this.buttonOK;
      this.CancelButton = this.buttonCancel;
      this.ClientSize = new System.Drawing.Size(448, 265);
      this.Controls.Add(this.checkBoxProxy);
      this.Controls.Add(this.radioButtonSystem);
      this.Controls.Add(this.radioButtonAddress);
      this.Controls.Add(this.labelAddress);
      this.Controls.Add(this.textBoxAddress);
      this.Controls.Add(this.labelPort);
      this.Controls.Add(this.textBoxPort);
      this.Controls.Add(this.labelUserName);
      this.Controls.Add(this.textBoxUserName);
      this.Controls.Add(this.labelUserPswd);
      this.Controls.Add(this.textBoxUserPswd);
      this.Controls.Add(this.radioButtonScript);
      this.Controls.Add(this.textBoxScript);
      this.Controls.Add(this.buttonOK);
      this.Controls.Add(this.buttonCancel);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "InternetDialog";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Internet settings";
      this.TopMost = true;
      this.Load += new System.EventHandler(this.InternetDialog_Load);
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
