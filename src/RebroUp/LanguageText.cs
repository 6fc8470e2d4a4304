/*
 * Holds the English UI texts as constants and gives forms one shared default font. On its first
 * call, SetupDefaultFont creates the font and the scale dimensions once in static fields, and
 * every later container reuses them. The nested Common and Update classes only group constant
 * strings: a date pattern, status texts, messages with [ER] codes, and format strings.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace RebroUp
{
	/// <summary>
	/// ローカル化文字リソースクラス
	/// </summary>
	public class LanguageText
	{
		/// <summary>
		/// Shared by all containers; it stays null until the first SetupDefaultFont call creates it
		/// along with autoScaleDimensions.
		/// </summary>
		private static System.Drawing.Font defaultFont = null;
		private static SizeF autoScaleDimensions = default(SizeF);

		public static void SetupDefaultFont(ContainerControl containerControl)
		{
			if (LanguageText.defaultFont == null)
			{
				// These are the base dimensions that scaling is measured against; they go with the
				// font created on the next line.
				LanguageText.autoScaleDimensions = new SizeF(6f, 13f);
				// The last argument, 0, is the GDI character set.
				LanguageText.defaultFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			}

			AutoScaleMode autoScaleMode = containerControl.AutoScaleMode;
			// Scaling is turned off while the dimensions and font are assigned, so these
			// assignments do not rescale the container part-way through; the saved mode is
			// restored afterwards.
			containerControl.AutoScaleMode = AutoScaleMode.None;
			containerControl.AutoScaleDimensions = LanguageText.autoScaleDimensions;
			containerControl.Font = LanguageText.defaultFont;
			containerControl.AutoScaleMode = autoScaleMode;
		}

		/// <summary>
		/// 共通メッセージ
		/// </summary>
		public class Common
		{
			//各種 日付,時刻フォーマット指定子
			public const string Date01 = "yyyy/MM/dd"; //2006/08/31
		}

		/// <summary>
		/// アップデートメッセージ
		/// </summary>
		public class Update
		{

			//ダイアログボタン
			public const string Text01 = "Can not acquire version.";
			/// <summary>
			/// Status texts, one for each stage of the update: downloading, installing, and ending
			/// each program.
			/// </summary>
			public const string Text02 = "Under downloading";
			public const string Text03 = "Under installation";
			public const string Text04 = "Under the end of RebroViewer";
			public const string Text05 = "Under ending Rebro";

			//ダイアログメッセージ
			public const string Message01 = "Failed in acquisition of protector number.";
			/// <summary>
			/// The "\n" between the two sentences places them on separate lines.
			/// </summary>
			public const string Message02 = "Because a server is crowded, can not update.\nFinish update dialogue, and please do at time of start on next time.";
			/// <summary>
			/// Message03 and Message04 break lines with "\r\n", while the other messages use "\n"
			/// alone.
			/// </summary>
			public const string Message03 = "Start update.\r\nWhen RebroViewer is starting, please push start button again after being finished.";
			public const string Message04 = "Start update.\r\nWhen Rebro is starting, please push start button again after being finished.";
			/// <summary>
			/// Messages that end in a line break make any text appended after them start on a new
			/// line.
			/// </summary>
			public const string Message05 = "Update was completed.\n";
			public const string Message06 = "Start Rebro.";
			public const string Message07 = "RebroViewer was not able to be finished.\n";
			public const string Message08 = "During processing, or DIALOG is opened?\n";
			public const string Message09 = "Rebro viewer is used in different Windows account.\n";
			public const string Message10 = "Please start update again after finishing RebroViewer.";
			/// <summary>
			/// Message11 to Message13 repeat the Message07, Message09 and Message10 wording for
			/// Rebro instead of RebroViewer.
			/// </summary>
			public const string Message11 = "Rebro could not be finished.\n";
			public const string Message12 = "Rebro is used in different Windows account.\n";
			public const string Message13 = "Please start update again after finishing Rebro.";
			public const string Message14 = "Failed in update.\n";
			/// <summary>
			/// Failure messages are tagged [ER1] to [ER11]; Message21 and Message23 hold the same
			/// text, as do Message24 and Message25.
			/// </summary>
			public const string Message15 = "[ER1] Please carry out update by a user with administrator permission.";
			public const string Message16 = "[ER2] Version after update is unjust.";
			public const string Message17 = "[ER3] Failed in downloading of update file.";
			public const string Message18 = "[ER4] Failed in practice of update.";
			public const string Message19 = "[ER5] Update did time-out.";
			public const string Message20 = "[ER6] failed in obtaining of update list.";
			public const string Message21 = "[ER7] Failed in practice of RebroViewerUpdate.\n";
			/// <summary>
			/// Starts with two full-width spaces, which indent this detail line under the [ER7]
			/// line.
			/// </summary>
			public const string Message22 = "　　UAC (user account control) might be refused.";
			public const string Message23 = "[ER7] Failed in practice of RebroViewerUpdate.\n";
			public const string Message24 = "[ER8] failed in monitoring of RebroViewerUpdate.";
			public const string Message25 = "[ER8] failed in monitoring of RebroViewerUpdate.";
			public const string Message26 = "[ER9] Failed in acquisition of version.";
			public const string Message27 = "[ER10] There is possibility that other application. is installing.\n";
			/// <summary>
			/// Indented with full-width spaces as a second line under Message27.
			/// </summary>
			public const string Message28 = "　　After confirmation, please start update again.";
			public const string Message29 = "Update was not installed properly.";
			public const string Message30 = "[ER11] failed in obtainin of update information.";

			//ダイアログフォーマット
			public const string Format01 = "\"Notify again after a day,\" was chosen at time of end of last time.({0})";
			/// <summary>
			/// Each format has one {0} item that string.Format fills in.
			/// </summary>
			public const string Format02 = "\"Notify again one week later, \"was chosen at the time of the end of last time.({0})";
			public const string Format03 = "\"Did not notify until new update, \"was notified of, was chosen at time of end of last time.({0})";
			/// <summary>
			/// Here, unlike the other three, the {0} item sits mid-sentence rather than at the end.
			/// </summary>
			public const string Format04 = "Last time ({0}) \"Open notice\" was selected.";
		}
	}
}
