/* Stand-in for pstoprt.dll (libpstoprt.so): PrintPDF(file, printer) hands the file on to
   CUPS with `lp -d <printer>`. CUPS queue names hold no spaces, so a printer named with
   spaces ("VPSign VPad") is the queue with underscores in their place ("VPSign_VPad"). */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>
#include <sys/wait.h>

void PrintPDF(const char *file, const char *printer)
{
	char queue[256];
	size_t i;
	pid_t pid;
	if (!file || !*file)
		return;
	snprintf(queue, sizeof queue, "%s", printer ? printer : "");
	for (i = 0; queue[i]; i++)
		if (queue[i] == ' ')
			queue[i] = '_';
	pid = fork();
	if (pid == 0) {
		if (queue[0])
			execlp("lp", "lp", "-s", "-d", queue, "--", file, (char *)NULL);
		else
			execlp("lp", "lp", "-s", "--", file, (char *)NULL);
		_exit(127);
	}
	if (pid > 0)
		waitpid(pid, NULL, 0);
}
