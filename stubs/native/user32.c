/* Stand-in for the two calls Sender XC makes into Windows' user32 (SingleInstanceHelper.cs), built to
   libuser32.so beside the program so that Mono finds it. Windows itself is not rebuilt here.
   PostMessage delivers nothing: a second start exits, but the running copy is not brought forward. */
#include <stdint.h>

/* The same id for the same name, in the range Windows gives registered messages (0xC000-0xFFFF). */
int RegisterWindowMessage(const char *name)
{
    uint32_t hash = 2166136261u;
    for (const unsigned char *c = (const unsigned char *)name; c && *c; c++)
        hash = (hash ^ *c) * 16777619u;
    return 0xC000 + (int)(hash % 0x4000);
}

/* Nothing listens for broadcasts here; the post is reported as done. */
int PostMessage(void *hwnd, int msg, void *wparam, void *lparam)
{
    (void)hwnd; (void)msg; (void)wparam; (void)lparam;
    return 1;
}
