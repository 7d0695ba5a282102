// Stand-in for the Windows API Code Pack's taskbar API: there is no taskbar
// button under Mono, so each call is written as one line to standard error.
using System;

namespace Microsoft.WindowsAPICodePack.Taskbar
{
	public enum TaskbarProgressBarStatus
	{
		NoProgress,
		Indeterminate,
		Normal,
		Error,
		Paused
	}

	public static class TaskbarManager
	{
		public static void SetProgressState(TaskbarProgressBarStatus state, IntPtr windowHandle)
		{
			Console.Error.WriteLine("Taskbar: SetProgressState(" + state + ")");
		}

		public static void SetProgressValue(int currentValue, int maximumValue, IntPtr windowHandle)
		{
			Console.Error.WriteLine("Taskbar: SetProgressValue(" + currentValue + "/" + maximumValue + ")");
		}
	}
}
