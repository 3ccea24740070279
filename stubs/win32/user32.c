/* Stand-in for the Windows user32 calls the program makes: LockWindowUpdate (Win32API),
 * ShowWindow and SetForegroundWindow (Program). Under Mono a window handle is an X11 window:
 * ShowWindow maps and raises it, SetForegroundWindow raises and focuses it, through libX11
 * (loaded at first use). LockWindowUpdate keeps the Windows rule that one window at a time is
 * locked (drawing goes on: X11 has no such lock). */
#include <stdint.h>
#include <dlfcn.h>

static void *locked;

int LockWindowUpdate(void *hwnd)
{
    if (hwnd && locked && locked != hwnd)
        return 0;
    locked = hwnd;
    return 1;
}

static int ignore_error(void *display, void *event) { return 0; }

/* Raises the X11 window hwnd (mapping it first, or focusing it after); 0 when there is none. */
static int x11(void *hwnd, int focus)
{
    static void *lib;
    if (!hwnd || (!lib && !(lib = dlopen("libX11.so.6", RTLD_LAZY))))
        return 0;
    void *(*open)(const char *) = dlsym(lib, "XOpenDisplay");
    void *(*handler)(void *) = dlsym(lib, "XSetErrorHandler");
    int (*raise)(void *, unsigned long) = dlsym(lib, focus ? "XRaiseWindow" : "XMapRaised");
    int (*set_focus)(void *, unsigned long, int, unsigned long) = dlsym(lib, "XSetInputFocus");
    int (*sync)(void *, int) = dlsym(lib, "XSync");
    int (*close)(void *) = dlsym(lib, "XCloseDisplay");
    unsigned long window = (unsigned long)(uintptr_t)hwnd;
    void *display = open(0);
    if (!display)
        return 0;
    /* an unknown window gives an error event, which must not end the program; the handler is
       the process's (Mono's own X11 code sets one), so it is put back afterwards */
    void *previous = handler((void *)ignore_error);
    raise(display, window);
    if (focus)
        set_focus(display, window, 2 /* RevertToParent */, 0 /* CurrentTime */);
    sync(display, 0);
    handler(previous);
    close(display);
    return 1;
}

/* Returns nonzero when the window system was reached (Program ignores the result). */
int ShowWindow(void *hwnd, int cmd)
{
    return x11(hwnd, 0);
}

int SetForegroundWindow(void *hwnd)
{
    return x11(hwnd, 1);
}
