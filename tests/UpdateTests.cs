/*
 * Clicks the upload button on a run started from the build folder and checks the printed outcome
 * for three cases: a successful install, an install result of 5, and a server marked full by a
 * server.full file.
 */
using System.IO;
using Xunit;

namespace RebroUp.Tests
{
  public class UpdateTests
  {
    [Theory]
    [InlineData("0", false, "Update was completed.\nStart Rebro.")]
    [InlineData("5", false, "Failed in update.\n[ER10:0]Update was not installed properly.")]
    [InlineData("0", true, "Because a server is crowded, can not update.")]
    public void StartButtonRunsTheUpdate(string instRes, bool full, string message)
    {
      using (Server server = new Server("02.00.00.00,2.0.0,2026/12/01", "0\tFileName\tRebroSetup.exe", "0\tVerNew\t02.00.00.00", "0\tInstArg\t.", "0\tInstRes\t" + instRes))
      {
        if (full)
        {
          File.WriteAllText(Path.Combine(server.Folder, "server.full"), "");
        }
        string output = Harness.RunFromBin("buttonUpload", Harness.Args("1", "01.00.00.00", Harness.NewFolder(), server.Url));
        Assert.Contains(message, output);
        if (instRes == "0" && !full)
        {
          // Only a clean install reports success back to the server, as item one of one.
          Assert.Contains("errCode=SUCCESS&itemIndex=1&itemCount=1", server.Log);
        }
      }
    }
  }
}
