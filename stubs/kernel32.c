/* Stand-in for kernel32.dll on Linux: only CreateFile, the one call ZebraDesigner makes.
   A port is a file: its name is opened as a path with open(2) and the descriptor is returned,
   or -1 with errno set. Share mode, security, flags and template are not used. */
#include <fcntl.h>
#include <stdint.h>

intptr_t CreateFile(const char *lpFileName, uint32_t dwDesiredAccess, uint32_t dwShareMode,
                    void *lpSecurityAttributes, uint32_t dwCreationDisposition,
                    uint32_t dwFlagsAndAttributes, void *hTemplateFile)
{
    /* dwDesiredAccess as FileAccess: 1 Read, 2 Write, 3 ReadWrite */
    int flags = dwDesiredAccess == 1 ? O_RDONLY : dwDesiredAccess == 2 ? O_WRONLY : O_RDWR;
    /* dwCreationDisposition as FileMode: 1 CreateNew, 2 Create, 3 Open, 4 OpenOrCreate, 5 Truncate */
    switch (dwCreationDisposition)
    {
        case 1: flags |= O_CREAT | O_EXCL; break;
        case 2: flags |= O_CREAT | O_TRUNC; break;
        case 4: flags |= O_CREAT; break;
        case 5: flags |= O_TRUNC; break;
    }
    return open(lpFileName, flags, 0666);
}
