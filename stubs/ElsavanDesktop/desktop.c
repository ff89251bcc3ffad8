/* Stand-in for the Elsavan Desktop program: a top-level X11 window titled "Elsavan Desktop", or
 * the first argument, holding an MDI area (a child window of class MDIClient) with one child window
 * per further argument, titled with it. It prints the ids of these windows in that order, once
 * they are open, and runs until it is ended. */
#include <X11/Xlib.h>
#include <X11/Xatom.h>
#include <X11/Xutil.h>
#include <stdio.h>
#include <unistd.h>

static Window open_window(Display *display, Window parent, int x, int y, int width, int height,
                          const char *title, char *class_name, unsigned long background)
{
    Window window = XCreateSimpleWindow(display, parent, x, y, width, height, 1, 0, background);
    XClassHint hint = { class_name, class_name };
    if (title)
        XStoreName(display, window, title);
    XSetClassHint(display, window, &hint);
    XMapWindow(display, window);
    return window;
}

int main(int argc, char **argv)
{
    Display *display = XOpenDisplay(NULL);
    Window main_window, mdi_area;
    unsigned long pid = (unsigned long)getpid();
    XEvent event;
    int i;
    if (!display) {
        fprintf(stderr, "no display\n");
        return 1;
    }
    main_window = open_window(display, DefaultRootWindow(display), 0, 0, 800, 600,
                              argc > 1 ? argv[1] : "Elsavan Desktop", "ElsavanDesktop", 0x3a6ea5);
    XChangeProperty(display, main_window, XInternAtom(display, "_NET_WM_PID", False), XA_CARDINAL, 32,
                     PropModeReplace, (unsigned char *)&pid, 1);
    mdi_area = open_window(display, main_window, 10, 40, 780, 550, NULL, "MDIClient", 0x808080);
    printf("%lu %lu", main_window, mdi_area);
    for (i = 2; i < argc; i++)
        printf(" %lu", open_window(display, mdi_area, 20 * i, 20 * i, 300, 200, argv[i], "MDIChild", 0xffffff));
    XSync(display, False);
    printf("\n");
    fflush(stdout);
    for (;;)
        XNextEvent(display, &event);
}
