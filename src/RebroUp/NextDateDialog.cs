/*
 * Asks when an update notice should come back; on OK it sets NextType and NextValue to "New" with
 * VersionNew, which the caller sets first, or to "Day" or "Week" with the current time formatted
 * by LanguageText.Common.Date01.
 */
using System;
using System.Windows.Forms;

namespace RebroUp
{
  public partial class NextDateDialog : Form
  {
    public string VersionNew;

    public string NextType;

    public string NextValue;

    public NextDateDialog()
    {
      InitializeComponent();
      LanguageText.SetupDefaultFont(this);
    }

    private void buttonOK_Click(object sender, EventArgs e)
    {
      if (radioButtonNew.Checked)
      {
        NextType = "New";
        NextValue = VersionNew;
      }
      else
      {
        NextType = radioButtonWeek.Checked ? "Week" : "Day";
        NextValue = DateTime.Now.ToString(LanguageText.Common.Date01);
      }
    }
  }
}
