/* Stand-in for user32.dll and gdi32.dll on Linux (X11): the functions CalneZa's WinAPI declares. */
#include <X11/Xlib.h>
#include <pthread.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

#define EXPORT __attribute__((visibility("default")))

/* Any non-zero value stands for a DC or GDI object. */
#define FAKE_HANDLE ((void *)(uintptr_t)0x1dc)

typedef struct { int left, top, right, bottom; } RECT;
typedef struct { int fIcon; uint32_t xHotspot, yHotspot; void *hbmMask, *hbmColor; } ICONINFO;

static pthread_mutex_t mtx = PTHREAD_MUTEX_INITIALIZER;
static Display *dpy;                /* own connection, never Mono's */
static Atom post_atom;
static int x_error;

static int on_xerror(Display *d, XErrorEvent *e) { x_error = 1; return 0; }

static int get_dpy(void)            /* with mtx held */
{
    if (!dpy) {
        dpy = XOpenDisplay(NULL);
        if (!dpy) return 0;
        post_atom = XInternAtom(dpy, "_SWF_PostMessageAtom", False);
    }
    return 1;
}

/* Mono's X11 driver turns this ClientMessage into a message posted to the window's WndProc on its
 * own thread. wParam and lParam travel as 32-bit values. */
EXPORT int PostMessage(void *hwnd, uint32_t msg, void *wParam, void *lParam)
{
    int ok = 0;
    if (!hwnd) return 0;
    pthread_mutex_lock(&mtx);
    if (get_dpy()) {
        XEvent ev;
        memset(&ev, 0, sizeof ev);
        ev.xclient.type = ClientMessage;
        ev.xclient.display = dpy;
        ev.xclient.window = (Window)(uintptr_t)hwnd;
        ev.xclient.message_type = post_atom;
        ev.xclient.format = 32;
        ev.xclient.data.l[0] = (long)(intptr_t)hwnd;
        ev.xclient.data.l[1] = (long)msg;
        ev.xclient.data.l[2] = (long)(intptr_t)wParam;
        ev.xclient.data.l[3] = (long)(intptr_t)lParam;
        int (*old)(Display *, XErrorEvent *) = XSetErrorHandler(on_xerror);
        x_error = 0;
        Status st = XSendEvent(dpy, ev.xclient.window, False, NoEventMask, &ev);
        XSync(dpy, False);
        XSetErrorHandler(old);
        ok = st != 0 && !x_error;
    }
    pthread_mutex_unlock(&mtx);
    return ok;
}

EXPORT void *GetDesktopWindow(void) { return NULL; }

EXPORT int GetWindowRect(void *hwnd, RECT *r)
{
    int ok = 0;
    pthread_mutex_lock(&mtx);
    if (get_dpy()) {
        XWindowAttributes a;
        Window child;
        int x = 0, y = 0;
        int (*old)(Display *, XErrorEvent *) = XSetErrorHandler(on_xerror);
        x_error = 0;
        ok = XGetWindowAttributes(dpy, (Window)(uintptr_t)hwnd, &a)
             && XTranslateCoordinates(dpy, (Window)(uintptr_t)hwnd, a.root, 0, 0, &x, &y, &child);
        XSync(dpy, False);
        XSetErrorHandler(old);
        ok = ok && !x_error;
        if (ok) {
            r->left = x;
            r->top = y;
            r->right = x + a.width;
            r->bottom = y + a.height;
        }
    }
    pthread_mutex_unlock(&mtx);
    return ok;
}

/* Logical DPI: USER32STUB_DPI when set, else 96 (X reports physical size: Xvfb gives 100). */
EXPORT int GetDeviceCaps(void *hdc, int index)
{
    const char *env = getenv("USER32STUB_DPI");
    if (index != 88 && index != 90) return 0;   /* LOGPIXELSX, LOGPIXELSY */
    return env && atoi(env) > 0 ? atoi(env) : 96;
}

EXPORT void *GetDC(void *hwnd) { return FAKE_HANDLE; }
EXPORT int ReleaseDC(void *hwnd, void *hdc) { return 1; }
EXPORT void *CreateCompatibleDC(void *hdc) { return FAKE_HANDLE; }
EXPORT void *SelectObject(void *hdc, void *obj) { return FAKE_HANDLE; }
EXPORT int DeleteObject(void *obj) { return 1; }
EXPORT int DeleteDC(void *hdc) { return 1; }

/* Layered windows, positions and owners are left to Mono. */
EXPORT int UpdateLayeredWindow(void *hwnd, void *hdcDst, void *pptDst, void *psize, void *hdcSrc,
                               void *pptSrc, uint32_t crKey, void *pblend, uint32_t flags) { return 1; }
EXPORT int SetWindowPos(void *hwnd, void *after, int x, int y, int cx, int cy, uint32_t flags) { return 1; }
EXPORT int GetWindowLong(void *hwnd, int index) { return 0; }
EXPORT int SetWindowLong(void *hwnd, int index, int value) { return 0; }
EXPORT void *GetWindowLongPtr(void *hwnd, int index) { return NULL; }
EXPORT void *SetWindowLongPtr(void *hwnd, int index, void *value) { return NULL; }

/* No cursors or icons: callers get null handles. */
EXPORT void *SetCursor(void *cursor) { return NULL; }
EXPORT int GetIconInfo(void *icon, ICONINFO *ii) { memset(ii, 0, sizeof *ii); return 0; }
EXPORT void *CreateIconIndirect(ICONINFO *ii) { return NULL; }
EXPORT int DestroyCursor(void *cursor) { return 1; }
