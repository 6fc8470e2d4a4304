using System.Windows.Forms;

namespace RebroUp
{
  partial class NextDateDialog : Form
  {
    private System.Windows.Forms.Label labelNext;

    private System.Windows.Forms.RadioButton radioButtonDay;

    private System.Windows.Forms.RadioButton radioButtonWeek;

    private System.Windows.Forms.RadioButton radioButtonNew;

    private System.Windows.Forms.Button buttonOK;

    private System.Windows.Forms.Button buttonCancel;

    private void InitializeComponent()
    {
      this.labelNext = new System.Windows.Forms.Label();
      this.radioButtonDay = new System.Windows.Forms.RadioButton();
      this.radioButtonWeek = new System.Windows.Forms.RadioButton();
      this.radioButtonNew = new System.Windows.Forms.RadioButton();
      this.buttonOK = new System.Windows.Forms.Button();
      this.buttonCancel = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // labelNext
      // 
      this.labelNext.AutoSize = true;
      this.labelNext.Location = new System.Drawing.Point(12, 12);
      this.labelNext.Name = "labelNext";
      this.labelNext.Text = "When should the update be notified again?";
      // 
      // radioButtonDay
      // 
      this.radioButtonDay.AutoSize = true;
      this.radioButtonDay.Checked = true;
      this.radioButtonDay.Location = new System.Drawing.Point(24, 40);
      this.radioButtonDay.Name = "radioButtonDay";
      this.radioButtonDay.Text = "Notify again after a day";
      // 
      // radioButtonWeek
      // 
      this.radioButtonWeek.AutoSize = true;
      this.radioButtonWeek.Location = new System.Drawing.Point(24, 66);
      this.radioButtonWeek.Name = "radioButtonWeek";
      this.radioButtonWeek.Text = "Notify again one week later";
      // 
      // radioButtonNew
      // 
      this.radioButtonNew.AutoSize = true;
      this.radioButtonNew.Location = new System.Drawing.Point(24, 92);
      this.radioButtonNew.Name = "radioButtonNew";
      this.radioButtonNew.Text = "Do not notify until new update";
      // 
      // buttonOK
      // 
      this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.buttonOK.Location = new System.Drawing.Point(156, 128);
      this.buttonOK.Name = "buttonOK";
      this.buttonOK.Size = new System.Drawing.Size(90, 25);
      this.buttonOK.Text = "OK";
      this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
      // 
      // buttonCancel
      // 
      this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.buttonCancel.Location = new System.Drawing.Point(252, 128);
      this.buttonCancel.Name = "buttonCancel";
      this.buttonCancel.Size = new System.Drawing.Size(90, 25);
      this.buttonCancel.Text = "Cancel";
      // 
      // NextDateDialog
      // 
      this.AcceptButton = this.buttonOK;
      this.CancelButton = this.buttonCancel;
      this.ClientSize = new System.Drawing.Size(354, 165);
      this.Controls.Add(this.labelNext);
      this.Controls.Add(this.radioButtonDay);
      this.Controls.Add(this.radioButtonWeek);
      this.Controls.Add(this.radioButtonNew);
      this.Controls.Add(this.buttonOK);
      this.Controls.Add(this.buttonCancel);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "NextDateDialog";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.TopMost = true;
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
