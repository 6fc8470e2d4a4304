/*
 * Checks that each choice made in NextDateDialog after cancelling the update dialog keeps a later
 * run with the same arguments from opening any window, and that the update dialog comes back once
 * that choice lapses. Each case runs the program three times against one Server. The first run
 * records the choice and the second confirms that nothing is shown. Before the third run the test
 * either changes the served release or backdates the saved history, then checks that the update
 * dialog shows the chosen label.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace RebroUp.Tests
{
  public class NextDateTests
  {
    [Theory]
    [InlineData("Day", "\"Notify again after a day,\"")]
    [InlineData("Week", "\"Notify again one week later, \"")]
    [InlineData("New", "\"Did not notify until new update, \"")]
    public void ChoiceOnCloseSilencesTheStartUpCheckWhileItHolds(string choice, string label)
    {
      using (Server server = new Server("02.00.00.00,2.0.0,2026/12/01"))
      {
        string[] args = Harness.Args("2", "01.00.00.00", Harness.NewFolder(), server.Url);
        List<Form> windows = new List<Form>();
        Harness.Run(args, form =>
        {
          if (form is NextDateDialog)
          {
            Harness.Find<RadioButton>(form, "radioButton" + choice).Checked = true;
            Harness.Find<Button>(form, "buttonOK").PerformClick();
          }
          else
          {
            Harness.Find<Button>(form, "buttonCancel").PerformClick();
          }
        }, windows, new List<string>());
        // Cancel on the first window must lead to exactly one more window, the NextDateDialog
        // where the choice is made.
        Assert.Equal(2, windows.Count);

        windows.Clear();
        Assert.Equal(0, Harness.Run(args, form => form.Close(), windows, new List<string>()));
        Assert.Empty(windows);

        if (choice == "New")
        {
          File.WriteAllText(Path.Combine(server.Folder, "release.txt"), "02.00.00.01,2.0.1,2026/12/02");
        }
        else
        {
          string history = Directory.GetFiles(args[7], "update01.00.00.00.txt", SearchOption.AllDirectories).Single();
          string[] fields = File.ReadAllText(history).Trim().Split(',');
          // Eight days back is past both a one-day and a seven-day wait, so the Day and Week
          // choices both lapse.
          fields[4] = DateTime.Now.AddDays(-8).ToString("yyyy/MM/dd");
          File.WriteAllText(history, string.Join(",", fields));
        }
        string shownLabel = null;
        Harness.Run(args, form =>
        {
          if (form is UpdateDialog)
          {
            shownLabel = Harness.Find<Label>(form, "labelUpdateBefore").Text;
          }
          form.Close();
        }, windows, new List<string>());
        Assert.StartsWith(label, shownLabel);
      }
    }
  }
}
