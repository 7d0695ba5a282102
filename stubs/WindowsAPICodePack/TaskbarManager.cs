// Stand-in for the Windows API Code Pack's taskbar API: there is no taskbar
// button under Mono, so each call is written as one line to standard error.
using System;

namespace Microsoft.WindowsAPICodePack.Taskbar
{
	public enum TaskbarProgressBarState
	{
		NoProgress,
		Indeterminate,
		Normal,
		Error,
		Paused
	}

	public class TaskbarManager
	{
		public static TaskbarManager Instance { get; } = new TaskbarManager();

		public void SetProgressState(TaskbarProgressBarState state, IntPtr windowHandle)
		{
			Console.Error.WriteLine("Taskbar: SetProgressState(" + state + ")");
		}

		public void SetProgressValue(int currentValue, int maximumValue, IntPtr windowHandle)
		{
			Console.Error.WriteLine("Taskbar: SetProgressValue(" + currentValue + "/" + maximumValue + ")");
		}
	}
}
