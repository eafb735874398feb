/* Stand-in for the start centre's side of user32 PostMessage (there is no user32 on this OS).
   Mono maps user32.dll to this library through Fennetro.exe.config. It writes the window handle
   and the message it was handed to standard error and reports success. */
#include <stdint.h>
#include <stdio.h>

int PostMessage(intptr_t hWnd, unsigned int msg, intptr_t wParam, intptr_t lParam)
{
    fprintf(stderr, "PostMessage hWnd=%ld msg=0x%X wParam=%ld lParam=%ld\n", (long)hWnd, msg, (long)wParam, (long)lParam);
    fflush(stderr);
    return 1;
}
