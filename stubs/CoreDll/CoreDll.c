/*
 * Stand-in for CreateProcess of the Pocket PC kernel library CoreDll.DLL, built by
 * src/MyPocketCalc.csproj into a shared library named CoreDll.DLL beside the program.
 * The device path of the program is mapped to this machine: backslashes become slashes,
 * under the device's root folder named by the environment variable POCKETPC_ROOT.
 * The program is started with the command line as its one argument, without waiting for it.
 * Returns nonzero when it was started, 0 when it could not be. The other parameters are
 * taken and left alone.
 */
#include <spawn.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

extern char **environ;

int CreateProcess(const char *imageName, const char *cmdLine, void *processAttributes,
                  void *threadAttributes, int inheritHandles, int creationFlags,
                  void *environment, void *currentDir, void *startupInfo, void *processInfo)
{
	const char *root = getenv("POCKETPC_ROOT");
	char path[4096];
	char *argv[3];
	pid_t pid;
	size_t i;

	if (root == NULL || imageName == NULL)
		return 0;
	if (snprintf(path, sizeof path, "%s%s", root, imageName) >= (int)sizeof path)
		return 0;
	for (i = strlen(root); path[i] != '\0'; i++)
		if (path[i] == '\\')
			path[i] = '/';

	argv[0] = path;
	argv[1] = (char *)(cmdLine != NULL ? cmdLine : "");
	argv[2] = NULL;
	return posix_spawn(&pid, path, NULL, NULL, argv, environ) == 0;
}
