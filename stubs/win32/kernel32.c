/*
 * Stand-in for the Windows kernel32.dll functions the parts call, built into libzwin32.so.
 *
 * Named kernel objects are shared across processes through this machine's POSIX shared memory
 * (/dev/shm): a named event is a shared block "/zwin32.ev.<name>" holding the creating process id
 * and a process-shared semaphore used as the event's signalled state; a named file mapping backed
 * by the paging file is the shared block "/zwin32.fm.<name>". As on Windows, a named event lives
 * while the process that created it lives: CreateEvent on an event whose creator has gone starts
 * it afresh, and opening such an event fails.
 *
 * OutputDebugStringA speaks the Windows debug-output protocol (DBWIN) to a viewer such as
 * DebugViewer.exe: wait for DBWIN_BUFFER_READY, write the process id and the text into the
 * DBWIN_BUFFER section, set DBWIN_DATA_READY. With no viewer running it returns at once.
 */
#include <errno.h>
#include <fcntl.h>
#include <semaphore.h>
#include <signal.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <sys/mman.h>
#include <sys/stat.h>
#include <time.h>
#include <unistd.h>

#define WAIT_OBJECT_0 0u
#define WAIT_TIMEOUT 0x102u
#define WAIT_FAILED 0xFFFFFFFFu
#define INFINITE 0xFFFFFFFFu
#define FILE_MAP_WRITE 0x0002u

typedef struct {
	int32_t owner;       /* process id of the creator */
	sem_t state;         /* 1 = signalled, 0 = not signalled */
} k32_event_block;

typedef struct {
	int kind;            /* K32_EVENT or K32_MAPPING */
	int manual;          /* manual-reset event */
	k32_event_block *ev; /* the event's block (shared when named) */
	int shared;
	int fd;              /* the mapping's shared-memory file */
	uint32_t size;
} k32_handle;

enum { K32_EVENT = 0x45564e54, K32_MAPPING = 0x4d415050 };

typedef struct k32_view { void *addr; size_t len; struct k32_view *next; } k32_view;
static k32_view *k32_views;

static void k32_shm_name(char *out, size_t n, const char *prefix, const char *name)
{
	size_t i = strlen(prefix);
	strncpy(out, prefix, n);
	for (; *name && i + 1 < n; name++)
		out[i++] = (*name == '/' || *name == '\\') ? '_' : *name;
	out[i] = 0;
}

static int k32_alive(int32_t pid)
{
	return pid > 0 && (kill(pid, 0) == 0 || errno == EPERM);
}

/* Opens (create != 0: creates) the shared block of a named event. */
static k32_event_block *k32_event_open(const char *name, int create, int initial)
{
	char shm[256];
	struct stat st;
	k32_event_block *ev;
	int fd;

	k32_shm_name(shm, sizeof shm, "/zwin32.ev.", name);
	fd = shm_open(shm, O_RDWR | (create ? O_CREAT : 0), 0666);
	if (fd < 0)
		return NULL;
	if (fstat(fd, &st) != 0 || (st.st_size < (off_t)sizeof *ev && ftruncate(fd, sizeof *ev) != 0)) {
		close(fd);
		return NULL;
	}
	ev = mmap(NULL, sizeof *ev, PROT_READ | PROT_WRITE, MAP_SHARED, fd, 0);
	close(fd);
	if (ev == MAP_FAILED)
		return NULL;
	if (!k32_alive(ev->owner)) {
		if (!create) {
			munmap(ev, sizeof *ev);
			return NULL;
		}
		sem_init(&ev->state, 1, initial ? 1 : 0);
		ev->owner = getpid();
	}
	return ev;
}

void *CreateEvent(void *attributes, int manualReset, int initialState, const char *name)
{
	k32_handle *h = calloc(1, sizeof *h);
	h->kind = K32_EVENT;
	h->manual = manualReset;
	if (name != NULL) {
		h->shared = 1;
		h->ev = k32_event_open(name, 1, initialState);
	} else {
		h->ev = calloc(1, sizeof *h->ev);
		sem_init(&h->ev->state, 0, initialState ? 1 : 0);
	}
	if (h->ev == NULL) {
		free(h);
		return NULL;
	}
	return h;
}

int SetEvent(void *handle)
{
	k32_handle *h = handle;
	int value = 0;
	if (h == NULL || h->kind != K32_EVENT)
		return 0;
	sem_getvalue(&h->ev->state, &value);
	if (value < 1)
		sem_post(&h->ev->state);
	return 1;
}

uint32_t WaitForSingleObject(void *handle, uint32_t milliseconds)
{
	k32_handle *h = handle;
	struct timespec until;
	int rc;
	if (h == NULL || h->kind != K32_EVENT)
		return WAIT_FAILED;
	if (milliseconds == INFINITE) {
		while ((rc = sem_wait(&h->ev->state)) != 0 && errno == EINTR)
			;
	} else {
		clock_gettime(CLOCK_REALTIME, &until);
		until.tv_sec += milliseconds / 1000;
		until.tv_nsec += (long)(milliseconds % 1000) * 1000000L;
		if (until.tv_nsec >= 1000000000L) {
			until.tv_sec++;
			until.tv_nsec -= 1000000000L;
		}
		while ((rc = sem_timedwait(&h->ev->state, &until)) != 0 && errno == EINTR)
			;
		if (rc != 0 && errno == ETIMEDOUT)
			return WAIT_TIMEOUT;
	}
	if (rc != 0)
		return WAIT_FAILED;
	if (h->manual)
		sem_post(&h->ev->state);   /* a manual-reset event stays signalled */
	return WAIT_OBJECT_0;
}

void *CreateFileMapping(void *file, void *attributes, uint32_t protect, uint32_t sizeHigh, uint32_t sizeLow, const char *name)
{
	char shm[256];
	struct stat st;
	k32_handle *h;
	int fd;

	if (file != (void *)(intptr_t)-1 || sizeHigh != 0 || name == NULL)
		return NULL;   /* only named sections backed by the paging file */
	k32_shm_name(shm, sizeof shm, "/zwin32.fm.", name);
	fd = shm_open(shm, O_RDWR | O_CREAT, 0666);
	if (fd < 0)
		return NULL;
	if (fstat(fd, &st) != 0 || (st.st_size < (off_t)sizeLow && ftruncate(fd, sizeLow) != 0)) {
		close(fd);
		return NULL;
	}
	h = calloc(1, sizeof *h);
	h->kind = K32_MAPPING;
	h->fd = fd;
	h->size = st.st_size > (off_t)sizeLow ? (uint32_t)st.st_size : sizeLow;
	return h;
}

void *MapViewOfFile(void *mapping, uint32_t access, uint32_t offsetHigh, uint32_t offsetLow, uint32_t bytes)
{
	k32_handle *h = mapping;
	k32_view *v;
	void *addr;
	size_t len;
	if (h == NULL || h->kind != K32_MAPPING || offsetHigh != 0 || offsetLow > h->size)
		return NULL;
	len = bytes ? bytes : h->size - offsetLow;
	addr = mmap(NULL, len, PROT_READ | ((access & FILE_MAP_WRITE) ? PROT_WRITE : 0), MAP_SHARED, h->fd, offsetLow);
	if (addr == MAP_FAILED)
		return NULL;
	v = malloc(sizeof *v);
	v->addr = addr;
	v->len = len;
	v->next = k32_views;
	k32_views = v;
	return addr;
}

int UnmapViewOfFile(void *address)
{
	k32_view **p, *v;
	for (p = &k32_views; (v = *p) != NULL; p = &v->next)
		if (v->addr == address) {
			*p = v->next;
			munmap(v->addr, v->len);
			free(v);
			return 1;
		}
	return 0;
}

int CloseHandle(void *handle)
{
	k32_handle *h = handle;
	if (h == NULL)
		return 0;
	if (h->kind == K32_EVENT) {
		if (h->shared)
			munmap(h->ev, sizeof *h->ev);
		else
			free(h->ev);
	} else if (h->kind == K32_MAPPING) {
		close(h->fd);
	} else {
		return 0;
	}
	h->kind = 0;
	free(h);
	return 1;
}

void OutputDebugStringA(const char *text)
{
	char shm[256];
	k32_handle bufferReady = { K32_EVENT }, dataReady = { K32_EVENT };
	struct stat st;
	char *buffer;
	size_t len;
	int fd;

	if (text == NULL)
		return;
	bufferReady.ev = k32_event_open("DBWIN_BUFFER_READY", 0, 0);
	dataReady.ev = k32_event_open("DBWIN_DATA_READY", 0, 0);
	k32_shm_name(shm, sizeof shm, "/zwin32.fm.", "DBWIN_BUFFER");
	fd = shm_open(shm, O_RDWR, 0);
	if (bufferReady.ev != NULL && dataReady.ev != NULL && fd >= 0 && fstat(fd, &st) == 0 && st.st_size > 5) {
		buffer = mmap(NULL, st.st_size, PROT_READ | PROT_WRITE, MAP_SHARED, fd, 0);
		if (buffer != MAP_FAILED) {
			if (WaitForSingleObject(&bufferReady, 10000) == WAIT_OBJECT_0) {
				*(uint32_t *)buffer = (uint32_t)getpid();
				len = strlen(text);
				if (len > (size_t)st.st_size - 5)
					len = st.st_size - 5;
				memcpy(buffer + 4, text, len);
				buffer[4 + len] = 0;
				SetEvent(&dataReady);
			}
			munmap(buffer, st.st_size);
		}
	}
	if (fd >= 0)
		close(fd);
	if (bufferReady.ev != NULL)
		munmap(bufferReady.ev, sizeof *bufferReady.ev);
	if (dataReady.ev != NULL)
		munmap(dataReady.ev, sizeof *dataReady.ev);
}

/* SetEnvironmentVariableA: sets (or with a null value removes) a variable of this process. */
int SetEnvironmentVariableA(const char *name, const char *value)
{
	if (name == NULL || *name == 0)
		return 0;
	return (value != NULL ? setenv(name, value, 1) : unsetenv(name)) == 0;
}

/*
 * System information for the install wizard's system check (SysReq), from this machine:
 * GetVersionEx gives the kernel's release (uname) as the version numbers, platform NT and no
 * service pack; GlobalMemoryStatus the physical memory and swap (sysinfo), with sizes over 4 GB
 * given as 0xFFFFFFFF as Windows does; GetDiskFreeSpaceEx the space of the file system holding the
 * folder named, or its nearest existing parent (a drive name such as "C:" means the root).
 */
#include <stdio.h>
#include <sys/statvfs.h>
#include <sys/sysinfo.h>
#include <sys/utsname.h>

typedef struct
{
	uint32_t dwOSVersionInfoSize, dwMajorVersion, dwMinorVersion, dwBuildNumber, dwPlatformId;
	char szCSDVersion[128];
} k32_osversioninfo;

typedef struct
{
	uint32_t dwLength, dwMemoryLoad, dwTotalPhys, dwAvailPhys, dwTotalPageFile, dwAvailPageFile, dwTotalVirtual, dwAvailVirtual;
} k32_memorystatus;

int GetVersionEx(k32_osversioninfo *info)
{
	struct utsname u;
	unsigned major = 0, minor = 0, build = 0;
	if (info == NULL || uname(&u) != 0)
		return 0;
	sscanf(u.release, "%u.%u.%u", &major, &minor, &build);
	info->dwMajorVersion = major;
	info->dwMinorVersion = minor;
	info->dwBuildNumber = build;
	info->dwPlatformId = 2;		/* VER_PLATFORM_WIN32_NT */
	info->szCSDVersion[0] = 0;
	return 1;
}

static uint32_t k32_clip(unsigned long long bytes)
{
	return bytes > 0xFFFFFFFFull ? 0xFFFFFFFFu : (uint32_t)bytes;
}

void GlobalMemoryStatus(k32_memorystatus *status)
{
	struct sysinfo s;
	if (status == NULL || sysinfo(&s) != 0)
		return;
	unsigned long long unit = s.mem_unit, total = s.totalram * unit, avail = s.freeram * unit;
	status->dwLength = sizeof *status;
	status->dwMemoryLoad = total ? (uint32_t)(100 - avail * 100 / total) : 0;
	status->dwTotalPhys = k32_clip(total);
	status->dwAvailPhys = k32_clip(avail);
	status->dwTotalPageFile = k32_clip(total + s.totalswap * unit);
	status->dwAvailPageFile = k32_clip(avail + s.freeswap * unit);
	status->dwTotalVirtual = k32_clip(total + s.totalswap * unit);
	status->dwAvailVirtual = k32_clip(avail + s.freeswap * unit);
}

int GetDiskFreeSpaceEx(const char *directory, int64_t *freeBytesAvailable, int64_t *totalBytes, int64_t *totalFreeBytes)
{
	char path[4096];
	struct statvfs st;
	char *p;
	if (directory == NULL || (directory[0] && directory[1] == ':'))
		strcpy(path, "/");
	else
		snprintf(path, sizeof path, "%s", directory);
	for (p = path; *p; p++)
		if (*p == '\\')
			*p = '/';
	while (statvfs(path, &st) != 0)
	{
		p = strrchr(path, '/');
		if (p == NULL)
			strcpy(path, ".");
		else if (p == path)
			path[1] = 0;
		else
			*p = 0;
	}
	if (freeBytesAvailable) *freeBytesAvailable = (int64_t)st.f_bavail * st.f_frsize;
	if (totalBytes) *totalBytes = (int64_t)st.f_blocks * st.f_frsize;
	if (totalFreeBytes) *totalFreeBytes = (int64_t)st.f_bfree * st.f_frsize;
	return 1;
}
