/* Stand-in for the few Windows API functions (kernel32 and user32) that
 * TranslatedMessageBox P/Invokes; built into libwinapi.so for Mono on Linux.
 * There are no window hooks or dialog items here, so the calls do nothing. */
#define _GNU_SOURCE
#include <stdint.h>
#include <sys/syscall.h>
#include <unistd.h>

typedef int (*hook_proc)(int code, intptr_t wparam, intptr_t lparam);

/* kernel32: the calling thread's id. */
unsigned int GetCurrentThreadId(void)
{
	return (unsigned int)syscall(SYS_gettid);
}

/* user32: no hook is installed; a non-zero dummy handle stands for success. */
int SetWindowsHookEx(int id_hook, hook_proc proc, void *instance, int thread_id)
{
	(void)id_hook; (void)proc; (void)instance; (void)thread_id;
	return 1;
}

int CallNextHookEx(int hook, int code, intptr_t wparam, intptr_t lparam)
{
	(void)hook; (void)code; (void)wparam; (void)lparam;
	return 0;
}

int UnhookWindowsHookEx(int hook)
{
	(void)hook;
	return 1;
}

/* There is no dialog item to set: report failure. */
int SetDlgItemTextW(void *dialog, int item, const uint16_t *text)
{
	(void)dialog; (void)item; (void)text;
	return 0;
}
