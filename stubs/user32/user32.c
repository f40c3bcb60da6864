/* Stand-in for the Win32 user32 calls of the resize component (NativeMethods) on a host
 * without Win32. Mono loads it for [DllImport("user32.dll")] when its folder is on
 * LD_LIBRARY_PATH. It does the plain work the calls need here: the screen width comes from the
 * X display, and each window's extended style is kept in a table so that what is set can be
 * read back. Drawing is Mono's own WinForms', so redraw requests need no work and succeed.
 * Build: gcc -shared -fPIC -o libuser32.so user32.c -ldl */
#include <dlfcn.h>
#include <stdint.h>
#include <stdlib.h>

#define SM_CXSCREEN 0
#define GWL_EXSTYLE (-20)
#define MAX_WINDOWS 1024

struct window { intptr_t hwnd; int exstyle; };
static struct window windows[MAX_WINDOWS];
static int window_count;

static struct window *find_window(intptr_t hwnd)
{
    for (int i = 0; i < window_count; i++)
        if (windows[i].hwnd == hwnd)
            return &windows[i];
    if (window_count == MAX_WINDOWS)
        return NULL;
    windows[window_count] = (struct window){ hwnd, 0 };
    return &windows[window_count++];
}

int GetSystemMetrics(int index)
{
    void *x11 = dlopen("libX11.so.6", RTLD_LAZY);
    if (index != SM_CXSCREEN || !x11)
        return 0;
    void *(*open_display)(const char *) = (void *(*)(const char *))dlsym(x11, "XOpenDisplay");
    int (*default_screen)(void *) = (int (*)(void *))dlsym(x11, "XDefaultScreen");
    int (*display_width)(void *, int) = (int (*)(void *, int))dlsym(x11, "XDisplayWidth");
    int (*close_display)(void *) = (int (*)(void *))dlsym(x11, "XCloseDisplay");
    void *display = open_display ? open_display(NULL) : NULL;
    int width = 0;
    if (display) {
        width = display_width(display, default_screen(display));
        close_display(display);
    }
    dlclose(x11);
    return width;
}

intptr_t SendMessage(intptr_t hwnd, int msg, intptr_t wparam, intptr_t lparam)
{
    (void)hwnd; (void)msg; (void)wparam; (void)lparam;
    return 0;
}

int RedrawWindow(intptr_t hwnd, void *update_rect, void *update_region, unsigned flags)
{
    (void)hwnd; (void)update_rect; (void)update_region; (void)flags;
    return 1;
}

int UpdateWindow(intptr_t hwnd)
{
    (void)hwnd;
    return 1;
}

int GetWindowLong(intptr_t hwnd, int index)
{
    struct window *w = find_window(hwnd);
    return index == GWL_EXSTYLE && w ? w->exstyle : 0;
}

intptr_t GetWindowLongPtr(intptr_t hwnd, int index)
{
    return GetWindowLong(hwnd, index);
}

int SetWindowLong(intptr_t hwnd, int index, int value)
{
    struct window *w = find_window(hwnd);
    if (index != GWL_EXSTYLE || !w)
        return 0;
    int previous = w->exstyle;
    w->exstyle = value;
    return previous;
}
