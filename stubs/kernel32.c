/*
 * Stand-in for kernel32.dll's SetDllDirectoryW off Windows, preloaded into Mono with LD_PRELOAD.
 * Mono never loads the Windows native loader, so there is no search path to change: it succeeds.
 */
int SetDllDirectoryW(const unsigned short *path)
{
    return 1;
}
