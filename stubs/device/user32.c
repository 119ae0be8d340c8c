/* Stand-in for user32.dll (libuser32.so): FindWindow looks up a top-level X window by its title,
 * ShowWindow maps (any other command) or unmaps (0, SW_HIDE) it. */
#include <string.h>
#include <X11/Xlib.h>

static Display *display;

void *FindWindow(const char *class_name, const char *title)
{
	Window root, parent, *children = NULL, found = 0;
	unsigned count = 0;
	if (!title || (!display && !(display = XOpenDisplay(NULL))))
		return NULL;
	if (XQueryTree(display, DefaultRootWindow(display), &root, &parent, &children, &count)) {
		for (unsigned i = 0; i < count && !found; i++) {
			char *name = NULL;
			if (XFetchName(display, children[i], &name) && name) {
				if (strcmp(name, title) == 0)
					found = children[i];
				XFree(name);
			}
		}
		if (children)
			XFree(children);
	}
	return (void *)found;
}

int ShowWindow(void *window, int command)
{
	if (!display || !window)
		return 0;
	if (command == 0)
		XUnmapWindow(display, (Window)window);
	else
		XMapWindow(display, (Window)window);
	XFlush(display);
	return 1;
}
