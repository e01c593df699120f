/* Stand-in for Windows' user32.dll on Linux/X11, built as libuser32.so, which Mono
 * loads for [DllImport("user32.dll")]. Only the four calls RalviTix makes:
 * RegisterHotKey/UnregisterHotKey grab a key on the X root window and post WM_HOTKEY
 * to the registered window the way Mono's WinForms takes posted messages
 * (a ClientMessage of type _SWF_PostMessageAtom); GetForegroundWindow and
 * GetWindowRect answer from the X input focus and that window's geometry. */
#include <X11/Xlib.h>
#include <X11/keysym.h>
#include <pthread.h>

#define WM_HOTKEY 0x0312
#define VK_SNAPSHOT 0x2C
#define MODIFIERS (ShiftMask | ControlMask | Mod1Mask | Mod4Mask)
#define MAX_HOTKEYS 64

typedef struct { int left, top, right, bottom; } RECT;

static struct hotkey { Window hwnd; int id; unsigned mods; KeyCode keycode; long lparam; } hotkeys[MAX_HOTKEYS];
static int count;
static Display *display;
static Atom post_atom;
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;

static void post_hotkey(XKeyEvent *key) {
	XEvent ev = { 0 };
	pthread_mutex_lock(&lock);
	for (int i = 0; i < count; i++) {
		if (hotkeys[i].keycode == key->keycode && hotkeys[i].mods == (key->state & MODIFIERS)) {
			ev.xclient.type = ClientMessage;
			ev.xclient.window = hotkeys[i].hwnd;
			ev.xclient.message_type = post_atom;
			ev.xclient.format = 32;
			ev.xclient.data.l[0] = hotkeys[i].hwnd;
			ev.xclient.data.l[1] = WM_HOTKEY;
			ev.xclient.data.l[2] = hotkeys[i].id;
			ev.xclient.data.l[3] = hotkeys[i].lparam;
			XSendEvent(display, hotkeys[i].hwnd, False, NoEventMask, &ev);
			XFlush(display);
		}
	}
	pthread_mutex_unlock(&lock);
}

static void *event_loop(void *unused) {
	XEvent ev;
	for (;;) {
		XNextEvent(display, &ev);
		if (ev.type == KeyPress) {
			post_hotkey(&ev.xkey);
		}
	}
	return NULL;
}

static Display *open_display(void) {
	pthread_t thread;
	if (!display) {
		display = XOpenDisplay(NULL);
		post_atom = XInternAtom(display, "_SWF_PostMessageAtom", False);
		pthread_create(&thread, NULL, event_loop, NULL);
	}
	return display;
}

/* A key that another program holds (a window manager's Print binding) fails to grab:
 * the error is taken here, not by Mono's handler on the event thread, which would keep
 * the process from exiting, and RegisterHotKey answers 0 as Windows does. */
static int grab_failed;

static int on_grab_error(Display *dpy, XErrorEvent *error) {
	grab_failed = 1;
	return 0;
}

int RegisterHotKey(Window hwnd, int id, unsigned modifiers, unsigned vk) {
	Display *dpy = open_display();
	unsigned mods = (modifiers & 1 ? Mod1Mask : 0) | (modifiers & 2 ? ControlMask : 0)
		| (modifiers & 4 ? ShiftMask : 0) | (modifiers & 8 ? Mod4Mask : 0);
	KeyCode keycode = XKeysymToKeycode(dpy, vk == VK_SNAPSHOT ? XK_Print : vk);
	int ok = 0;
	pthread_mutex_lock(&lock);
	for (int i = 0; i < count; i++) {
		if (hotkeys[i].keycode == keycode && hotkeys[i].mods == mods) {
			goto done;
		}
	}
	if (count < MAX_HOTKEYS && keycode) {
		XErrorHandler previous = XSetErrorHandler(on_grab_error);
		grab_failed = 0;
		XGrabKey(dpy, keycode, mods, DefaultRootWindow(dpy), False, GrabModeAsync, GrabModeAsync);
		XSync(dpy, False);
		XSetErrorHandler(previous);
		if (!grab_failed) {
			hotkeys[count++] = (struct hotkey) { hwnd, id, mods, keycode, (long)(modifiers | vk << 16) };
			ok = 1;
		}
	}
done:
	pthread_mutex_unlock(&lock);
	return ok;
}

int UnregisterHotKey(Window hwnd, int id) {
	Display *dpy = open_display();
	int ok = 0;
	pthread_mutex_lock(&lock);
	for (int i = 0; i < count; i++) {
		if (hotkeys[i].hwnd == hwnd && hotkeys[i].id == id) {
			XUngrabKey(dpy, hotkeys[i].keycode, hotkeys[i].mods, DefaultRootWindow(dpy));
			XFlush(dpy);
			hotkeys[i] = hotkeys[--count];
			ok = 1;
			break;
		}
	}
	pthread_mutex_unlock(&lock);
	return ok;
}

Window GetForegroundWindow(void) {
	Window focus;
	int revert;
	XGetInputFocus(open_display(), &focus, &revert);
	return focus;
}

int GetWindowRect(Window hwnd, RECT *rect) {
	Display *dpy = open_display();
	XWindowAttributes attributes;
	Window child;
	int x, y;
	if (hwnd == None || hwnd == PointerRoot || !XGetWindowAttributes(dpy, hwnd, &attributes)) {
		return 0;
	}
	XTranslateCoordinates(dpy, hwnd, attributes.root, 0, 0, &x, &y, &child);
	rect->left = x;
	rect->top = y;
	rect->right = x + attributes.width;
	rect->bottom = y + attributes.height;
	return 1;
}
