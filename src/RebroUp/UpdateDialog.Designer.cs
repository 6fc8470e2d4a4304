using System.Windows.Forms;

namespace RebroUp
{
  partial class UpdateDialog : Form
  {
    private static System.Drawing.Font defaultFont = null;

    static System.Drawing.SizeF autoScaleDimensions;

    private System.Windows.Forms.SplitContainer splitContainer1;

    private System.Windows.Forms.WebBrowser webBrowser1;

    private System.Windows.Forms.Button buttonSetting;

    private System.Windows.Forms.Button buttonCancel;

    private System.Windows.Forms.Button buttonUpload;

    private System.Windows.Forms.PictureBox pictureBox1;

    private System.Windows.Forms.SplitContainer splitContainerUpdate;

    private System.Windows.Forms.Label label1;

    private System.Windows.Forms.Label labelNew;

    private System.Windows.Forms.Label label2;

    private System.Windows.Forms.Label labelOld;

    private System.Windows.Forms.PictureBox pictureBoxArrow1;

    private System.Windows.Forms.PictureBox pictureBoxArrow1_;

    private System.Windows.Forms.Label labelMsg;

    private System.Windows.Forms.SplitContainer splitContainerBfMsg;

    private System.Windows.Forms.Label labelUpdateBefore;

    private System.Windows.Forms.Panel panel1;

    private System.Windows.Forms.Panel panel2;

    private System.Windows.Forms.Button buttonNotify;

    private System.ComponentModel.Container components = null;

    private void DisposeComponents()
    {
      System.ComponentModel.Container container = this.components;
      if (container != null)
      {
        container.Dispose();
      }
    }

    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(UpdateDialog));
      this.splitContainer1 = new System.Windows.Forms.SplitContainer();
      this.splitContainerBfMsg = new System.Windows.Forms.SplitContainer();
      this.splitContainerUpdate = new System.Windows.Forms.SplitContainer();
      this.webBrowser1 = new System.Windows.Forms.WebBrowser();
      this.panel2 = new System.Windows.Forms.Panel();
      this.pictureBoxArrow1 = new System.Windows.Forms.PictureBox();
      this.pictureBoxArrow1_ = new System.Windows.Forms.PictureBox();
      this.labelNew = new System.Windows.Forms.Label();
      this.labelMsg = new System.Windows.Forms.Label();
      this.label2 = new System.Windows.Forms.Label();
      this.pictureBox1 = new System.Windows.Forms.PictureBox();
      this.label1 = new System.Windows.Forms.Label();
      this.labelOld = new System.Windows.Forms.Label();
      this.labelUpdateBefore = new System.Windows.Forms.Label();
      this.panel1 = new System.Windows.Forms.Panel();
      this.buttonUpload = new System.Windows.Forms.Button();
      this.buttonNotify = new System.Windows.Forms.Button();
      this.buttonCancel = new System.Windows.Forms.Button();
      this.buttonSetting = new System.Windows.Forms.Button();
      ((System.ComponentModel.ISupportInitialize)this.splitContainer1).BeginInit();
      this.splitContainer1.Panel1.SuspendLayout();
      this.splitContainer1.Panel2.SuspendLayout();
      this.splitContainer1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)this.splitContainerBfMsg).BeginInit();
      this.splitContainerBfMsg.Panel1.SuspendLayout();
      this.splitContainerBfMsg.Panel2.SuspendLayout();
      this.splitContainerBfMsg.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)this.splitContainerUpdate).BeginInit();
      this.splitContainerUpdate.Panel1.SuspendLayout();
      this.splitContainerUpdate.Panel2.SuspendLayout();
      this.splitContainerUpdate.SuspendLayout();
      this.panel2.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)this.pictureBoxArrow1).BeginInit();
      ((System.ComponentModel.ISupportInitialize)this.pictureBoxArrow1_).BeginInit();
      ((System.ComponentModel.ISupportInitialize)this.pictureBox1).BeginInit();
      this.panel1.SuspendLayout();
      this.SuspendLayout();
      // 
      // splitContainer1
      // 
      componentResourceManager.ApplyResources(this.splitContainer1, "splitContainer1");
      this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
      this.splitContainer1.Name = "splitContainer1";
      // 
      // splitContainer1.Panel1
      // 
      componentResourceManager.ApplyResources(this.splitContainer1.Panel1, "splitContainer1.Panel1");
      this.splitContainer1.Panel1.BackColor = System.Drawing.SystemColors.Control;
      this.splitContainer1.Panel1.Controls.Add(this.splitContainerBfMsg);
      // 
      // splitContainer1.Panel2
      // 
      componentResourceManager.ApplyResources(this.splitContainer1.Panel2, "splitContainer1.Panel2");
      this.splitContainer1.Panel2.Controls.Add(this.panel1);
      // 
      // splitContainerBfMsg
      // 
      componentResourceManager.ApplyResources(this.splitContainerBfMsg, "splitContainerBfMsg");
      this.splitContainerBfMsg.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
      this.splitContainerBfMsg.Name = "splitContainerBfMsg";
      // 
      // splitContainerBfMsg.Panel1
      // 
      componentResourceManager.ApplyResources(this.splitContainerBfMsg.Panel1, "splitContainerBfMsg.Panel1");
      this.splitContainerBfMsg.Panel1.Controls.Add(this.splitContainerUpdate);
      // 
      // splitContainerBfMsg.Panel2
      // 
      componentResourceManager.ApplyResources(this.splitContainerBfMsg.Panel2, "splitContainerBfMsg.Panel2");
      this.splitContainerBfMsg.Panel2.Controls.Add(this.labelUpdateBefore);
      // 
      // splitContainerUpdate
      // 
      componentResourceManager.ApplyResources(this.splitContainerUpdate, "splitContainerUpdate");
      this.splitContainerUpdate.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.splitContainerUpdate.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
      this.splitContainerUpdate.Name = "splitContainerUpdate";
      // 
      // splitContainerUpdate.Panel1
      // 
      componentResourceManager.ApplyResources(this.splitContainerUpdate.Panel1, "splitContainerUpdate.Panel1");
      this.splitContainerUpdate.Panel1.Controls.Add(this.webBrowser1);
      // 
      // splitContainerUpdate.Panel2
      // 
      componentResourceManager.ApplyResources(this.splitContainerUpdate.Panel2, "splitContainerUpdate.Panel2");
      this.splitContainerUpdate.Panel2.Controls.Add(this.panel2);
      // 
      // webBrowser1
      // 
      componentResourceManager.ApplyResources(this.webBrowser1, "webBrowser1");
      this.webBrowser1.Name = "webBrowser1";
      this.webBrowser1.Url = new System.Uri("https://main.update-server.example/update_html", System.UriKind.Absolute);
      this.webBrowser1.NewWindow += new System.ComponentModel.CancelEventHandler(this.WebBrowser1_NewWindow);
      // 
      // panel2
      // 
      componentResourceManager.ApplyResources(this.panel2, "panel2");
      this.panel2.BackColor = System.Drawing.SystemColors.Window;
      this.panel2.Controls.Add(this.pictureBoxArrow1);
      this.panel2.Controls.Add(this.pictureBoxArrow1_);
      this.panel2.Controls.Add(this.labelNew);
      this.panel2.Controls.Add(this.labelMsg);
      this.panel2.Controls.Add(this.label2);
      this.panel2.Controls.Add(this.pictureBox1);
      this.panel2.Controls.Add(this.label1);
      this.panel2.Controls.Add(this.labelOld);
      this.panel2.Name = "panel2";
      // 
      // pictureBoxArrow1
      // 
      componentResourceManager.ApplyResources(this.pictureBoxArrow1, "pictureBoxArrow1");
      this.pictureBoxArrow1.Name = "pictureBoxArrow1";
      this.pictureBoxArrow1.TabStop = false;
      // 
      // pictureBoxArrow1_
      // 
      componentResourceManager.ApplyResources(this.pictureBoxArrow1_, "pictureBoxArrow1_");
      this.pictureBoxArrow1_.Name = "pictureBoxArrow1_";
      this.pictureBoxArrow1_.TabStop = false;
      // 
      // labelNew
      // 
      componentResourceManager.ApplyResources(this.labelNew, "labelNew");
      this.labelNew.Name = "labelNew";
      // 
      // labelMsg
      // 
      componentResourceManager.ApplyResources(this.labelMsg, "labelMsg");
      this.labelMsg.Name = "labelMsg";
      // 
      // label2
      // 
      componentResourceManager.ApplyResources(this.label2, "label2");
      this.label2.Name = "label2";
      // 
      // pictureBox1
      // 
      componentResourceManager.ApplyResources(this.pictureBox1, "pictureBox1");
      this.pictureBox1.Name = "pictureBox1";
      this.pictureBox1.TabStop = false;
      // 
      // label1
      // 
      componentResourceManager.ApplyResources(this.label1, "label1");
      this.label1.Name = "label1";
      // 
      // labelOld
      // 
      componentResourceManager.ApplyResources(this.labelOld, "labelOld");
      this.labelOld.Name = "labelOld";
      // 
      // labelUpdateBefore
      // 
      componentResourceManager.ApplyResources(this.labelUpdateBefore, "labelUpdateBefore");
      this.labelUpdateBefore.Name = "labelUpdateBefore";
      // 
      // panel1
      // 
      componentResourceManager.ApplyResources(this.panel1, "panel1");
      this.panel1.Controls.Add(this.buttonUpload);
      this.panel1.Controls.Add(this.buttonNotify);
      this.panel1.Controls.Add(this.buttonCancel);
      this.panel1.Controls.Add(this.buttonSetting);
      this.panel1.Name = "panel1";
      // 
      // buttonUpload
      // 
      componentResourceManager.ApplyResources(this.buttonUpload, "buttonUpload");
      this.buttonUpload.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.buttonUpload.Name = "buttonUpload";
      this.buttonUpload.UseVisualStyleBackColor = true;
      this.buttonUpload.Click += new System.EventHandler(this.buttonUpload_Click);
      // 
      // buttonNotify
      // 
      componentResourceManager.ApplyResources(this.buttonNotify, "buttonNotify");
      this.buttonNotify.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.buttonNotify.Name = "buttonNotify";
      this.buttonNotify.UseVisualStyleBackColor = true;
      this.buttonNotify.Click += new System.EventHandler(this.buttonNotify_Click);
      // 
      // buttonCancel
      // 
      componentResourceManager.ApplyResources(this.buttonCancel, "buttonCancel");
      this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.buttonCancel.Name = "buttonCancel";
      this.buttonCancel.UseVisualStyleBackColor = true;
      this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
      // 
      // buttonSetting
      // 
      componentResourceManager.ApplyResources(this.buttonSetting, "buttonSetting");
      this.buttonSetting.Name = "buttonSetting";
      this.buttonSetting.UseVisualStyleBackColor = true;
      this.buttonSetting.Click += new System.EventHandler(this.buttonSetting_Click);
      // 
      // UpdateDialog
      // 
      this.AcceptButton = this.buttonUpload;
      componentResourceManager.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.buttonCancel;
      this.ControlBox = false;
      this.Controls.Add(this.splitContainer1);
      this.Name = "UpdateDialog";
      this.TopMost = true;
      this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.UpdateDialog_FormClosed);
      this.Load += new System.EventHandler(this.UpdateDialog_Load);
      this.splitContainer1.Panel1.ResumeLayout(false);
      this.splitContainer1.Panel2.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)this.splitContainer1).EndInit();
      this.splitContainer1.ResumeLayout(false);
      this.splitContainerBfMsg.Panel1.ResumeLayout(false);
      this.splitContainerBfMsg.Panel2.ResumeLayout(false);
      this.splitContainerBfMsg.Panel2.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)this.splitContainerBfMsg).EndInit();
      this.splitContainerBfMsg.ResumeLayout(false);
      this.splitContainerUpdate.Panel1.ResumeLayout(false);
      this.splitContainerUpdate.Panel2.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)this.splitContainerUpdate).EndInit();
      this.splitContainerUpdate.ResumeLayout(false);
      this.panel2.ResumeLayout(false);
      this.panel2.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)this.pictureBoxArrow1).EndInit();
      ((System.ComponentModel.ISupportInitialize)this.pictureBoxArrow1_).EndInit();
      ((System.ComponentModel.ISupportInitialize)this.pictureBox1).EndInit();
      this.panel1.ResumeLayout(false);
      this.ResumeLayout(false);
    }
  }
}
