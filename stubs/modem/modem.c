/*
 * Stand-in for the GPRS/UMTS card drivers that the GPRS plug-in calls (ZM004.dll, ZM006.dll, ZM008.dll, the
 * GC75, Novatel and LightSpeed driver DLLs) and for its port helpers (Poll.dll, DeviceDetection.dll).
 * GPRS.dll.config maps every one of those names to this library (libzmodem.so). It acts as one
 * modem with a SIM, written from the DllImport declarations in GPRS/src: maker, model and ports;
 * PIN/PUK state and tries; SIM phone book; SMS store (list, read, send, delete, delivery reports);
 * operators and the selected one; band; signal; GPRS attach and connect.
 *
 * What lives on the SIM or in the world around the modem is kept in a plain text file named by the
 * environment variable ZMODEM_STATE (no variable or no file: no modem is plugged in). The file is
 * read at every call and written back after every change, one "key value" line each; see
 * stubs/modem/modem.txt. Record lines use '|' between fields, the last field takes the rest:
 *   contact <index>|<number>|<name>            sms <index>|<unread/read>|<number>|<date>|<text>
 *   sent <ref>|<number>|<text>                  report <ref>|<number>     (delivery report pending)
 *   net <mcc>|<mnc>|<long name>|<short name>|<forbidden 0/1>|<umts 0/1>
 *   vport <port>|<description>|<control 0/1>    (virtual ports of the card)
 * What a power cycle resets (open port, SIM unlocked, radio, registration, attach, connection, the
 * last error) is kept in memory, and InitializeModem/ResetModem start it afresh.
 * Every call returns 0 on success, else an error number that GetError also gives as
 * "+CME ERROR: n" / "+CMS ERROR: n" text; GetError gives "" while all is well.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <stdint.h>
#include <time.h>

typedef int BOOL;

#define STATE_ENV "ZMODEM_STATE"
#include "../statefile.h"

/* ---------- memory the caller reads after the call; kept until the same call comes again ---------- */
enum { A_DEV, A_PORTS, A_PB, A_NET, A_SMS, A_CARD, A_COUNT };
static void *g_arena[A_COUNT][512];
static int g_arn[A_COUNT];
static void *ar_alloc(int a, size_t n)
{
	void *p = calloc(1, n ? n : 1);
	if (g_arn[a] < 512) g_arena[a][g_arn[a]++] = p;
	return p;
}
static void ar_reset(int a) { for (int i = 0; i < g_arn[a]; i++) free(g_arena[a][i]); g_arn[a] = 0; }
static char *ar_str(int a, const char *s) { char *p = ar_alloc(a, strlen(s) + 1); strcpy(p, s); return p; }

/* A string handed back through a ref string (char**): the runtime frees it with CoTaskMemFree. */
static void out_str(char **pp, const char *s)
{
	if (!pp) return;
	free(*pp);
	*pp = strdup(s ? s : "");
}

/* ---------- session state (a power cycle resets it) ---------- */
static char g_port[256];            /* port given to SetCommPort */
static char g_polled[256];          /* port opened by Poll.OpenPort */
static int g_init, g_radio = 1, g_attached, g_connected, g_sim;   /* g_sim: 0 ready, 11 PIN, 12 PUK, 10 absent, 13 blocked */
static int g_selmode, g_band = -1, g_pb_iter;
static unsigned g_cur_mcc, g_cur_mnc, g_opmode, g_nettype;
static char g_error[128];

static int ok(void) { g_error[0] = 0; return 0; }
static int cme(int n) { snprintf(g_error, sizeof g_error, "+CME ERROR: %d", n); return n; }
static int cms(int n) { snprintf(g_error, sizeof g_error, "+CMS ERROR: %d", n); return n; }

static int present(void) { return st_load() && st_int("present", 1) != 0; }

static const char *bare_port(const char *name)
{
	if (name && !strncmp(name, "\\\\.\\", 4)) return name + 4;
	return name ? name : "";
}

/* A port of this card: its data port or one of its virtual ports; *ctrl tells a control port. */
static int card_port(const char *name, int *ctrl)
{
	char b[512], *f[3];
	name = bare_port(name);
	if (ctrl) *ctrl = 0;
	if (!*name) return 0;
	if (!strcmp(name, st_get("port", ""))) return 1;
	for (int i = 0; i < g_n; i++)
		if (!strcmp(g_key[i], "vport")) {
			fields(g_val[i], b, sizeof b, f, 3);
			if (!strcmp(f[0], name)) { if (ctrl) *ctrl = atoi(f[2]); return 1; }
		}
	return 0;
}

/* Registration: the selected operator, else (automatic) the home network, else any allowed one. */
static int net_find(unsigned mcc, unsigned mnc, char **f, char *b, size_t bl)
{
	for (int i = 0; i < g_n; i++)
		if (!strcmp(g_key[i], "net")) {
			fields(g_val[i], b, bl, f, 6);
			if ((unsigned)atoi(f[0]) == mcc && (unsigned)atoi(f[1]) == mnc) return 1;
		}
	return 0;
}
static int registered(void)
{
	char b[512], *f[6];
	if (!g_init || !g_radio || g_sim != 0) return 0;
	if (g_cur_mcc && net_find(g_cur_mcc, g_cur_mnc, f, b, sizeof b) && atoi(f[4]) == 0) return 1;
	if (g_selmode != 0) return 0;
	unsigned hm = st_int("home_mcc", 0), hn = st_int("home_mnc", 0);
	if (net_find(hm, hn, f, b, sizeof b) && atoi(f[4]) == 0) { g_cur_mcc = hm; g_cur_mnc = hn; return 1; }
	for (int i = 0; i < g_n; i++)
		if (!strcmp(g_key[i], "net")) {
			fields(g_val[i], b, sizeof b, f, 6);
			if (atoi(f[4]) == 0) { g_cur_mcc = atoi(f[0]); g_cur_mnc = atoi(f[1]); return 1; }
		}
	return 0;
}

static int need_sim(void)
{
	if (!present()) return cme(100);
	if (!g_init) return cme(100);
	if (g_sim == 10) return cme(10);
	if (g_sim == 11) return cme(11);
	if (g_sim == 12) return cme(12);
	if (g_sim == 13) return cme(13);
	return 0;
}

/* ===================== DeviceDetection.dll / Poll.dll ===================== */

typedef struct {
	char *strDeviceDesc, *strDriver, *strHardwareID, *strManufacturer, *strPortName;
	int HasVirtualPorts;
} DeviceInfo;

/* mode 0: the card itself; mode 2: the virtual ports of the card of that maker. */
int EnumDevices(DeviceInfo **list, BOOL b, int mode, int *count, const char *manufacturer)
{
	int a = mode == 2 ? A_PORTS : A_DEV;
	char buf[512], *f[3];
	ar_reset(a);
	*count = 0;
	*list = ar_alloc(a, sizeof(DeviceInfo) * 64);
	if (!present()) return ok();
	if (mode == 2) {
		if (manufacturer && *manufacturer && strcmp(manufacturer, st_get("maker", ""))) return ok();
		for (int i = 0; i < g_n && *count < 64; i++)
			if (!strcmp(g_key[i], "vport")) {
				DeviceInfo *d = &(*list)[(*count)++];
				fields(g_val[i], buf, sizeof buf, f, 3);
				d->strDeviceDesc = ar_str(a, f[1]);
				d->strDriver = ar_str(a, st_get("driver", ""));
				d->strHardwareID = ar_str(a, st_get("hwid", ""));
				d->strManufacturer = ar_str(a, st_get("maker", ""));
				d->strPortName = ar_str(a, f[0]);
			}
		return ok();
	}
	DeviceInfo *d = &(*list)[(*count)++];
	d->strDeviceDesc = ar_str(a, st_get("model", ""));
	d->strDriver = ar_str(a, st_get("driver", ""));
	d->strHardwareID = ar_str(a, st_get("hwid", ""));
	d->strManufacturer = ar_str(a, st_get("maker", ""));
	d->strPortName = ar_str(a, st_get("port", ""));
	d->HasVirtualPorts = rec_count("vport") > 0;
	return ok();
}

int OpenPort(const char *name)
{
	if (!present() || !card_port(name, NULL)) return cme(100);
	if (g_polled[0] || (g_port[0] && !strcmp(bare_port(name), g_port))) return cme(3);   /* port busy */
	snprintf(g_polled, sizeof g_polled, "%s", bare_port(name));
	return ok();
}
int ClosePort(void)
{
	if (!g_polled[0]) return cme(3);
	g_polled[0] = 0;
	return ok();
}
/* A port answers for GPRS when the card has packet service (key "gprs"). */
int IsGprs(BOOL *yes)
{
	if (!g_polled[0] || !present()) return cme(3);
	*yes = st_int("gprs", 1) != 0;
	return ok();
}
int IsCtrl(BOOL *yes)
{
	int ctrl;
	if (!g_polled[0] || !present()) return cme(3);
	card_port(g_polled, &ctrl);
	*yes = ctrl;
	return ok();
}

/* ===================== the driver API ===================== */

int SetCommPort(const char *name)
{
	if (!present() || !card_port(name, NULL)) return cme(100);
	snprintf(g_port, sizeof g_port, "%s", bare_port(name));
	return ok();
}

int InitializeModem(void)
{
	if (!present() || !g_port[0]) return cme(100);
	g_init = 1;
	g_radio = st_int("radio", 1) != 0;
	g_attached = g_connected = 0;
	g_selmode = 0; g_cur_mcc = g_cur_mnc = 0; g_pb_iter = 0;
	if (st_int("sim", 1) == 0) g_sim = 10;
	else if (st_int("puk_tries", 10) <= 0) g_sim = 13;
	else if (st_int("pin_tries", 3) <= 0) g_sim = 12;
	else g_sim = st_int("pin_enabled", 1) ? 11 : 0;
	return ok();
}

int DeInitializeModem(void)
{
	if (!g_init) return cme(3);
	g_init = g_attached = g_connected = 0;
	g_port[0] = 0;
	return ok();
}

int ResetModem(void)
{
	if (!g_init) return cme(100);
	return InitializeModem();
}

int EnableModem(BOOL on)
{
	if (!present() || !g_init) return cme(100);
	g_radio = on != 0;
	if (!g_radio) g_attached = g_connected = 0;
	return ok();
}

int GetRadioON(BOOL *on)
{
	if (!present() || !g_init) return cme(100);
	*on = g_radio;
	return ok();
}

int EnableNotifications(BOOL on) { return present() && g_init ? ok() : cme(100); }

int GetError(char **text)
{
	out_str(text, g_error);
	return 0;
}

/* 0 with "" when the SIM is ready, else the SIM code (10 absent, 11 PIN, 12 PUK, 13 blocked). */
int GetSimStatus(void) { return need_sim(); }

int NeedSimPin(char **status)
{
	if (!present() || !g_init) return cme(100);
	out_str(status, g_sim == 0 ? "READY" : g_sim == 11 ? "SIM PIN" : g_sim == 12 ? "SIM PUK" : g_sim == 10 ? "NO SIM" : "BLOCKED");
	return ok();
}

/* With the SIM asking for its PIN: pin1 is the PIN. Asking for the PUK: pin1 is the PUK and pin2
 * the new PIN. Three wrong PINs ask for the PUK; ten wrong PUKs block the SIM. */
int EnterPIN(const char *pin1, const char *pin2)
{
	if (!present() || !g_init) return cme(100);
	if (g_sim == 11) {
		if (pin1 && !strcmp(pin1, st_get("pin", ""))) {
			st_setint("pin_tries", 3); st_save(); g_sim = 0; return ok();
		}
		long t = st_int("pin_tries", 3) - 1;
		st_setint("pin_tries", t); st_save();
		if (t <= 0) { g_sim = 12; return cme(12); }
		return cme(16);
	}
	if (g_sim == 12) {
		if (pin1 && !strcmp(pin1, st_get("puk", "")) && pin2 && *pin2) {
			st_set("pin", pin2); st_setint("pin_tries", 3); st_setint("puk_tries", 10); st_save();
			g_sim = 0; return ok();
		}
		long t = st_int("puk_tries", 10) - 1;
		st_setint("puk_tries", t); st_save();
		if (t <= 0) { g_sim = 13; return cme(13); }
		return cme(16);
	}
	if (g_sim == 10) return cme(10);
	if (g_sim == 13) return cme(13);
	return cme(3);
}

static int check_pin(const char *pin)
{
	if (pin && !strcmp(pin, st_get("pin", ""))) { st_setint("pin_tries", 3); st_save(); return ok(); }
	long t = st_int("pin_tries", 3) - 1;
	st_setint("pin_tries", t); st_save();
	if (t <= 0) { g_sim = 12; return cme(12); }
	return cme(16);
}

int ChangePin(const char *oldpin, const char *newpin)
{
	int r = need_sim();
	if (r) return r;
	if (!st_int("pin_enabled", 1)) return cme(3);
	if ((r = check_pin(oldpin))) return r;
	if (!newpin || strlen(newpin) < 4 || strlen(newpin) > 8) return cme(3);
	st_set("pin", newpin); st_save();
	return ok();
}

int EnableSimLock(BOOL on, const char *pin)
{
	int r = need_sim();
	if (r) return r;
	if ((r = check_pin(pin))) return r;
	st_setint("pin_enabled", on != 0); st_save();
	return ok();
}

int GetServiceCentreNumber(char **sc)
{
	int r = need_sim();
	if (r) return r;
	out_str(sc, st_get("smsc", ""));
	return ok();
}
int SetServiceCentreNumber(const char *sc)
{
	int r = need_sim();
	if (r) return r;
	st_set("smsc", sc ? sc : ""); st_save();
	return ok();
}

int SetSMSValidity(unsigned value, BOOL report, int msgclass)
{
	int r = need_sim();
	if (r) return r;
	st_setint("sms_validity", value); st_setint("sms_report", report != 0); st_setint("sms_class", msgclass);
	st_save();
	return ok();
}

int ConfigureSMS(void)
{
	int r = need_sim();
	if (r) return cms(r == 10 ? 310 : r == 11 ? 311 : r == 12 ? 316 : 500);
	return ok();
}

/* ---------- phone book ---------- */
int SetPhoneBookMemory(const char *mem)
{
	int r = need_sim();
	if (r) return r;
	if (!mem || (strcmp(mem, "SM") && strcmp(mem, "ME"))) return cme(3);
	st_set("pbmem", mem); st_save();
	return ok();
}

int GetCurrentEntriesCount(unsigned *used, unsigned *total)
{
	int r = need_sim();
	if (r) return r;
	*used = rec_count("contact");
	*total = st_int("pb_total", 250);
	return ok();
}

typedef struct { char *ptrName, *ptrPhoneNo; } PBEntry;

int GetCurrentEntriesList(PBEntry **list, unsigned *used, unsigned *total)
{
	char b[1024], *f[3];
	int r;
	ar_reset(A_PB);
	r = need_sim();
	*list = ar_alloc(A_PB, sizeof(PBEntry) * (rec_count("contact") + 1));
	*used = 0;
	if (r) return r;
	for (int i = 0; i < g_n; i++)
		if (!strcmp(g_key[i], "contact")) {
			fields(g_val[i], b, sizeof b, f, 3);
			(*list)[*used].ptrName = ar_str(A_PB, f[2]);
			(*list)[*used].ptrPhoneNo = ar_str(A_PB, f[1]);
			(*used)++;
		}
	*total = st_int("pb_total", 250);
	return ok();
}

int GetEntryStats(unsigned *numlen, unsigned *namelen)
{
	int r = need_sim();
	if (r) return r;
	*numlen = st_int("pb_numlen", 20);
	*namelen = st_int("pb_namelen", 14);
	return ok();
}

/* Next entry on each call (from the first when fromStart); 22 "not found" after the last. */
int ReadPhoneBookEntries(BOOL fromStart, char **num, char **name, unsigned *id)
{
	char b[1024], *f[3];
	int r = need_sim(), seen = 0;
	if (r) return r;
	if (fromStart) g_pb_iter = 0;
	for (int i = 0; i < g_n; i++)
		if (!strcmp(g_key[i], "contact") && seen++ == g_pb_iter) {
			fields(g_val[i], b, sizeof b, f, 3);
			out_str(num, f[1]); out_str(name, f[2]);
			*id = strtoul(f[0], NULL, 10);
			g_pb_iter++;
			return ok();
		}
	return cme(22);
}

static int pb_write(unsigned id, const char *num, const char *name)
{
	char v[1024];
	if (!num || strlen(num) > (size_t)st_int("pb_numlen", 20)) return cme(26);
	if (!name || strlen(name) > (size_t)st_int("pb_namelen", 14)) return cme(24);
	if (id > (unsigned)st_int("pb_total", 250)) return cme(21);
	snprintf(v, sizeof v, "%u|%s|%s", id, num, name);
	int i = rec_find("contact", id);
	if (i >= 0) { free(g_val[i]); g_val[i] = strdup(v); }
	else st_add("contact", v);
	st_save();
	return ok();
}

/* id 0 takes the first free place; the place written comes back in id. */
int WriteEntry(const char *num, const char *name, unsigned *id)
{
	int r = need_sim();
	if (r) return r;
	if (*id == 0) {
		if (rec_count("contact") >= (unsigned)st_int("pb_total", 250)) return cme(20);
		*id = rec_free_index("contact");
	}
	return pb_write(*id, num, name);
}

int ModifyEntry(unsigned id, const char *num, const char *name)
{
	int r = need_sim();
	if (r) return r;
	if (rec_find("contact", id) < 0) return cme(22);
	return pb_write(id, num, name);
}

int DeleteEntry(unsigned id)
{
	int r = need_sim(), i;
	if (r) return r;
	if ((i = rec_find("contact", id)) < 0) return cme(22);
	st_remove(i); st_save();
	return ok();
}

/* ---------- SMS ---------- */
static int sms_ready(void)
{
	int r = need_sim();
	if (r) return cms(r == 10 ? 310 : r == 11 ? 311 : r == 12 ? 316 : 500);
	return 0;
}

int GetSmsCount(unsigned *count, unsigned *max)
{
	int r = sms_ready();
	if (r) return r;
	*count = rec_count("sms");
	*max = st_int("sms_max", 30);
	return ok();
}

int ReadSMS(unsigned index, char **date, char **num, char **text)
{
	char b[4096], *f[5], v[4200];
	int r = sms_ready(), i;
	if (r) return r;
	if ((i = rec_find("sms", index)) < 0) return cms(321);
	fields(g_val[i], b, sizeof b, f, 5);
	out_str(date, f[3]); out_str(num, f[2]); out_str(text, f[4]);
	if (strcmp(f[1], "read")) {
		snprintf(v, sizeof v, "%s|read|%s|%s|%s", f[0], f[2], f[3], f[4]);
		free(g_val[i]); g_val[i] = strdup(v); st_save();
	}
	return ok();
}

typedef struct { unsigned uintSMSNo; char *strMobileNo, *strData; } SMSRec;

/* The Sony Ericsson cards (PDU mode) and the LightSpeed card ("GPRS+Wireless_LAN") hand back the
 * raw answer of AT+CMGL=0 instead: one record whose text is "+CMGL: <index>,0,,<length>" and the
 * SMS-DELIVER PDU, a line each per message, then OK; 002 reads it with SaveLSUnreadMails. */
typedef struct { char *strData; } SMSListing;
static int raw_listing(void)
{
	const char *m = st_get("maker", "");
	return strstr(m, "Sony Ericsson") || !strcmp(m, "GPRS+Wireless_LAN");
}

/* Address digits as semi-octets (each pair swapped, F filler); returns the digit count. */
static int semi_octets(char *o, const char *s)
{
	int n = 0;
	char d[64];
	for (; *s && n < 40; s++) if (*s >= '0' && *s <= '9') d[n++] = *s;
	if (n % 2) d[n] = 'F';
	for (int i = 0; i < n; i += 2) { *o++ = d[i + 1]; *o++ = d[i]; }
	*o = 0;
	return n;
}

/* The SMS-DELIVER PDU with the service centre in front (hex); *tpdu gets the octets after it.
 * Text of characters the GSM alphabet has at their ASCII place goes 7-bit, any other as UCS2. */
static void deliver_pdu(char *o, const char *num, const char *date, const char *text, int *tpdu)
{
	char sc[48], a[48];
	unsigned char ud[200];
	int n = 0, gsm = 1, yy = 0, mo = 0, dd = 0, hh = 0, mi = 0, ss = 0, tz = 0;
	char sign = '+';
	const char *smsc = st_get("smsc", ""), *p;
	int scd = semi_octets(sc, smsc);
	if (scd) o += sprintf(o, "%02X%s%s", (scd + 1) / 2 + 1, *smsc == '+' ? "91" : "81", sc);
	else o += sprintf(o, "00");
	char *t = o;
	int ad = semi_octets(a, num);
	o += sprintf(o, "04%02X%s%s00", ad, *num == '+' ? "91" : "81", a);
	for (p = text; *p; p++)
		if (!(*p == '\n' || *p == '\r' || (*p >= ' ' && *p <= 'z' && *p != '$' && *p != '@' && !(*p >= '[' && *p <= '`'))))
			gsm = 0;
	o += sprintf(o, "%s", gsm ? "00" : "08");
	sscanf(date, "%2d/%2d/%2d,%2d:%2d:%2d%c%2d", &yy, &mo, &dd, &hh, &mi, &ss, &sign, &tz);
	int v[7] = { yy, mo, dd, hh, mi, ss, tz };
	for (int i = 0; i < 7; i++)
		o += sprintf(o, "%X%X", v[i] % 10, v[i] / 10 % 10 | (i == 6 && sign == '-' ? 8 : 0));
	if (gsm) {
		unsigned acc = 0; int bits = 0, c = 0;
		for (p = text; *p && c < 160; p++, c++) {
			acc |= (unsigned)(*p & 0x7F) << bits;
			for (bits += 7; bits >= 8; bits -= 8, acc >>= 8) ud[n++] = acc & 0xFF;
		}
		if (bits) ud[n++] = acc & 0xFF;
		o += sprintf(o, "%02X", c);
	} else {
		const unsigned char *u = (const unsigned char *)text;
		while (*u && n < 140) {
			unsigned cp = *u++;
			int more = cp >= 0xF0 ? 3 : cp >= 0xE0 ? 2 : cp >= 0xC0 ? 1 : 0;
			cp &= more == 3 ? 0x07 : more == 2 ? 0x0F : more == 1 ? 0x1F : 0x7F;
			for (; more && (*u & 0xC0) == 0x80; more--) cp = cp << 6 | (*u++ & 0x3F);
			if (cp > 0xFFFF) {
				if (n > 136) break;
				cp -= 0x10000;
				ud[n++] = 0xD8 | cp >> 18; ud[n++] = cp >> 10 & 0xFF;
				cp = 0xDC00 | (cp & 0x3FF);
			}
			ud[n++] = cp >> 8; ud[n++] = cp & 0xFF;
		}
		o += sprintf(o, "%02X", n);
	}
	for (int i = 0; i < n; i++) o += sprintf(o, "%02X", ud[i]);
	*tpdu = (int)(o - t) / 2;
}

/* The unread messages (as +CMGL "REC UNREAD" lists them, which marks them read); each text is cut
 * to maxData characters, a raw listing (see above) to maxData - 1. */
int GetUnreadList(SMSRec **list, unsigned maxData, unsigned *count)
{
	char b[4096], *f[5], v[4200], pdu[700];
	int r = sms_ready(), raw = raw_listing(), len = 0, tl;
	ar_reset(A_SMS);
	*count = 0;
	*list = ar_alloc(A_SMS, sizeof(SMSRec) * (rec_count("sms") + 1));
	if (r) return r;
	char *all = ar_alloc(A_SMS, 700 * (rec_count("sms") + 1));
	for (int i = 0; i < g_n; i++)
		if (!strcmp(g_key[i], "sms")) {
			fields(g_val[i], b, sizeof b, f, 5);
			if (strcmp(f[1], "unread")) continue;
			if (raw) {
				deliver_pdu(pdu, f[2], f[3], f[4], &tl);
				len += sprintf(all + len, "+CMGL: %s,0,,%d\r\n%s\r\n", f[0], tl, pdu);
				(*count)++;
			} else {
				SMSRec *s = &(*list)[(*count)++];
				s->uintSMSNo = strtoul(f[0], NULL, 10);
				s->strMobileNo = ar_str(A_SMS, f[2]);
				s->strData = ar_str(A_SMS, f[4]);
				if (maxData && strlen(s->strData) > maxData) s->strData[maxData] = 0;
			}
			snprintf(v, sizeof v, "%s|read|%s|%s|%s", f[0], f[2], f[3], f[4]);
			free(g_val[i]); g_val[i] = strdup(v);
		}
	if (raw) {
		strcpy(all + len, "\r\nOK\r\n");
		if (maxData && strlen(all) >= maxData) all[maxData - 1] = 0;
		((SMSListing *)*list)->strData = all;
	}
	if (*count) st_save();
	return ok();
}

int DeleteSMS(unsigned index)
{
	int r = sms_ready(), i;
	if (r) return r;
	if ((i = rec_find("sms", index)) < 0) return cms(321);
	st_remove(i); st_save();
	return ok();
}

int DeleteAllSMS(int *indexes, int len)
{
	int r = sms_ready(), i;
	if (r) return r;
	for (int k = 0; k < len; k++)
		if ((i = rec_find("sms", (unsigned)indexes[k])) >= 0) st_remove(i);
	st_save();
	return ok();
}

/* The Sony Ericsson cards send the SMS-SUBMIT PDU (hex, service centre first) as the text with an
 * empty address: the number and the text (7-bit, 8-bit or UCS2, after the user data header of a
 * part of a concatenated message) come from it, UTF-8 in num/out. 0 when it is no valid PDU. */
static int submit_pdu(const char *hex, char *num, char *out)
{
	unsigned char b[200], *p;
	int n = 0, l = strlen(hex), k, hs = 0;
	if (l % 2 || l / 2 > (int)sizeof b) return 0;
	for (; n < l / 2; n++) if (sscanf(hex + 2 * n, "%2hhx", &b[n]) != 1) return 0;
	p = b + 1 + b[0];
	int fo = p[0], ad = p[2], vpf = fo >> 3 & 3;
	if ((fo & 3) != 1 || p + 4 + (ad + 1) / 2 >= b + n) return 0;
	num += sprintf(num, "%s", p[3] == 0x91 ? "+" : "");
	for (k = 0; k < ad; k++) *num++ = '0' + (p[4 + k / 2] >> (k % 2 * 4) & 0xF);
	*num = 0;
	p += 4 + (ad + 1) / 2;
	int dcs = p[1], alpha = (dcs & 0xC0) ? 0 : dcs >> 2 & 3, udl = p[vpf == 2 ? 3 : vpf ? 9 : 2];
	unsigned char *ud = p + (vpf == 2 ? 4 : vpf ? 10 : 3);
	if (fo & 0x40) hs = ud[0] + 1;
	if (alpha == 0) {
		if (udl > 160) return 0;
		for (k = (hs * 8 + 6) / 7; k < udl; k++) {
			int bit = k * 7;
			*out++ = (ud[bit / 8] | ud[bit / 8 + 1] << 8) >> bit % 8 & 0x7F;
		}
	} else if (alpha == 2) {
		if (udl > 140) return 0;
		for (k = hs; k + 1 < udl; k += 2) {
			unsigned cp = ud[k] << 8 | ud[k + 1];
			if (cp >= 0xD800 && cp < 0xDC00 && k + 3 < udl) { cp = 0x10000 + ((cp & 0x3FF) << 10 | ((ud[k + 2] << 8 | ud[k + 3]) & 0x3FF)); k += 2; }
			if (cp < 0x80) *out++ = cp;
			else if (cp < 0x800) { *out++ = 0xC0 | cp >> 6; *out++ = 0x80 | (cp & 0x3F); }
			else if (cp < 0x10000) { *out++ = 0xE0 | cp >> 12; *out++ = 0x80 | (cp >> 6 & 0x3F); *out++ = 0x80 | (cp & 0x3F); }
			else { *out++ = 0xF0 | cp >> 18; *out++ = 0x80 | (cp >> 12 & 0x3F); *out++ = 0x80 | (cp >> 6 & 0x3F); *out++ = 0x80 | (cp & 0x3F); }
		}
	} else {
		if (udl > 140) return 0;
		for (k = hs; k < udl; k++) *out++ = ud[k];
	}
	*out = 0;
	return 1;
}

/* Sending needs a ready SIM and a network; the message goes to the "sent" records with its
 * reference number, and with delivery reports on (SetSMSValidity) a report waits for GetRcptNo.
 * A part of a concatenated message is a record of its own, as the network takes it. */
int SendSMS(const char *text, const char *addr, unsigned *refno)
{
	char v[4200], pnum[48], ptext[700];
	int r = sms_ready();
	if (r) return r;
	if (!registered()) return cms(331);
	if (addr && !*addr && text && submit_pdu(text, pnum, ptext)) { addr = pnum; text = ptext; }
	else if (!text || strlen(text) > 160) return cms(304);
	if (!addr || !*addr) return cms(304);
	unsigned ref = (st_int("sms_ref", 0) + 1) & 0xFF;
	st_setint("sms_ref", ref);
	snprintf(v, sizeof v, "%u|%s|%s", ref, addr, text);
	st_add("sent", v);
	if (st_int("sms_report", 0)) {
		snprintf(v, sizeof v, "%u|%s", ref, addr);
		st_add("report", v);
	}
	st_save();
	*refno = ref;
	return ok();
}

/* The LightSpeed card's send call carries no address: the text goes to the number of key "ls_to". */
int LSSendSMS(const char *text, unsigned *refno)
{
	if (!st_load()) return cms(500);
	return SendSMS(text, st_get("ls_to", ""), refno);
}

int GetRcptNo(unsigned *refno, char **phone)
{
	char b[512], *f[2];
	int r = sms_ready();
	if (r) return r;
	for (int i = 0; i < g_n; i++)
		if (!strcmp(g_key[i], "report")) {
			fields(g_val[i], b, sizeof b, f, 2);
			*refno = strtoul(f[0], NULL, 10);
			out_str(phone, f[1]);
			st_remove(i); st_save();
			return ok();
		}
	*refno = 0;
	out_str(phone, "");
	return ok();
}

/* ---------- network ---------- */
typedef struct {
	char *strName, *strAbvPLMN;
	unsigned uintMCC, uintMNC;
	BOOL blnRegistered, blnForbidden, blnHome, blnWeak;
} NetSel;

int ListNetworks(NetSel **list, int *count, unsigned timeout)
{
	char b[512], *f[6];
	int r = need_sim();
	ar_reset(A_NET);
	*count = 0;  /* after need_sim, which reads the file */
	*list = ar_alloc(A_NET, sizeof(NetSel) * (rec_count("net") + 1));
	if (r) return r;
	if (!g_radio) return cme(30);
	int reg = registered();
	for (int i = 0; i < g_n; i++)
		if (!strcmp(g_key[i], "net")) {
			fields(g_val[i], b, sizeof b, f, 6);
			NetSel *n = &(*list)[(*count)++];
			n->strName = ar_str(A_NET, f[2]);
			n->strAbvPLMN = ar_str(A_NET, f[3]);
			n->uintMCC = atoi(f[0]); n->uintMNC = atoi(f[1]);
			n->blnForbidden = atoi(f[4]) != 0;
			n->blnRegistered = reg && n->uintMCC == g_cur_mcc && n->uintMNC == g_cur_mnc;
			n->blnHome = n->uintMCC == (unsigned)st_int("home_mcc", 0) && n->uintMNC == (unsigned)st_int("home_mnc", 0);
			n->blnWeak = st_int("rssi", 20) < 7;
		}
	return ok();
}

/* (0,0) goes back to automatic selection. */
int SelectNetwork(unsigned mcc, unsigned mnc, unsigned timeout)
{
	char b[512], *f[6];
	int r = need_sim();
	if (r) return r;
	if (mcc == 0 && mnc == 0) {
		g_selmode = 0; g_cur_mcc = g_cur_mnc = 0;
		return registered() ? ok() : cme(30);
	}
	if (!net_find(mcc, mnc, f, b, sizeof b)) return cme(30);
	if (atoi(f[4])) return cme(32);
	if (g_cur_mcc != mcc || g_cur_mnc != mnc) g_attached = g_connected = 0;
	g_selmode = 1; g_cur_mcc = mcc; g_cur_mnc = mnc;
	return ok();
}

int GetNetSelMode(unsigned *mode, char **oper)
{
	char b[512], *f[6], q[300];
	int r = need_sim();
	if (r) return r;
	*mode = g_selmode;
	q[0] = 0;
	if (registered() && net_find(g_cur_mcc, g_cur_mnc, f, b, sizeof b)) snprintf(q, sizeof q, "\"%s\"", f[2]);
	out_str(oper, q);
	return ok();
}

/* status 0 registered / 2 no service; type 2 GSM+GPRS, 1 GSM only (card without packet service);
 * roaming type 0 GPRS / 1 UMTS network. country and network come in by value and cannot be filled. */
int GetNetworkStatus(unsigned *status, unsigned *type, unsigned *roaming, unsigned *selmode,
	const char *country, const char *network, uint32_t *mcc, uint32_t *mnc, uint32_t *lac, uint32_t *cell)
{
	char b[512], *f[6];
	int r = need_sim();
	if (r) return r;
	int reg = registered();
	*status = reg ? 0 : 2;
	*type = reg ? (st_int("gprs", 1) ? 2 : 1) : 0;
	*roaming = 0;
	if (reg && net_find(g_cur_mcc, g_cur_mnc, f, b, sizeof b) && atoi(f[5]) && g_nettype != 0) *roaming = 1;
	*selmode = g_selmode;
	*mcc = reg ? g_cur_mcc : 0;
	*mnc = reg ? g_cur_mnc : 0;
	*lac = reg ? st_int("lac", 0) : 0;
	*cell = reg ? st_int("cell", 0) : 0;
	return ok();
}

int AttachGPRS(void)
{
	int r = need_sim();
	if (r) return r;
	if (!registered() || !st_int("gprs", 1)) return cme(30);
	g_attached = 1;
	return ok();
}

/* 0: automatic (GPRS), 1: UMTS. */
int SwitchNetwork(int type)
{
	if (!present() || !g_init) return cme(100);
	if (type != 0 && type != 1) return cme(3);
	g_nettype = type;
	return ok();
}

int GetRssi(int32_t *rssi, int32_t *ber)
{
	if (!present() || !g_init) return cme(100);
	*rssi = (g_radio && registered()) ? st_int("rssi", 20) : 99;
	*ber = (g_radio && registered()) ? 0 : 99;
	return ok();
}

int GetBand(unsigned *band)
{
	if (!present() || !g_init) return cme(100);
	*band = g_band >= 0 ? (unsigned)g_band : (unsigned)st_int("band", 0);
	return ok();
}
int SetBand(unsigned band)
{
	if (!present() || !g_init) return cme(100);
	g_band = band;
	st_setint("band", band); st_save();
	return ok();
}

int GetOperatingMode(unsigned *mode)
{
	if (!present() || !g_init) return cme(100);
	*mode = g_opmode;
	return ok();
}
int SetOperatingMode(unsigned mode)
{
	if (!present() || !g_init) return cme(100);
	g_opmode = mode;
	return ok();
}

/* ---------- data session ---------- */
typedef struct {
	unsigned uintSizeStruct;
	char strLabel[31], strUserName[34], strPassword[34], strAccessPoint[101];
	BOOL blnDataCompression, blnHeaderCompression, blnAutoActivation, blnAutomaticIP;
	/* the rest of the record is not read */
} SafariProfile;

int SetProfile(SafariProfile *p, unsigned pid)
{
	char k[32], v[256];
	int r = need_sim();
	if (r) return r;
	if (!p || pid == 0 || pid > 16) return cme(3);
	snprintf(k, sizeof k, "profile%u", pid);
	snprintf(v, sizeof v, "%.30s|%.100s|%.33s", p->strLabel, p->strAccessPoint, p->strUserName);
	st_set(k, v); st_save();
	return ok();
}

/* Connecting needs GPRS attach and an APN in profile pid. */
int Connect(unsigned pid, BOOL on, unsigned timeout)
{
	char k[32], b[256], *f[3];
	int r = need_sim();
	if (r) return r;
	if (!on) {
		if (!g_connected) return cme(3);
		g_connected = 0;
		return ok();
	}
	snprintf(k, sizeof k, "profile%u", pid);
	fields(st_get(k, ""), b, sizeof b, f, 3);
	if (!*f[1]) return cme(3);
	if (!g_attached && AttachGPRS()) return cme(30);
	g_connected = 1;
	st_setint("connected_at", (long)time(NULL)); st_save();
	return ok();
}

int GetSessionStatus(BOOL *active, BOOL *qos, unsigned *mean, unsigned *peak, unsigned *reason)
{
	if (!present() || !g_init) return cme(100);
	*active = g_connected; *qos = g_connected;
	*mean = *peak = g_connected ? st_int("rate_down", 0) : 0;
	*reason = 0;
	return ok();
}

/* Link rates of the open connection (keys rate_down / rate_up), 0 without one. */
int GetDataRate(unsigned *down, unsigned *up)
{
	if (!present() || !g_init) return cme(100);
	*down = g_connected ? st_int("rate_down", 0) : 0;
	*up = g_connected ? st_int("rate_up", 0) : 0;
	return ok();
}

typedef struct { char *ptrRevisionId, *ptrSerialId; } CardInfo;

int GetCardInfo(CardInfo *info)
{
	if (!present() || !g_init) return cme(100);
	ar_reset(A_CARD);
	info->ptrRevisionId = ar_str(A_CARD, st_get("firmware", ""));
	info->ptrSerialId = ar_str(A_CARD, st_get("imei", ""));
	return ok();
}
