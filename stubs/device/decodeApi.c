/* Stand-in for the handheld's decoder library decodeApi.dll (libdecodeApi.so). Scans come from the
 * file named by DECODE_SCAN_FILE: each line appended to it after a decoder is first used is one
 * barcode read (empty lines are skipped) on the barcode device (DCD1:). Parameters, wedge flags and requests are kept in
 * memory; a request's event is set, or its message window called, when a scan arrives. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <time.h>
#include <unistd.h>
#include "device.h"

#define PARAM_COUNT 32
#define MAX_SCANS 64
#define MAX_REQUESTS 64
#define MAX_TEXT 256
#define POST_RECURRING 0x0100
#define PARAM_INDEX 0xA00F0000u
#define PARAM_MIN 0xA00F0001u
#define PARAM_MAX 0xA00F0002u
#define PARAM_TRIG_BUSY 0xA00F0003u

struct param { int index, val; };
struct param_limit { int index, min, max; };
struct scan { char text[MAX_TEXT]; int code_id; };
typedef void (*message_window)(unsigned msg, intptr_t wparam, intptr_t lparam);
struct request { int id, recurring, device; void *event; message_window window; unsigned msg; };

static int params[PARAM_COUNT];
static int wedge_flags;
static time_t trigger_until; /* 0: no soft trigger; -1: one without a time limit */
static struct scan queue[MAX_SCANS];
static int queued;
static struct request requests[MAX_REQUESTS];
static int next_request_id = 1;
static pthread_t reader;
static int reader_started;
static pthread_cond_t scan_arrived = PTHREAD_COND_INITIALIZER;

/* Parameters 0-15 are switches (0 or 1), 16-31 take 0 to 255. */
static int param_max(int index) { return index < 16 ? 1 : 255; }

static void start_reader(void);

/* Called with device_lock held; the scan file is watched from the first call on a decoder. */
static int device_of(void *handle)
{
	struct object *o = handle_object(handle, KIND_DECODER);
	if (o)
		start_reader();
	return o ? o->device : 0;
}

static int trigger_busy(void)
{
	if (trigger_until > 0 && time(NULL) >= trigger_until)
		trigger_until = 0;
	return trigger_until != 0;
}

static unsigned test_param(int index, int val)
{
	if (index < 0 || index >= PARAM_COUNT)
		return PARAM_INDEX;
	if (val < 0)
		return PARAM_MIN;
	if (val > param_max(index))
		return PARAM_MAX;
	return trigger_busy() ? PARAM_TRIG_BUSY : 0;
}

/* Numeric symbologies by length, anything else Code 128 (CodeId values). */
static int code_id_of(const char *text)
{
	size_t n = strlen(text);
	if (n == 0 || strspn(text, "0123456789") != n)
		return 8;
	return n == 13 ? 11 : n == 12 ? 9 : n == 8 ? 12 : 4;
}

/* A message window is called from a thread of its own that then ends, so that the runtime which
 * owns the window does not keep the scan reader as one of its threads. */
static void *call_window(void *request)
{
	struct request *r = request;
	r->window(r->msg, r->id, 0);
	free(r);
	return NULL;
}

static void deliver(const char *line)
{
	struct request *calls[MAX_REQUESTS];
	int count = 0;
	pthread_mutex_lock(&device_lock);
	if (queued < MAX_SCANS) {
		snprintf(queue[queued].text, MAX_TEXT, "%s", line);
		queue[queued].code_id = code_id_of(line);
		queued++;
	}
	for (int i = 0; i < MAX_REQUESTS; i++) {
		struct request *r = &requests[i];
		if (!r->id || !(device_caps(r->device) & 0x0002))
			continue;
		if (r->event)
			event_set_locked(r->event);
		else if (r->window && (calls[count] = malloc(sizeof *r)))
			*calls[count++] = *r;
		if (!r->recurring)
			r->id = 0;
	}
	pthread_cond_broadcast(&scan_arrived);
	pthread_mutex_unlock(&device_lock);
	for (int i = 0; i < count; i++) {
		pthread_t caller;
		if (pthread_create(&caller, NULL, call_window, calls[i]) == 0)
			pthread_join(caller, NULL);
	}
}

static void *read_scans(void *start)
{
	const char *path = getenv("DECODE_SCAN_FILE");
	struct stat st;
	off_t position = *(off_t *)start;
	char line[MAX_TEXT];
	size_t length = 0;
	for (;; usleep(50000)) {
		if (!path || stat(path, &st) != 0)
			continue;
		if (st.st_size < position)
			position = 0, length = 0;
		if (st.st_size == position)
			continue;
		FILE *f = fopen(path, "r");
		if (!f || fseeko(f, position, SEEK_SET) != 0) {
			if (f)
				fclose(f);
			continue;
		}
		int c;
		while ((c = fgetc(f)) != EOF) {
			position++;
			if (c == '\n') {
				line[length] = 0;
				if (length && line[length - 1] == '\r')
					line[length - 1] = 0;
				if (line[0])
					deliver(line);
				length = 0;
			} else if (length < sizeof line - 1)
				line[length++] = (char)c;
		}
		fclose(f);
	}
	return NULL;
}

static void start_reader(void)
{
	static off_t start;
	struct stat st;
	const char *path = getenv("DECODE_SCAN_FILE");
	if (reader_started)
		return;
	start = path && stat(path, &st) == 0 ? st.st_size : 0;
	if (pthread_create(&reader, NULL, read_scans, &start) == 0) {
		pthread_detach(reader);
		reader_started = 1;
	}
}

int DecodeGetParam(int index)
{
	pthread_mutex_lock(&device_lock);
	int val = index >= 0 && index < PARAM_COUNT ? params[index] : -1;
	pthread_mutex_unlock(&device_lock);
	return val;
}

int DecodeGetParams(struct param *array, int count)
{
	int ok = 1;
	pthread_mutex_lock(&device_lock);
	for (int i = 0; i < count; i++) {
		if (array[i].index < 0 || array[i].index >= PARAM_COUNT)
			ok = 0;
		else
			array[i].val = params[array[i].index];
	}
	pthread_mutex_unlock(&device_lock);
	return ok;
}

/* All values are checked first: nothing is set unless every one is accepted. */
int DecodeSetParams(struct param *array, int count)
{
	int ok = 1;
	pthread_mutex_lock(&device_lock);
	for (int i = 0; i < count && ok; i++)
		ok = test_param(array[i].index, array[i].val) == 0;
	for (int i = 0; i < count && ok; i++)
		params[array[i].index] = array[i].val;
	pthread_mutex_unlock(&device_lock);
	return ok;
}

int DecodeSetParam(int index, int val)
{
	struct param p = { index, val };
	return DecodeSetParams(&p, 1);
}

/* 0 when every value would be accepted, else the DecodeErrorCode of the first one refused, widened
 * with its sign as on the 32-bit device. */
intptr_t DecodeTestParams(struct param *array, int count)
{
	unsigned result = 0;
	pthread_mutex_lock(&device_lock);
	for (int i = 0; i < count && !result; i++)
		result = test_param(array[i].index, array[i].val);
	pthread_mutex_unlock(&device_lock);
	return (intptr_t)(int32_t)result;
}

int DecodeGetParamLimits(struct param_limit *array, int count)
{
	for (int i = 0; i < count; i++) {
		if (array[i].index < 0 || array[i].index >= PARAM_COUNT)
			return 0;
		array[i].min = 0;
		array[i].max = param_max(array[i].index);
	}
	return 1;
}

static int is_input_type(int type) { return type == 0x1000 || type == 0x2000 || type == 0x4000; }

int DecodeGetWedge(int type)
{
	return is_input_type(type) && (wedge_flags & type) != 0;
}

int DecodeSetWedge(int type, int enable)
{
	if (!is_input_type(type))
		return 0;
	wedge_flags = enable ? wedge_flags | type : wedge_flags & ~type;
	return 1;
}

int DecodeGetDeviceCaps(void *handle)
{
	pthread_mutex_lock(&device_lock);
	int caps = device_caps(device_of(handle));
	pthread_mutex_unlock(&device_lock);
	return caps;
}

int DecodeEnumDevices(int *caps)
{
	for (int i = 0; i < DEVICE_COUNT; i++)
		caps[i] = device_caps(i + 1);
	return 1;
}

int DecodeGetFriendlyName(void *handle, int *length, char *text, int max)
{
	pthread_mutex_lock(&device_lock);
	int device = device_of(handle);
	pthread_mutex_unlock(&device_lock);
	if (!device)
		return 0;
	snprintf(text, max, "DCD%d: %s", device, device == 1 ? "Barcode Decoder" : "Magnetic Stripe Reader");
	*length = (int)strlen(text);
	return 1;
}

/* The input type must be one the device has (Barcode 0x1000 needs cap 2, Msr 0x2000 cap 4, Rfid
 * 0x4000 cap 8); timeout is in 100 ms steps, 0 to 255, 0 without a limit. */
int DecodeSoftTrigger(void *handle, int type, int timeout)
{
	pthread_mutex_lock(&device_lock);
	int ok = is_input_type(type) && timeout >= 0 && timeout <= 255 &&
		(device_caps(device_of(handle)) & (type >> 11));
	if (ok)
		trigger_until = timeout ? time(NULL) + (timeout + 9) / 10 : -1;
	pthread_mutex_unlock(&device_lock);
	return ok;
}

int DecodeSoftTriggerStop(void)
{
	pthread_mutex_lock(&device_lock);
	int was_busy = trigger_busy();
	trigger_until = 0;
	pthread_mutex_unlock(&device_lock);
	return was_busy;
}

static int post(void *handle, int type, void *event, message_window window, unsigned msg)
{
	int id = -1;
	pthread_mutex_lock(&device_lock);
	int device = device_of(handle);
	for (int i = 0; device && i < MAX_REQUESTS; i++) {
		if (!requests[i].id) {
			id = next_request_id++;
			requests[i] = (struct request){ id, (type & POST_RECURRING) != 0, device, event, window, msg };
			break;
		}
	}
	pthread_mutex_unlock(&device_lock);
	return id;
}

/* Waits until a scan is queued on the device; -1 for a handle that is no decoder. */
int DecodePostRequestWait(void *handle, int type)
{
	pthread_mutex_lock(&device_lock);
	int device = device_of(handle);
	while (device && (device_caps(device) & 0x0002) && queued == 0)
		pthread_cond_wait(&scan_arrived, &device_lock);
	int id = device && queued ? next_request_id++ : -1;
	pthread_mutex_unlock(&device_lock);
	return id;
}

int DecodePostRequestEvent(void *handle, int type, void *event)
{
	return event ? post(handle, type, event, NULL, 0) : -1;
}

int DecodePostRequestMsg(void *handle, int type, void *window, unsigned msg)
{
	return window ? post(handle, type, NULL, (message_window)window, msg) : -1;
}

int DecodeCancelRequest(void *handle, int id)
{
	int found = 0;
	pthread_mutex_lock(&device_lock);
	for (int i = 0; i < MAX_REQUESTS; i++) {
		if (requests[i].id && requests[i].id == id && device_of(handle) == requests[i].device) {
			requests[i].id = 0;
			found = 1;
		}
	}
	pthread_mutex_unlock(&device_lock);
	return found;
}

/* The oldest queued scan: its length (0 when the queue is empty, -1 for a bad handle). */
int DecodeReadString(void *handle, int id, int *length, char *text, int max, int *code_id)
{
	pthread_mutex_lock(&device_lock);
	int result = -1;
	if (device_of(handle) && max > 0) {
		result = 0;
		text[0] = 0;
		if (queued && (device_caps(device_of(handle)) & 0x0002)) {
			snprintf(text, max + 1, "%s", queue[0].text);
			result = (int)strlen(text);
			*code_id = queue[0].code_id;
			memmove(queue, queue + 1, sizeof queue[0] * --queued);
		}
		*length = result;
	}
	pthread_mutex_unlock(&device_lock);
	return result;
}

/* The code ID of the scan that ReadString gives next, 0 (NoData) when none is queued. */
int DecodeGetCodeID(void *handle, int id)
{
	pthread_mutex_lock(&device_lock);
	int code_id = device_of(handle) && queued ? queue[0].code_id : 0;
	pthread_mutex_unlock(&device_lock);
	return code_id;
}

int DecodeFlushData(void *handle)
{
	pthread_mutex_lock(&device_lock);
	int ok = device_of(handle) != 0;
	if (ok)
		queued = 0;
	pthread_mutex_unlock(&device_lock);
	return ok;
}

/* The good-read beep: LabelRead/TagWrite 0, TagRead 1, TagWriteFailed 3. */
int DecodeGoodRead(unsigned type)
{
	return type == 0 || type == 1 || type == 3;
}
