/*
 * Entry point: enables visual styles, sets the thread's formatting culture to invariant and its UI
 * culture to en-US, then builds the update dialog from the command-line arguments and runs it only
 * when it reports that it must be shown.
 */
using System;
using System.Globalization;
using System.Windows.Forms;

internal class Module1
{
	[STAThread]
	internal static int Main(string[] args)
	{
		Application.EnableVisualStyles();
		Application.SetCompatibleTextRenderingDefault(false);

		CultureInfo ci = System.Globalization.CultureInfo.CreateSpecificCulture("en-US");
		System.Threading.Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
		System.Threading.Thread.CurrentThread.CurrentUICulture = ci;

		//アプリケーションアップデートダイアログ
		RebroUp.UpdateDialog dialog = new RebroUp.UpdateDialog(args);
		if (dialog.IsNeedShowDialog() == true)
		{
			//ダイアログボックスを表示
			Application.Run(dialog);
		}
		return 0;
	}
}
