/*
 * Stand-in for the wireless card drivers that the WLAN plug-in calls (ZM005.dll through class WLAN, ZM009.dll
 * through class NOKIA; WLAN.dll.config maps both names to this library, libzwlan.so). Written from
 * the DllImport declarations in WLAN/src/NOKIA.cs and WLANBindings.cs: it acts as one wireless card
 * (WRAPI-style: NDIS device list, SSID, network mode, WEP keys and status, association) in reach of
 * the access points listed in a plain text file named by the environment variable ZWLAN_STATE (no
 * variable or no file: no card). The file is read at every call and written back after every
 * change; see stubs/wlan/wlan.txt:
 *   card <device name>|<description>|<MAC>|<driver version>|<maker>
 *   ap <MAC>|<SSID>|<WEP 0/1>|<signal dBm>|<WEP key, when the AP has one>|<channel>
 *   radio 1, and what the card keeps: ssid, associated (MAC of the AP), wep_status (NDIS: 0 enabled,
 *   1 disabled, 2 key absent), wepkey <index>|<key>, txkey, auth, mode, channel (ad hoc).
 * Setting an SSID associates with the AP of that SSID when its WEP matches (a WEP AP needs WEP on and,
 * when the file gives its key, the same transmit key; an open AP needs WEP off); the SSID "00" or ""
 * leaves the AP. Calls return WLAN_STATUS: 0 success, 1 failure.
 */
#include <stdint.h>
#define STATE_ENV "ZWLAN_STATE"
#include "../statefile.h"

#define S_OK 0
#define S_FAIL 1

typedef int BOOL;
static int g_open;      /* a device handle is open */
static void (*g_indication)(int);

static int card(char **f, char *b, size_t bl)
{
	if (!st_load()) return 0;
	const char *c = st_get("card", NULL);
	if (!c) return 0;
	fields(c, b, bl, f, 5);
	return 1;
}

static void out_str(char **pp, const char *s)
{
	if (!pp) return;
	free(*pp);
	*pp = strdup(s ? s : "");
}

/* UTF-16 copy (Mono's LPWStr) of an ASCII string, and back. */
static uint16_t *wdup(const char *s)
{
	size_t n = strlen(s);
	uint16_t *w = malloc((n + 1) * 2);
	for (size_t i = 0; i <= n; i++) w[i] = (unsigned char)s[i];
	return w;
}
static void wtoa(const uint16_t *w, char *out, size_t ol)
{
	size_t i = 0;
	for (; w && w[i] && i + 1 < ol; i++) out[i] = (char)w[i];
	out[i] = 0;
}

/* Description as the plug-in passes it: cut at '#' or " - Packet Scheduler Miniport", trimmed. */
static int same_desc(const char *asked, const char *desc)
{
	char a[512];
	snprintf(a, sizeof a, "%s", asked ? asked : "");
	char *cut = strstr(a, " - Packet Scheduler Miniport");
	if (cut) *cut = 0;
	size_t l = strlen(a);
	while (l && a[l - 1] == ' ') a[--l] = 0;
	return l && !strncmp(a, desc, l);
}
static int same_name(const char *asked, const char *name)
{
	if (!asked) return 0;
	if (!strcmp(asked, name)) return 1;
	return !strncmp(name, "\\DEVICE\\", 8) && !strcmp(asked, name + 8);
}

static void set_assoc(const char *mac)
{
	int was = *st_get("associated", "") != 0;
	st_set("associated", mac);
	st_save();
	if (g_indication && was != (*mac != 0)) g_indication(*mac != 0);
}

/* Associates with the AP of the SSID set, when radio and WEP allow. */
static void associate(void)
{
	char b[512], *f[6], k[16];
	const char *ssid = st_get("ssid", "");
	if (!st_int("radio", 1) || !*ssid || !strcmp(ssid, "00")) { set_assoc(""); return; }
	for (int i = 0; i < g_n; i++)
		if (!strcmp(g_key[i], "ap")) {
			fields(g_val[i], b, sizeof b, f, 6);
			if (strcmp(f[1], ssid)) continue;
			int wep_on = st_int("wep_status", 1) == 0;
			if (atoi(f[2])) {
				if (!wep_on) continue;
				if (*f[4]) {
					snprintf(k, sizeof k, "%ld", st_int("txkey", 0));
					char kb[256], *kf[2];
					int found = 0;
					for (int j = 0; j < g_n; j++)
						if (!strcmp(g_key[j], "wepkey")) {
							fields(g_val[j], kb, sizeof kb, kf, 2);
							if (!strcmp(kf[0], k) && !strcmp(kf[1], f[4])) found = 1;
						}
					if (!found) continue;
				}
			}
			else if (wep_on) continue;
			set_assoc(f[0]);
			return;
		}
	set_assoc("");
}

int WLANInit(void)
{
	g_open = 0;
	return st_load() ? S_OK : S_FAIL;
}

int WLANCloseDevHandle(void)
{
	if (!g_open) return S_FAIL;
	g_open = 0;
	return S_OK;
}

typedef struct { uint16_t *ptstrDeviceName, *ptstrDeviceDescription; } NdisDevice;
static NdisDevice *g_devs;

/* The device list; the runtime frees the two strings of each record (DestroyStructure). */
int WLANEnumerateDevices(NdisDevice **list, int *size)
{
	char b[1024], *f[5];
	free(g_devs);
	g_devs = calloc(2, sizeof(NdisDevice));
	*list = g_devs;
	*size = 0;
	if (!card(f, b, sizeof b)) return S_OK;
	g_devs[0].ptstrDeviceName = wdup(f[0]);
	g_devs[0].ptstrDeviceDescription = wdup(f[1]);
	*size = 1;
	return S_OK;
}

int WLANOpenNdisDevice(const uint16_t *wname)
{
	char b[1024], *f[5], name[512];
	wtoa(wname, name, sizeof name);
	if (!card(f, b, sizeof b) || !same_name(name, f[0])) return S_FAIL;
	g_open = 1;
	return S_OK;
}

/* cardStatus 1: the card is there and up; conn 1: associated with an AP. */
int WLANGetCardStatus(const char *desc, int64_t *cardStatus, int *conn)
{
	char b[1024], *f[5];
	*cardStatus = 0; *conn = 0;
	if (!card(f, b, sizeof b) || !same_desc(desc, f[1])) return S_FAIL;
	*cardStatus = st_int("radio", 1) ? 1 : 0;
	*conn = *st_get("associated", "") != 0;
	return S_OK;
}
int WLANGetCardStatus1(const char *desc, int64_t *cardStatus, int *conn)
{
	return WLANGetCardStatus(desc, cardStatus, conn);
}

int WLANGetSSId(char **ssid)
{
	char b[1024], *f[5];
	if (!g_open || !card(f, b, sizeof b)) return S_FAIL;
	out_str(ssid, st_get("ssid", ""));
	return S_OK;
}

int WLANSetSSId(char **ssid, int *len)
{
	char b[1024], *f[5], s[64];
	if (!g_open || !card(f, b, sizeof b) || !ssid || *len < 0 || *len > 32) return S_FAIL;
	snprintf(s, sizeof s, "%.*s", *len, *ssid ? *ssid : "");
	st_set("ssid", s);
	associate();
	return S_OK;
}

int WLANDisassociate(void)
{
	char b[1024], *f[5];
	if (!g_open || !card(f, b, sizeof b)) return S_FAIL;
	st_set("ssid", "");
	set_assoc("");
	return S_OK;
}

int WLANGetAssociatedAP(char **mac)
{
	char b[1024], *f[5];
	if (!g_open || !card(f, b, sizeof b)) return S_FAIL;
	out_str(mac, st_get("associated", ""));
	return S_OK;
}

typedef struct { char *strMac_Addr, *strSSID; unsigned uintWEPEnabled; } APList;
static APList *g_aps;

/* The APs in reach; -1 APs when the radio is off. The runtime frees each record's two strings. */
int WLANGetAPList(APList **list, int *size)
{
	char b[1024], *f[5];
	free(g_aps);
	g_aps = NULL;
	*list = NULL; *size = 0;
	if (!g_open || !card(f, b, sizeof b)) return S_FAIL;
	if (!st_int("radio", 1)) { *size = -1; return S_OK; }
	g_aps = calloc(rec_count("ap") + 1, sizeof(APList));
	*list = g_aps;
	for (int i = 0; i < g_n; i++)
		if (!strcmp(g_key[i], "ap")) {
			fields(g_val[i], b, sizeof b, f, 5);
			g_aps[*size].strMac_Addr = strdup(f[0]);
			g_aps[*size].strSSID = strdup(f[1]);
			g_aps[*size].uintWEPEnabled = atoi(f[2]);
			(*size)++;
		}
	return S_OK;
}

/* Signal of the associated AP in dBm. */
int WLANGetSignalStrength(int *dbm)
{
	char b[1024], *f[5];
	if (!g_open || !card(f, b, sizeof b)) return S_FAIL;
	const char *mac = st_get("associated", "");
	for (int i = 0; *mac && i < g_n; i++)
		if (!strcmp(g_key[i], "ap")) {
			fields(g_val[i], b, sizeof b, f, 5);
			if (!strcmp(f[0], mac)) { *dbm = atoi(f[3]); return S_OK; }
		}
	return S_FAIL;
}

int WLANGetVersionNumber(const char *desc, char **version, char **maker)
{
	char b[1024], *f[5];
	if (!card(f, b, sizeof b) || !same_desc(desc, f[1])) return S_FAIL;
	out_str(version, f[3]);
	out_str(maker, f[4]);
	return S_OK;
}

int WLANGetMacAddr(const char *hwid, char **mac)
{
	char b[1024], *f[5];
	if (!card(f, b, sizeof b) || !same_name(hwid, f[0])) return S_FAIL;
	out_str(mac, f[2]);
	return S_OK;
}

/* 1 infrastructure, 0 ad hoc. */
int WLANGetNetworkMode(int *mode)
{
	char b[1024], *f[5];
	if (!g_open || !card(f, b, sizeof b)) return S_FAIL;
	*mode = st_int("mode", 1);
	return S_OK;
}
int WLANSetNetworkMode(int *mode)
{
	char b[1024], *f[5];
	if (!g_open || !card(f, b, sizeof b) || (*mode != 0 && *mode != 1)) return S_FAIL;
	st_setint("mode", *mode);
	st_save();
	return S_OK;
}

/* The channel of the associated AP, else the one set for ad hoc. */
int WLANGetConfiguration(int *channel)
{
	char b[1024], *f[6];
	if (!g_open || !card(f, b, sizeof b)) return S_FAIL;
	const char *mac = st_get("associated", "");
	*channel = st_int("channel", 0);
	for (int i = 0; *mac && i < g_n; i++)
		if (!strcmp(g_key[i], "ap")) {
			fields(g_val[i], b, sizeof b, f, 6);
			if (!strcmp(f[0], mac)) *channel = atoi(f[5]);
		}
	return S_OK;
}
int WLANSetConfiguration(int *channel)
{
	char b[1024], *f[5];
	if (!g_open || !card(f, b, sizeof b) || *channel < 1 || *channel > 14) return S_FAIL;
	st_setint("channel", *channel);
	st_save();
	return S_OK;
}

/* NDIS WEP status: 0 enabled, 1 disabled, 2 key absent. */
int WLANSetWEPStatus(int *status)
{
	char b[1024], *f[5];
	if (!g_open || !card(f, b, sizeof b) || *status < 0 || *status > 2) return S_FAIL;
	st_setint("wep_status", *status);
	st_save();
	return S_OK;
}
int WLANGetWepStatus(int *status)
{
	char b[1024], *f[5];
	if (!g_open || !card(f, b, sizeof b)) return S_FAIL;
	*status = st_int("wep_status", 1);
	return S_OK;
}

static int valid_key(const char *key, BOOL hex)
{
	size_t l = strlen(key);
	if (!hex) return l == 5 || l == 13;
	if (l != 10 && l != 26) return 0;
	for (size_t i = 0; i < l; i++)
		if (!strchr("0123456789abcdefABCDEF", key[i])) return 0;
	return 1;
}

/* Sets key index (0..3) as the transmit key, the authentication mode and turns WEP on; err 0 when
 * the key is taken (ASCII 5/13 characters, or hex 10/26 digits when hex). */
int WLANSetWEPKey(const char *key, int index, int *auth, int *err, BOOL hex)
{
	char b[1024], *f[5], v[300];
	*err = 1;
	if (!g_open || !card(f, b, sizeof b)) return S_FAIL;
	if (!key || index < 0 || index > 3 || !valid_key(key, hex)) return S_FAIL;
	for (int i = g_n - 1; i >= 0; i--)
		if (!strcmp(g_key[i], "wepkey") && atoi(g_val[i]) == index) st_remove(i);
	snprintf(v, sizeof v, "%d|%s", index, key);
	st_add("wepkey", v);
	st_setint("txkey", index);
	st_setint("auth", *auth);
	st_setint("wep_status", 0);
	st_save();
	*err = 0;
	return S_OK;
}

int WLANRemoveWEPKey(int *index)
{
	char b[1024], *f[5];
	int found = 0;
	if (!g_open || !card(f, b, sizeof b)) return S_FAIL;
	for (int i = g_n - 1; i >= 0; i--)
		if (!strcmp(g_key[i], "wepkey") && atoi(g_val[i]) == *index) { st_remove(i); found = 1; }
	if (!found) return S_FAIL;
	if (!rec_count("wepkey")) st_setint("wep_status", 2);
	st_save();
	return S_OK;
}

/* The Nokia D211 card: a WLAN profile for scanning, GPRS profile, operating mode. */
int WLANCreateNewProfile(void)
{
	char b[1024], *f[5];
	if (!card(f, b, sizeof b)) return S_FAIL;
	st_set("nokia_profile", "wlan");
	st_save();
	return S_OK;
}
int WLANSetGPRSProfile(void)
{
	char b[1024], *f[5];
	if (!card(f, b, sizeof b)) return S_FAIL;
	st_set("nokia_profile", "gprs");
	st_set("ssid", "");
	set_assoc("");
	return S_OK;
}
int WLANSetMode(int mode)
{
	char b[1024], *f[5];
	if (!g_open || !card(f, b, sizeof b)) return S_FAIL;
	st_setint("nokia_mode", mode);
	st_save();
	return S_OK;
}

/* The callback is told 1 on association and 0 when the card leaves the AP. */
int WLANDeviceIndication(void (*cb)(int))
{
	g_indication = cb;
	return S_OK;
}
