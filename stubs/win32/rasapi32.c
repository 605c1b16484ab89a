/*
 * Stand-in for the Windows rasapi32.dll functions the parts call (ANSI entry points), built into
 * libzwin32.so. There is no modem line or VPN server here; a dial is played out on this machine.
 *
 * Phone book: a plain INI-style file, one "[entry]" section per entry with its phone number, type,
 * device, framing protocol, options, protocols, VPN strategy and encryption. A call that names no
 * phone book uses the file named by the environment variable ZAFARI_RAS_PBK, by default
 * /tmp/zafari-ras.pbk. RasEnumDevices lists the stand-in modem (stubs/modem: the file named by
 * ZMODEM_STATE, unless it says "present 0") as a device of type "modem" named by its model, then the
 * devices the entries of that default phone book name.
 *
 * Dial (RasDialA with a RasDialFunc1 notifier): an entry that is not in the phone book fails at once
 * with ERROR_CANNOT_FIND_PHONEBOOK_ENTRY. Otherwise RasDial returns a connection handle and a thread
 * of its own reports the steps OpenPort, PortOpened, ConnectDevice, DeviceConnected,
 * AllDevicesConnected, Authenticate, AuthNotify, AuthProject, Authenticated and Connected through
 * the notifier, 50 ms apart. RasHangUp ends a dial or a connection. RasGetConnectionStatistics
 * counts from the moment of connection: the time connected and the bytes and frames this machine's
 * network interfaces (all but lo, from /proc/net/dev) sent and received since then; the link speed
 * is ZAFARI_RAS_BPS (default 115200).
 *
 * RasConnectionNotification accepts the registration but cannot signal the caller's event: the wait
 * handle of a managed process is not a kernel object this library can set.
 */
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>
#include <unistd.h>

typedef uint32_t DWORD;

#define ERROR_INVALID_HANDLE 6u
#define ERROR_INVALID_PARAMETER 87u
#define ERROR_BUFFER_TOO_SMALL 603u
#define ERROR_INVALID_SIZE 632u
#define ERROR_CANNOT_OPEN_PHONEBOOK 621u
#define ERROR_CANNOT_FIND_PHONEBOOK_ENTRY 623u
#define ERROR_INVALID_CALLBACK 631u /* not a RAS name: used for a notifier type other than 1 */
#define WM_RASDIALEVENT 0xCCCDu

#define RASCS_OpenPort 0
#define RASCS_PortOpened 1
#define RASCS_ConnectDevice 2
#define RASCS_DeviceConnected 3
#define RASCS_AllDevicesConnected 4
#define RASCS_Authenticate 5
#define RASCS_AuthNotify 6
#define RASCS_AuthProject 10
#define RASCS_Authenticated 14
#define RASCS_Connected 0x2000

typedef struct { unsigned char a, b, c, d; } RASIPADDR;

typedef struct {
	DWORD dwSize;
	DWORD dwfOptions;
	DWORD dwCountryID;
	DWORD dwCountryCode;
	char szAreaCode[11];
	char szLocalPhoneNumber[129];
	DWORD dwAlternateOffset;
	RASIPADDR ipaddr, ipaddrDns, ipaddrDnsAlt, ipaddrWins, ipaddrWinsAlt;
	DWORD dwFrameSize;
	DWORD dwfNetProtocols;
	DWORD dwFramingProtocol;
	char szScript[260];
	char szAutodialDll[260];
	char szAutodialFunc[260];
	char szDeviceType[17];
	char szDeviceName[129];
	char szX25PadType[33];
	char szX25Address[201];
	char szX25Facilities[201];
	char szX25UserData[201];
	DWORD dwChannels;
	DWORD dwReserved1;
	DWORD dwReserved2;
	DWORD dwSubEntries;
	DWORD dwDialMode;
	DWORD dwDialExtraPercent;
	DWORD dwDialExtraSampleSeconds;
	DWORD dwHangUpExtraPercent;
	DWORD dwHangUpExtraSampleSeconds;
	DWORD dwIdleDisconnectSeconds;
	DWORD dwType;
	DWORD dwEncryptionType;
	DWORD dwCustomAuthKey;
	unsigned char guidId[16];
	char szCustomDialDll[260];
	DWORD dwVpnStrategy;
	DWORD dwfOptions2;
	DWORD dwfOptions3;
	char szDnsSuffix[256];
	DWORD dwTcpWindowSize;
	char szPrerequisitePbk[260];
	char szPrerequisiteEntry[257];
	DWORD dwRedialCount;
	DWORD dwRedialPause;
} RASENTRYA;

typedef struct {
	DWORD dwSize;
	char szEntryName[257];
	char szPhoneNumber[129];
	char szCallbackNumber[129];
	char szUserName[257];
	char szPassword[257];
	char szDomain[16];
	DWORD dwSubEntry;
	uintptr_t dwCallbackId;
} RASDIALPARAMSA;

typedef struct {
	DWORD dwSize;
	void *hrasconn;
	char szEntryName[257];
	char szDeviceType[17];
	char szDeviceName[129];
	char szPhonebook[260];
	DWORD dwSubEntry;
} RASCONNA;

typedef struct {
	DWORD dwSize;
	char szDeviceType[17];
	char szDeviceName[129];
} RASDEVINFOA;

typedef struct {
	DWORD dwSize;
	DWORD dwBytesXmited, dwBytesRcved, dwFramesXmited, dwFramesRcved;
	DWORD dwCrcErr, dwTimeoutErr, dwAlignmentErr, dwHardwareOverrunErr, dwFramingErr, dwBufferOverrunErr;
	DWORD dwCompressionRatioIn, dwCompressionRatioOut;
	DWORD dwBps;
	DWORD dwConnectDuration;
} RAS_STATS;

typedef void (*RasDialFunc1)(void *hrasconn, unsigned int unMsg, int rascs, DWORD dwError, DWORD dwExtendedError);

/* ---- phone book ---- */

typedef struct {
	char name[257], phone[129], devtype[17], devname[129];
	DWORD type, framing, options, protocols, vpnstrategy, encryption;
} ras_entry;

#define RAS_MAXENTRIES 64
static pthread_mutex_t g_ras_lock = PTHREAD_MUTEX_INITIALIZER;

static void ras_pbk_path(const char *pbk, char *out, size_t n)
{
	const char *env = getenv("ZAFARI_RAS_PBK");
	if (pbk && *pbk)
		snprintf(out, n, "%s", pbk);
	else
		snprintf(out, n, "%s", env && *env ? env : "/tmp/zafari-ras.pbk");
}

static void ras_copy(char *dst, size_t n, const char *src)
{
	snprintf(dst, n, "%s", src ? src : "");
}

/* Reads every entry of the phone book; the count, 0 when there is no file. */
static int ras_pbk_read(const char *path, ras_entry *e, int max)
{
	char line[1024];
	int n = 0;
	FILE *f = fopen(path, "r");
	if (!f)
		return 0;
	while (fgets(line, sizeof line, f)) {
		size_t l = strlen(line);
		while (l && (line[l - 1] == '\n' || line[l - 1] == '\r'))
			line[--l] = 0;
		if (line[0] == '[' && l > 1 && line[l - 1] == ']' && n < max) {
			line[l - 1] = 0;
			memset(&e[n], 0, sizeof e[n]);
			ras_copy(e[n].name, sizeof e[n].name, line + 1);
			n++;
		} else if (n > 0 && strchr(line, '=')) {
			char *v = strchr(line, '=');
			ras_entry *c = &e[n - 1];
			*v++ = 0;
			if (!strcmp(line, "PhoneNumber")) ras_copy(c->phone, sizeof c->phone, v);
			else if (!strcmp(line, "DeviceType")) ras_copy(c->devtype, sizeof c->devtype, v);
			else if (!strcmp(line, "DeviceName")) ras_copy(c->devname, sizeof c->devname, v);
			else if (!strcmp(line, "Type")) c->type = strtoul(v, NULL, 0);
			else if (!strcmp(line, "FramingProtocol")) c->framing = strtoul(v, NULL, 0);
			else if (!strcmp(line, "Options")) c->options = strtoul(v, NULL, 0);
			else if (!strcmp(line, "NetProtocols")) c->protocols = strtoul(v, NULL, 0);
			else if (!strcmp(line, "VpnStrategy")) c->vpnstrategy = strtoul(v, NULL, 0);
			else if (!strcmp(line, "EncryptionType")) c->encryption = strtoul(v, NULL, 0);
		}
	}
	fclose(f);
	return n;
}

static int ras_pbk_write(const char *path, const ras_entry *e, int n)
{
	FILE *f = fopen(path, "w");
	if (!f)
		return 0;
	for (int i = 0; i < n; i++)
		fprintf(f, "[%s]\nType=%u\nPhoneNumber=%s\nDeviceType=%s\nDeviceName=%s\nFramingProtocol=%u\n"
			"Options=0x%x\nNetProtocols=%u\nVpnStrategy=%u\nEncryptionType=%u\n\n",
			e[i].name, e[i].type, e[i].phone, e[i].devtype, e[i].devname, e[i].framing,
			e[i].options, e[i].protocols, e[i].vpnstrategy, e[i].encryption);
	fclose(f);
	return 1;
}

static int ras_find(const ras_entry *e, int n, const char *name)
{
	for (int i = 0; i < n; i++)
		if (!strcmp(e[i].name, name))
			return i;
	return -1;
}

DWORD RasSetEntryPropertiesA(const char *pbk, const char *entry, const RASENTRYA *re, DWORD size, void *devinfo, DWORD devsize)
{
	static ras_entry e[RAS_MAXENTRIES];
	char path[512];
	int n, i;
	if (!entry || !*entry || !re)
		return ERROR_INVALID_PARAMETER;
	if (size < sizeof(RASENTRYA) || re->dwSize != sizeof(RASENTRYA))
		return ERROR_INVALID_SIZE;
	pthread_mutex_lock(&g_ras_lock);
	ras_pbk_path(pbk, path, sizeof path);
	n = ras_pbk_read(path, e, RAS_MAXENTRIES);
	i = ras_find(e, n, entry);
	if (i < 0) {
		if (n == RAS_MAXENTRIES) {
			pthread_mutex_unlock(&g_ras_lock);
			return ERROR_CANNOT_OPEN_PHONEBOOK;
		}
		i = n++;
	}
	memset(&e[i], 0, sizeof e[i]);
	ras_copy(e[i].name, sizeof e[i].name, entry);
	ras_copy(e[i].phone, sizeof e[i].phone, re->szLocalPhoneNumber);
	ras_copy(e[i].devtype, sizeof e[i].devtype, re->szDeviceType);
	ras_copy(e[i].devname, sizeof e[i].devname, re->szDeviceName);
	e[i].type = re->dwType;
	e[i].framing = re->dwFramingProtocol;
	e[i].options = re->dwfOptions;
	e[i].protocols = re->dwfNetProtocols;
	e[i].vpnstrategy = re->dwVpnStrategy;
	e[i].encryption = re->dwEncryptionType;
	i = ras_pbk_write(path, e, n);
	pthread_mutex_unlock(&g_ras_lock);
	return i ? 0 : ERROR_CANNOT_OPEN_PHONEBOOK;
}

DWORD RasDeleteEntryA(const char *pbk, const char *entry)
{
	static ras_entry e[RAS_MAXENTRIES];
	char path[512];
	int n, i;
	DWORD ret = 0;
	if (!entry)
		return ERROR_INVALID_PARAMETER;
	pthread_mutex_lock(&g_ras_lock);
	ras_pbk_path(pbk, path, sizeof path);
	n = ras_pbk_read(path, e, RAS_MAXENTRIES);
	i = ras_find(e, n, entry);
	if (i < 0)
		ret = ERROR_CANNOT_FIND_PHONEBOOK_ENTRY;
	else {
		memmove(&e[i], &e[i + 1], (n - i - 1) * sizeof e[0]);
		if (!ras_pbk_write(path, e, n - 1))
			ret = ERROR_CANNOT_OPEN_PHONEBOOK;
	}
	pthread_mutex_unlock(&g_ras_lock);
	return ret;
}

/* The stand-in modem as a RAS modem device; 0 when there is none. */
static int ras_modem(ras_entry *e)
{
	char line[512];
	int present = 1;
	const char *path = getenv("ZMODEM_STATE");
	FILE *f = path ? fopen(path, "r") : NULL;
	if (!f)
		return 0;
	memset(e, 0, sizeof *e);
	ras_copy(e->devtype, sizeof e->devtype, "modem");
	while (fgets(line, sizeof line, f)) {
		line[strcspn(line, "\r\n")] = 0;
		if (!strcmp(line, "present 0"))
			present = 0;
		else if (!strncmp(line, "model ", 6))
			ras_copy(e->devname, sizeof e->devname, line + 6);
	}
	fclose(f);
	return present;
}

DWORD RasEnumDevicesA(RASDEVINFOA *info, DWORD *lpcb, DWORD *lpcDevices)
{
	static ras_entry e[RAS_MAXENTRIES];
	char path[512];
	int n, count = 0, i, j;
	if (!lpcb || !lpcDevices)
		return ERROR_INVALID_PARAMETER;
	pthread_mutex_lock(&g_ras_lock);
	ras_pbk_path(NULL, path, sizeof path);
	n = ras_modem(e);
	n += ras_pbk_read(path, e + n, RAS_MAXENTRIES - n);
	/* keep the first entry of each distinct device */
	for (i = 0; i < n; i++) {
		for (j = 0; j < count; j++)
			if (!strcmp(e[j].devtype, e[i].devtype) && !strcmp(e[j].devname, e[i].devname))
				break;
		if (j == count)
			e[count++] = e[i];
	}
	pthread_mutex_unlock(&g_ras_lock);
	*lpcDevices = count;
	if (!info || *lpcb < count * sizeof(RASDEVINFOA)) {
		*lpcb = count * sizeof(RASDEVINFOA);
		return ERROR_BUFFER_TOO_SMALL;
	}
	if (count && info[0].dwSize != sizeof(RASDEVINFOA))
		return ERROR_INVALID_SIZE;
	for (i = 0; i < count; i++) {
		info[i].dwSize = sizeof(RASDEVINFOA);
		ras_copy(info[i].szDeviceType, sizeof info[i].szDeviceType, e[i].devtype);
		ras_copy(info[i].szDeviceName, sizeof info[i].szDeviceName, e[i].devname);
	}
	*lpcb = count * sizeof(RASDEVINFOA);
	return 0;
}

/* ---- connections ---- */

#define RAS_MAXCONNS 16
typedef struct {
	int used;
	int connected;
	unsigned gen;
	RasDialFunc1 notify;
	char entry[257], devtype[17], devname[129], pbk[260];
	struct timespec start;
	unsigned long long rx0, tx0, frx0, ftx0;
} ras_conn;
static ras_conn g_conns[RAS_MAXCONNS];
static unsigned g_gen;

/* Sums the byte and packet counters of every interface but lo. */
static void ras_netcounters(unsigned long long *rx, unsigned long long *tx, unsigned long long *frx, unsigned long long *ftx)
{
	char line[512], name[64];
	unsigned long long v[16];
	FILE *f = fopen("/proc/net/dev", "r");
	*rx = *tx = *frx = *ftx = 0;
	if (!f)
		return;
	while (fgets(line, sizeof line, f)) {
		char *colon = strchr(line, ':');
		if (!colon)
			continue;
		*colon = 0;
		if (sscanf(line, " %63s", name) != 1 || !strcmp(name, "lo"))
			continue;
		if (sscanf(colon + 1, "%llu %llu %llu %llu %llu %llu %llu %llu %llu %llu", &v[0], &v[1], &v[2], &v[3],
			&v[4], &v[5], &v[6], &v[7], &v[8], &v[9]) == 10) {
			*rx += v[0]; *frx += v[1]; *tx += v[8]; *ftx += v[9];
		}
	}
	fclose(f);
}

static ras_conn *ras_conn_of(void *h)
{
	intptr_t i = (intptr_t)h - 1;
	if (i < 0 || i >= RAS_MAXCONNS || !g_conns[i].used)
		return NULL;
	return &g_conns[i];
}

typedef struct { int index; unsigned gen; } ras_dial_arg;

static void *ras_dial_thread(void *p)
{
	static const int steps[] = { RASCS_OpenPort, RASCS_PortOpened, RASCS_ConnectDevice, RASCS_DeviceConnected,
		RASCS_AllDevicesConnected, RASCS_Authenticate, RASCS_AuthNotify, RASCS_AuthProject, RASCS_Authenticated,
		RASCS_Connected };
	ras_dial_arg a = *(ras_dial_arg *)p;
	void *h = (void *)(intptr_t)(a.index + 1);
	free(p);
	for (size_t s = 0; s < sizeof steps / sizeof steps[0]; s++) {
		RasDialFunc1 notify;
		usleep(50000);
		pthread_mutex_lock(&g_ras_lock);
		ras_conn *c = &g_conns[a.index];
		if (!c->used || c->gen != a.gen) { /* hung up meanwhile */
			pthread_mutex_unlock(&g_ras_lock);
			return NULL;
		}
		if (steps[s] == RASCS_Connected) {
			c->connected = 1;
			clock_gettime(CLOCK_MONOTONIC, &c->start);
			ras_netcounters(&c->rx0, &c->tx0, &c->frx0, &c->ftx0);
		}
		notify = c->notify;
		pthread_mutex_unlock(&g_ras_lock);
		notify(h, WM_RASDIALEVENT, steps[s], 0, 0);
	}
	return NULL;
}

DWORD RasDialA(void *ext, const char *pbk, const RASDIALPARAMSA *params, DWORD notifierType, void *notifier, void **lphRasConn)
{
	static ras_entry e[RAS_MAXENTRIES];
	char path[512];
	int n, i, slot = -1;
	pthread_t th;
	ras_dial_arg *arg;
	if (!lphRasConn || !params)
		return ERROR_INVALID_PARAMETER;
	*lphRasConn = NULL;
	if (params->dwSize != sizeof(RASDIALPARAMSA))
		return ERROR_INVALID_SIZE;
	if (notifierType != 1 || !notifier)
		return ERROR_INVALID_CALLBACK;
	pthread_mutex_lock(&g_ras_lock);
	ras_pbk_path(pbk, path, sizeof path);
	n = ras_pbk_read(path, e, RAS_MAXENTRIES);
	i = ras_find(e, n, params->szEntryName);
	if (i < 0) {
		pthread_mutex_unlock(&g_ras_lock);
		return ERROR_CANNOT_FIND_PHONEBOOK_ENTRY;
	}
	for (int k = 0; k < RAS_MAXCONNS && slot < 0; k++)
		if (!g_conns[k].used)
			slot = k;
	if (slot < 0) {
		pthread_mutex_unlock(&g_ras_lock);
		return ERROR_BUFFER_TOO_SMALL;
	}
	ras_conn *c = &g_conns[slot];
	memset(c, 0, sizeof *c);
	c->used = 1;
	c->gen = ++g_gen;
	c->notify = (RasDialFunc1)notifier;
	ras_copy(c->entry, sizeof c->entry, e[i].name);
	ras_copy(c->devtype, sizeof c->devtype, e[i].devtype);
	ras_copy(c->devname, sizeof c->devname, e[i].devname);
	ras_copy(c->pbk, sizeof c->pbk, path);
	arg = malloc(sizeof *arg);
	arg->index = slot;
	arg->gen = c->gen;
	*lphRasConn = (void *)(intptr_t)(slot + 1);
	pthread_mutex_unlock(&g_ras_lock);
	if (pthread_create(&th, NULL, ras_dial_thread, arg) != 0) {
		free(arg);
		return ERROR_INVALID_HANDLE;
	}
	pthread_detach(th);
	return 0;
}

DWORD RasHangUpA(void *h)
{
	DWORD ret = 0;
	pthread_mutex_lock(&g_ras_lock);
	ras_conn *c = ras_conn_of(h);
	if (c)
		c->used = c->connected = 0;
	else
		ret = ERROR_INVALID_HANDLE;
	pthread_mutex_unlock(&g_ras_lock);
	return ret;
}

DWORD RasGetConnectionStatistics(void *h, RAS_STATS *st)
{
	unsigned long long rx, tx, frx, ftx;
	struct timespec now;
	const char *bps = getenv("ZAFARI_RAS_BPS");
	if (!st || st->dwSize != sizeof(RAS_STATS))
		return ERROR_INVALID_SIZE;
	pthread_mutex_lock(&g_ras_lock);
	ras_conn *c = ras_conn_of(h);
	if (!c) {
		pthread_mutex_unlock(&g_ras_lock);
		return ERROR_INVALID_HANDLE;
	}
	memset(st, 0, sizeof *st);
	st->dwSize = sizeof *st;
	if (c->connected) {
		ras_netcounters(&rx, &tx, &frx, &ftx);
		clock_gettime(CLOCK_MONOTONIC, &now);
		st->dwBytesRcved = (DWORD)(rx - c->rx0);
		st->dwBytesXmited = (DWORD)(tx - c->tx0);
		st->dwFramesRcved = (DWORD)(frx - c->frx0);
		st->dwFramesXmited = (DWORD)(ftx - c->ftx0);
		st->dwConnectDuration = (DWORD)((now.tv_sec - c->start.tv_sec) * 1000 + (now.tv_nsec - c->start.tv_nsec) / 1000000);
		st->dwBps = bps && *bps ? (DWORD)strtoul(bps, NULL, 0) : 115200;
	}
	pthread_mutex_unlock(&g_ras_lock);
	return 0;
}

DWORD RasEnumConnectionsA(RASCONNA *conns, DWORD *lpcb, DWORD *lpcConnections)
{
	DWORD count = 0, k = 0;
	if (!lpcb || !lpcConnections)
		return ERROR_INVALID_PARAMETER;
	pthread_mutex_lock(&g_ras_lock);
	for (int i = 0; i < RAS_MAXCONNS; i++)
		if (g_conns[i].used)
			count++;
	*lpcConnections = count;
	if (!conns || *lpcb < count * sizeof(RASCONNA)) {
		*lpcb = count * sizeof(RASCONNA);
		pthread_mutex_unlock(&g_ras_lock);
		return ERROR_BUFFER_TOO_SMALL;
	}
	if (conns[0].dwSize != sizeof(RASCONNA)) {
		pthread_mutex_unlock(&g_ras_lock);
		return ERROR_INVALID_SIZE;
	}
	for (int i = 0; i < RAS_MAXCONNS; i++)
		if (g_conns[i].used) {
			memset(&conns[k], 0, sizeof conns[k]);
			conns[k].dwSize = sizeof(RASCONNA);
			conns[k].hrasconn = (void *)(intptr_t)(i + 1);
			ras_copy(conns[k].szEntryName, sizeof conns[k].szEntryName, g_conns[i].entry);
			ras_copy(conns[k].szDeviceType, sizeof conns[k].szDeviceType, g_conns[i].devtype);
			ras_copy(conns[k].szDeviceName, sizeof conns[k].szDeviceName, g_conns[i].devname);
			ras_copy(conns[k].szPhonebook, sizeof conns[k].szPhonebook, g_conns[i].pbk);
			k++;
		}
	*lpcb = count * sizeof(RASCONNA);
	pthread_mutex_unlock(&g_ras_lock);
	return 0;
}

DWORD RasConnectionNotificationA(void *h, void *hEvent, DWORD flags)
{
	if (!hEvent || (h != (void *)(intptr_t)-1 && !ras_conn_of(h)))
		return ERROR_INVALID_HANDLE;
	return 0;
}

DWORD RasGetErrorStringA(unsigned int code, char *buf, DWORD size)
{
	const char *text;
	if (!buf || !size)
		return ERROR_INVALID_PARAMETER;
	switch (code) {
	case ERROR_INVALID_HANDLE: text = "The handle is invalid."; break;
	case ERROR_INVALID_PARAMETER: text = "The parameter is incorrect."; break;
	case ERROR_BUFFER_TOO_SMALL: text = "The buffer is too small."; break;
	case ERROR_CANNOT_OPEN_PHONEBOOK: text = "Cannot open the phone book file."; break;
	case ERROR_CANNOT_FIND_PHONEBOOK_ENTRY: text = "Cannot find the phone book entry."; break;
	case ERROR_INVALID_SIZE: text = "The structure size is incorrect."; break;
	case ERROR_INVALID_CALLBACK: text = "The notifier is not supported."; break;
	default: return ERROR_INVALID_PARAMETER;
	}
	snprintf(buf, size, "%s", text);
	return 0;
}
