/* Stand-in for the handheld's coredll.dll (libcoredll.so): events, handles, local memory, the
 * decoder devices "DCDn:", named mutexes seen across processes, system parameters, the device ID
 * (this machine's /etc/machine-id) and key input typed into the X display through XTest. */
#include <errno.h>
#include <fcntl.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/file.h>
#include <time.h>
#include <unistd.h>
#include <X11/Xlib.h>
#include <X11/keysym.h>
#include <X11/extensions/XTest.h>
#include "device.h"

#define MAX_OBJECTS 1024
#define HANDLE_BASE 0x100
#define WAIT_OBJECT_0 0
#define WAIT_TIMEOUT 258
#define WAIT_FAILED 0xFFFFFFFFu
#define INFINITE 0xFFFFFFFFu
#define LMEM_ZEROINIT 0x40

pthread_mutex_t device_lock = PTHREAD_MUTEX_INITIALIZER;
static pthread_cond_t event_changed = PTHREAD_COND_INITIALIZER;
static struct object objects[MAX_OBJECTS];

/* Barcode decoder on DCD1:, magnetic stripe reader on DCD2: (Exists = 1, Barcode = 2, Msr = 4). */
int device_caps(int device)
{
	switch (device) {
	case 1: return 0x0001 | 0x0002;
	case 2: return 0x0001 | 0x0004;
	default: return 0;
	}
}

static void *new_object(enum object_kind kind)
{
	for (int i = 0; i < MAX_OBJECTS; i++) {
		if (objects[i].kind == KIND_FREE && objects[i].waiters == 0) {
			memset(&objects[i], 0, sizeof objects[i]);
			objects[i].kind = kind;
			return (void *)(intptr_t)(HANDLE_BASE + i);
		}
	}
	return NULL;
}

struct object *handle_object(void *handle, enum object_kind kind)
{
	intptr_t i = (intptr_t)handle - HANDLE_BASE;
	if (i < 0 || i >= MAX_OBJECTS || objects[i].kind != kind)
		return NULL;
	return &objects[i];
}

void *CreateEvent(void *attributes, int manual_reset, int initial_state, const char *name)
{
	pthread_mutex_lock(&device_lock);
	void *h = new_object(KIND_EVENT);
	if (h) {
		struct object *e = handle_object(h, KIND_EVENT);
		e->manual_reset = manual_reset;
		e->signaled = initial_state;
	}
	pthread_mutex_unlock(&device_lock);
	errno = h ? 0 : ENOMEM;
	return h;
}

int event_set_locked(void *handle)
{
	struct object *e = handle_object(handle, KIND_EVENT);
	if (!e)
		return 0;
	e->signaled = 1;
	pthread_cond_broadcast(&event_changed);
	return 1;
}

/* function: 1 pulse, 2 reset, 3 set. */
int EventModify(void *handle, unsigned function)
{
	pthread_mutex_lock(&device_lock);
	struct object *e = handle_object(handle, KIND_EVENT);
	int ok = e != NULL && function >= 1 && function <= 3;
	if (ok && function == 2)
		e->signaled = 0;
	else if (ok) {
		event_set_locked(handle);
		if (function == 1) {
			/* A pulse releases the threads waiting now and leaves the event reset. */
			pthread_mutex_unlock(&device_lock);
			sched_yield();
			pthread_mutex_lock(&device_lock);
			if ((e = handle_object(handle, KIND_EVENT)))
				e->signaled = 0;
		}
	}
	pthread_mutex_unlock(&device_lock);
	errno = ok ? 0 : ERROR_INVALID_HANDLE;
	return ok;
}

unsigned WaitForSingleObject(void *handle, unsigned milliseconds)
{
	struct timespec until;
	clock_gettime(CLOCK_REALTIME, &until);
	until.tv_sec += milliseconds / 1000;
	until.tv_nsec += (long)(milliseconds % 1000) * 1000000;
	if (until.tv_nsec >= 1000000000) {
		until.tv_sec++;
		until.tv_nsec -= 1000000000;
	}
	pthread_mutex_lock(&device_lock);
	struct object *e = handle_object(handle, KIND_EVENT);
	unsigned result = WAIT_FAILED;
	if (e) {
		e->waiters++;
		int timed_out = 0;
		while (!e->signaled && !e->closed && !timed_out) {
			if (milliseconds == INFINITE)
				pthread_cond_wait(&event_changed, &device_lock);
			else
				timed_out = pthread_cond_timedwait(&event_changed, &device_lock, &until) != 0;
		}
		e->waiters--;
		if (e->signaled) {
			result = WAIT_OBJECT_0;
			if (!e->manual_reset)
				e->signaled = 0;
		} else if (!e->closed)
			result = WAIT_TIMEOUT;
		if (e->closed)
			e->kind = KIND_FREE;
	}
	pthread_mutex_unlock(&device_lock);
	errno = result == WAIT_FAILED ? ERROR_INVALID_HANDLE : 0;
	return result;
}

void *CreateFile(const char *name, int access, int share, void *security, int creation, int flags, void *template_file)
{
	int device = 0;
	char colon = 0;
	void *h = NULL;
	if (sscanf(name, "DCD%d%c", &device, &colon) == 2 && colon == ':' && device_caps(device)) {
		pthread_mutex_lock(&device_lock);
		if ((h = new_object(KIND_DECODER)))
			handle_object(h, KIND_DECODER)->device = device;
		pthread_mutex_unlock(&device_lock);
	}
	errno = h ? 0 : 2; /* ERROR_FILE_NOT_FOUND */
	return h ? h : (void *)(intptr_t)-1;
}

int CloseHandle(void *handle)
{
	intptr_t i = (intptr_t)handle - HANDLE_BASE;
	int ok = 0;
	pthread_mutex_lock(&device_lock);
	if (i >= 0 && i < MAX_OBJECTS && objects[i].kind != KIND_FREE && !objects[i].closed) {
		ok = 1;
		if (objects[i].kind == KIND_MUTEX)
			close(objects[i].fd);
		if (objects[i].kind == KIND_EVENT && objects[i].waiters > 0) {
			/* The last waiter frees the slot when it wakes. */
			objects[i].closed = 1;
			pthread_cond_broadcast(&event_changed);
		} else
			objects[i].kind = KIND_FREE;
	}
	pthread_mutex_unlock(&device_lock);
	errno = ok ? 0 : ERROR_INVALID_HANDLE;
	return ok;
}

void *LocalAlloc(int flags, int bytes)
{
	void *p = (flags & LMEM_ZEROINIT) ? calloc(1, bytes) : malloc(bytes);
	errno = p ? 0 : 8; /* ERROR_NOT_ENOUGH_MEMORY */
	return p;
}

void *LocalFree(void *memory)
{
	free(memory);
	errno = 0;
	return NULL;
}

void *LocalReAlloc(void *memory, int bytes, int flags)
{
	void *p = realloc(memory, bytes);
	errno = p ? 0 : 8;
	return p;
}

/* A named mutex exists while any process holds a handle to it: each holder keeps a shared lock on
 * a file named after it, so an exclusive lock can be had only by the first. */
void *CreateMutex(void *attributes, int initial_owner, const char *name)
{
	char path[512];
	int exists = 0;
	snprintf(path, sizeof path, "/tmp/coredll-mutex-%s", name ? name : "");
	for (char *c = path + strlen("/tmp/"); *c; c++)
		if (*c == '/')
			*c = '_';
	int fd = open(path, O_RDWR | O_CREAT, 0666);
	if (fd < 0)
		return NULL;
	if (flock(fd, LOCK_EX | LOCK_NB) != 0)
		exists = 1;
	flock(fd, LOCK_SH);
	pthread_mutex_lock(&device_lock);
	void *h = new_object(KIND_MUTEX);
	if (h) {
		struct object *m = handle_object(h, KIND_MUTEX);
		m->fd = fd;
		m->owned = initial_owner && !exists;
	} else
		close(fd);
	pthread_mutex_unlock(&device_lock);
	errno = !h ? ENOMEM : exists ? ERROR_ALREADY_EXISTS : 0;
	return h;
}

int ReleaseMutex(void *handle)
{
	pthread_mutex_lock(&device_lock);
	struct object *m = handle_object(handle, KIND_MUTEX);
	int ok = m != NULL && m->owned;
	if (ok)
		m->owned = 0;
	pthread_mutex_unlock(&device_lock);
	errno = ok ? 0 : m ? ERROR_NOT_OWNER : ERROR_INVALID_HANDLE;
	return ok;
}

/* SPI_GETPLATFORMTYPE (0x101) and SPI_GETOEMINFO (0x102); param is the buffer's size. */
int SystemParametersInfo(unsigned action, unsigned param, char *buffer, unsigned win_ini)
{
	const char *text = action == 0x101 ? "PocketPC" : action == 0x102 ? "Velrara handheld" : NULL;
	if (!text || !buffer || param <= strlen(text))
		return 0;
	strcpy(buffer, text);
	return 1;
}

/* IOCTL_HAL_GET_DEVICEID: the device ID is this machine's /etc/machine-id. */
int KernelIoControl(unsigned code, void *in, int in_size, char *out, int out_size, int *returned)
{
	char id[64] = "";
	FILE *f = code == 0x01010054 ? fopen("/etc/machine-id", "r") : NULL;
	if (!f) {
		errno = ERROR_NOT_SUPPORTED;
		return 0;
	}
	if (!fgets(id, sizeof id, f))
		id[0] = 0;
	fclose(f);
	id[strcspn(id, "\r\n")] = 0;
	int length = (int)strlen(id);
	if (!out || out_size < length) {
		errno = ERROR_INSUFFICIENT_BUFFER;
		return 0;
	}
	memcpy(out, id, length);
	if (returned)
		*returned = length;
	errno = 0;
	return 1;
}

/* Key input: Windows virtual keys become X key codes, pressed and released through XTest. */
static Display *display;

static KeySym virtual_key_symbol(unsigned vk)
{
	if ((vk >= '0' && vk <= '9'))
		return vk;
	if (vk >= 'A' && vk <= 'Z')
		return vk - 'A' + XK_a;
	if (vk >= 0x70 && vk <= 0x7b)
		return XK_F1 + (vk - 0x70);
	switch (vk) {
	case 0x08: return XK_BackSpace;
	case 0x09: return XK_Tab;
	case 0x0D: return XK_Return;
	case 0x10: return XK_Shift_L;
	case 0x11: return XK_Control_L;
	case 0x1B: return XK_Escape;
	case 0x20: return XK_space;
	case 0x2E: return XK_Delete;
	case 0xBA: return XK_semicolon;
	case 0xBB: return XK_equal;
	case 0xBC: return XK_comma;
	case 0xBD: return XK_minus;
	case 0xBE: return XK_period;
	case 0xBF: return XK_slash;
	case 0xC0: return XK_grave;
	case 0xDB: return XK_bracketleft;
	case 0xDC: return XK_backslash;
	case 0xDD: return XK_bracketright;
	case 0xDE: return XK_apostrophe;
	default: return NoSymbol;
	}
}

static int key_code(unsigned vk)
{
	if (!display && !(display = XOpenDisplay(NULL)))
		return 0;
	KeySym symbol = virtual_key_symbol(vk);
	return symbol == NoSymbol ? 0 : XKeysymToKeycode(display, symbol);
}

static int send_key(unsigned vk, int release)
{
	int code = key_code(vk);
	if (!code)
		return 0;
	char down[32];   /* the X server drops a press of a key that is still down: release it first */
	if (!release && XQueryKeymap(display, down) && (down[code / 8] >> (code % 8) & 1))
		XTestFakeKeyEvent(display, code, False, CurrentTime);
	XTestFakeKeyEvent(display, code, !release, CurrentTime);
	XFlush(display);
	return 1;
}

struct keyboard_input { uint32_t type; uint16_t vk, scan_code; uint32_t flags, time, extra_info, padding1, padding2; };

/* Keyboard input only (type 1); flag 2 is a key release. Returns how many were sent. */
unsigned SendInput(unsigned count, const struct keyboard_input *inputs, int size)
{
	unsigned sent = 0;
	for (unsigned i = 0; i < count; i++) {
		const struct keyboard_input *input = (const void *)((const char *)inputs + (size_t)i * size);
		if (input->type == 1 && send_key(input->vk, input->flags & 2))
			sent++;
	}
	return sent;
}

void keybd_event(unsigned char vk, unsigned char scan, int flags, int extra_info)
{
	errno = send_key(vk, flags & 2) ? 0 : ERROR_INVALID_PARAMETER;
}

/* Map type 0: virtual key to the display's key code, 0 when there is none. */
int MapVirtualKey(unsigned code, unsigned map_type)
{
	int result = map_type == 0 ? key_code(code) : 0;
	errno = 0;
	return result;
}
