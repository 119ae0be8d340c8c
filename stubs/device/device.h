/* Stand-in for the handheld's native libraries (coredll.dll, decodeApi.dll): what the two share.
 * Handles are small numbers into one table kept by libcoredll.so. */
#ifndef DEVICE_H
#define DEVICE_H
#include <pthread.h>
#include <stdint.h>

#define ERROR_INVALID_HANDLE 6
#define ERROR_NOT_SUPPORTED 50
#define ERROR_INVALID_PARAMETER 87
#define ERROR_INSUFFICIENT_BUFFER 122
#define ERROR_ALREADY_EXISTS 183
#define ERROR_NOT_OWNER 288
#define DEVICE_COUNT 9

enum object_kind { KIND_FREE, KIND_EVENT, KIND_DECODER, KIND_MUTEX };

struct object {
	enum object_kind kind;
	int manual_reset, signaled, closed, waiters;
	int device;        /* KIND_DECODER: 1 for "DCD1:" */
	int fd, owned;     /* KIND_MUTEX */
};

extern pthread_mutex_t device_lock;
/* Called with device_lock held; NULL when the handle is not of that kind. */
struct object *handle_object(void *handle, enum object_kind kind);
/* Sets an event without taking device_lock (the caller holds it). */
int event_set_locked(void *handle);
/* The capability bits of "DCDn:", 0 when there is no such device. */
int device_caps(int device);
#endif
