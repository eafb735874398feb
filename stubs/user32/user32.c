/* Stand-in for the start centre's side of user32 PostMessage (there is no user32 on this OS).
   Mono maps user32.dll to this library through Fennetro.exe.config. It writes the window handle
   and the message it was handed to standard error and reports success. */
#include <stdio.h>

int PostMessage(int hWnd, unsigned int msg, long long wParam, long long lParam)
{
    fprintf(stderr, "PostMessage hWnd=%d msg=0x%X wParam=%lld lParam=%lld\n", hWnd, msg, wParam, lParam);
    fflush(stderr);
    return 1;
}
