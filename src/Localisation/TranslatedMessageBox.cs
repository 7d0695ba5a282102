/*
 * Shows a Windows message box with translated button captions, plus a title and text direction
 * taken from the localisation settings. The constructor hooks window activation on the current
 * thread, DialogHookProc renames the buttons when the box activates, and Dispose unhooks; the
 * static Show runs that sequence. While a box is open it is listed in Instances, and
 * InstancesChanged fires on opening and on closing.
 */
using System.Collections.Generic;
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using StringTranslator = SyreVan.Translation.StringTranslator;

namespace SyreVan.Deployment.Client.Localisation
{
	internal class TranslatedMessageBox : IDisposable
	{
		private delegate int HookProc(int nCode, IntPtr wParam, IntPtr lParam);

		public static event EventHandler InstancesChanged;

		/// <summary>
		/// Shared across threads, so every access locks on the list itself; it holds only boxes
		/// currently on screen.
		/// </summary>
		public static readonly List<TranslatedMessageBox> Instances = new List<TranslatedMessageBox>();

		/// <summary>
		/// Kept in a field so the delegate handed to native code is not garbage-collected while the
		/// hook is installed.
		/// </summary>
		private HookProc _hookProc;
		private int _hook;

		[DllImport("kernel32.dll")]
		static extern uint GetCurrentThreadId();

		[DllImport("user32.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
		static extern int CallNextHookEx(int idHook, int nCode, IntPtr wParam, IntPtr lParam);
		[DllImport("user32.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
		static extern bool UnhookWindowsHookEx(int idHook);
		[DllImport("user32.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
		static extern int SetWindowsHookEx(int idHook, HookProc lpfn, IntPtr hInstance, int threadId);
		[DllImport("user32.dll", CharSet = CharSet.Unicode)]
		private static extern bool SetDlgItemTextW(IntPtr hWnd, int nIDDlgItem, string lpString);

		private const int WH_CBT = 5;
		private const int HCBT_ACTIVATE = 5;
		private const int ID_BUT_OK = 1;
		private const int ID_BUT_CANCEL = 2;
		private const int ID_BUT_ABORT = 3;
		private const int ID_BUT_RETRY = 4;
		private const int ID_BUT_IGNORE = 5;
		private const int ID_BUT_YES = 6;
		private const int ID_BUT_NO = 7;

		public static string TestPageButtonText { get { return StringTranslator.T("&Test Page", "General"); } }

		private int DialogHookProc(int nCode, IntPtr wParam, IntPtr  lParam)
		{
			// A negative code must be passed straight on to the next hook without processing.
			if (nCode < 0)
				return CallNextHookEx(_hook, nCode, wParam, lParam);
			// On activation wParam is the dialog's window handle. IDs that are not in the shown
			// button set have no control, so their rename has no effect. Abort is relabelled as
			// the test-page button and Ignore as Cancel.
			if (nCode == HCBT_ACTIVATE)
			{
				SetDlgItemTextW(wParam, ID_BUT_OK, StringTranslator.T("&OK", "General"));
				SetDlgItemTextW(wParam, ID_BUT_CANCEL, StringTranslator.T("&Cancel", "General"));
				SetDlgItemTextW(wParam, ID_BUT_RETRY, StringTranslator.T("&Retry", "General"));
				SetDlgItemTextW(wParam, ID_BUT_YES, StringTranslator.T("&Yes", "General"));
				SetDlgItemTextW(wParam, ID_BUT_NO, StringTranslator.T("&No", "General"));
				SetDlgItemTextW(wParam, ID_BUT_ABORT, TestPageButtonText);
				SetDlgItemTextW(wParam, ID_BUT_IGNORE, StringTranslator.T("&Cancel", "General"));
			}
			return CallNextHookEx(_hook, nCode, wParam, lParam);
		}

		public TranslatedMessageBox()
		{
			_hookProc = DialogHookProc;
			// Hooks only this thread, which is the one that later calls MessageBox.Show, so the
			// box is caught when it activates.
			_hook = SetWindowsHookEx(WH_CBT, _hookProc, IntPtr.Zero, (int)GetCurrentThreadId());
		}

		public DialogResult Show(IWin32Window owner, string text, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
		{
			lock (Instances)
				Instances.Add(this);
			InstancesChanged?.Invoke(this, new EventArgs());
			try
			{
				return MessageBox.Show(owner, text, TranslationFactory.GetWindowTitle(), buttons, icon, defaultButton,
					(TranslationLoader.IsRightToLeft) ? MessageBoxOptions.RtlReading | MessageBoxOptions.RightAlign : 0);
			}
			finally
			{
				lock (Instances)
					Instances.Remove(this);
				InstancesChanged?.Invoke(this, new EventArgs());
			}
		}

		public void Dispose()
		{
			UnhookWindowsHookEx(_hook);
		}

		public static DialogResult Show(string text, MessageBoxIcon icon = MessageBoxIcon.None, MessageBoxButtons buttons = MessageBoxButtons.OK, MessageBoxDefaultButton defaultButton = MessageBoxDefaultButton.Button1, IWin32Window owner = null)
		{
			// Disposing after the box closes removes the hook, so later windows on this thread
			// keep their own captions.
			using (var tmb = new TranslatedMessageBox())
				return tmb.Show(owner, text, buttons, icon, defaultButton);
		}
	}
}
