/* Stand-in for Windows' user32, over X11 on the display named in DISPLAY: the window calls that
 * Elsavan.VALRADEX.WindowsHandler makes, with X window ids as handles. */
#include <X11/Xlib.h>
#include <X11/Xatom.h>
#include <X11/Xutil.h>
#include <stdio.h>
#include <string.h>
#include <unistd.h>

typedef int (*EnumWindowsProc)(int hWnd, int lParam);

static Display *display;

/* A window that went away between two calls is no reason to end the program. */
static int ignore(Display *d, XErrorEvent *e) { return 0; }

static Display *get_display(void)
{
    if (!display) {
        XSetErrorHandler(ignore);
        display = XOpenDisplay(NULL);
    }
    return display;
}

static Window window_or_root(int hWnd)
{
    return hWnd ? (Window)hWnd : DefaultRootWindow(get_display());
}

/* Calls proc for each child of parent, and for their descendants too when deep is set; stops
 * when proc returns 0. */
static int enum_children(Window parent, EnumWindowsProc proc, int lParam, int deep)
{
    Window root, up, *children = NULL;
    unsigned int count = 0, i;
    int go = 1;
    if (!XQueryTree(get_display(), parent, &root, &up, &children, &count))
        return 1;
    for (i = 0; i < count && go; i++) {
        go = proc((int)children[i], lParam);
        if (go && deep)
            go = enum_children(children[i], proc, lParam, 1);
    }
    if (children)
        XFree(children);
    return go;
}

int EnumWindows(EnumWindowsProc proc, int lParam)
{
    enum_children(window_or_root(0), proc, lParam, 0);
    return 1;
}

/* With no parent, only the top-level windows, as EnumWindows gives them. */
int EnumChildWindows(int hWndParent, EnumWindowsProc proc, int lParam)
{
    enum_children(window_or_root(hWndParent), proc, lParam, hWndParent != 0);
    return 1;
}

static int copy_out(const char *text, char *buffer, int size)
{
    if (size <= 0)
        return 0;
    snprintf(buffer, size, "%s", text ? text : "");
    return (int)strlen(buffer);
}

int GetWindowText(int hWnd, char *buffer, int size)
{
    char *name = NULL;
    int length;
    XFetchName(get_display(), (Window)hWnd, &name);
    length = copy_out(name, buffer, size);
    if (name)
        XFree(name);
    return length;
}

int GetClassName(int hWnd, char *buffer, int size)
{
    XClassHint hint = { NULL, NULL };
    int length;
    XGetClassHint(get_display(), (Window)hWnd, &hint);
    length = copy_out(hint.res_class, buffer, size);
    if (hint.res_name)
        XFree(hint.res_name);
    if (hint.res_class)
        XFree(hint.res_class);
    return length;
}

/* The executable of the process whose id the window gives in _NET_WM_PID. */
int GetWindowModuleFileName(int hWnd, char *buffer, int size)
{
    Atom type;
    int format;
    unsigned long count, after;
    unsigned char *pid = NULL;
    char link[64], path[4096] = "";
    ssize_t length = -1;
    if (XGetWindowProperty(get_display(), (Window)hWnd, XInternAtom(display, "_NET_WM_PID", False), 0, 1,
                           False, XA_CARDINAL, &type, &format, &count, &after, &pid) == Success && pid) {
        if (count == 1) {
            snprintf(link, sizeof link, "/proc/%lu/exe", *(unsigned long *)pid);
            length = readlink(link, path, sizeof path - 1);
        }
        XFree(pid);
    }
    path[length > 0 ? length : 0] = 0;
    return copy_out(path, buffer, size);
}

int SetParent(int hWndChild, int hWndNewParent)
{
    Window root, parent = 0, *children = NULL;
    unsigned int count;
    if (XQueryTree(get_display(), (Window)hWndChild, &root, &parent, &children, &count) && children)
        XFree(children);
    XReparentWindow(display, (Window)hWndChild, window_or_root(hWndNewParent), 0, 0);
    XSync(display, False);
    return (int)parent;
}
