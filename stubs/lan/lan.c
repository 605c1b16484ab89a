/*
 * Stand-in for the wired-card driver library that the LAN plug-in calls through class LAN_API (LAN_API.dll,
 * mapped to this library, libzlan.so, by LAN.dll.config). It answers from this machine's real network
 * adapters (Linux sysfs): the wired card is the first interface that is not loopback and not wireless,
 * preferring one with a hardware device behind it; on Linux an adapter's description is its name.
 * It does not touch the real adapter: enabling, disabling and the address settings are kept in
 * memory, and a disabled card reports itself unplugged.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <stdint.h>
#include <dirent.h>
#include <unistd.h>
#include <arpa/inet.h>
#include <sys/utsname.h>

typedef int BOOL;

static int g_disabled;           /* DisableLANCard was called last */
static char g_settings[512];     /* the settings last applied */

static int read_line(const char *path, char *out, size_t ol)
{
	FILE *f = fopen(path, "r");
	out[0] = 0;
	if (!f) return 0;
	if (!fgets(out, ol, f)) out[0] = 0;
	fclose(f);
	size_t l = strlen(out);
	while (l && (out[l - 1] == '\n' || out[l - 1] == '\r')) out[--l] = 0;
	return 1;
}

/* The wired card's interface name; 0 when the machine has none. */
static int wired(char *name, size_t nl)
{
	DIR *d = opendir("/sys/class/net");
	struct dirent *e;
	char p[512], first[256] = "";
	int found = 0;
	if (!d) return 0;
	while ((e = readdir(d))) {
		if (e->d_name[0] == '.' || !strcmp(e->d_name, "lo")) continue;
		snprintf(p, sizeof p, "/sys/class/net/%s/wireless", e->d_name);
		if (access(p, F_OK) == 0) continue;
		snprintf(p, sizeof p, "/sys/class/net/%s/device", e->d_name);
		if (access(p, F_OK) == 0 && (!found || strcmp(e->d_name, name) < 0)) { snprintf(name, nl, "%s", e->d_name); found = 1; }
		else if (!first[0] || strcmp(e->d_name, first) < 0) snprintf(first, sizeof first, "%s", e->d_name);
	}
	closedir(d);
	if (!found && first[0]) { snprintf(name, nl, "%s", first); found = 1; }
	return found;
}

static void driver_of(const char *ifname, char *out, size_t ol)
{
	char p[512], link[512];
	out[0] = 0;
	snprintf(p, sizeof p, "/sys/class/net/%s/device/driver", ifname);
	ssize_t n = readlink(p, link, sizeof link - 1);
	if (n > 0) {
		link[n] = 0;
		char *s = strrchr(link, '/');
		snprintf(out, ol, "%s", s ? s + 1 : link);
	}
}

static void out_str(char **pp, const char *s)
{
	if (!pp) return;
	free(*pp);
	*pp = strdup(s ? s : "");
}

static int is_card(const char *id)
{
	char n[256];
	return id && wired(n, sizeof n) && !strcmp(id, n);
}

static void mac_of(const char *ifname, char *mac, size_t ml)
{
	char p[512];
	snprintf(p, sizeof p, "/sys/class/net/%s/address", ifname);
	read_line(p, mac, ml);
	for (char *c = mac; *c; c++) if (*c >= 'a' && *c <= 'f') *c -= 32;
}

int GetLanCard_HardwareID(char **guid, char **desc, char **maker, char **mac)
{
	char n[256], drv[256], m[64];
	if (!wired(n, sizeof n)) { out_str(guid, ""); out_str(desc, ""); out_str(maker, ""); out_str(mac, ""); return 1; }
	driver_of(n, drv, sizeof drv);
	mac_of(n, m, sizeof m);
	out_str(guid, n); out_str(desc, n); out_str(maker, drv); out_str(mac, m);
	return 0;
}

/* Returned string: the runtime frees it with CoTaskMemFree. */
char *GetMacAddress(void)
{
	char n[256], m[64] = "";
	if (wired(n, sizeof n)) mac_of(n, m, sizeof m);
	return strdup(m);
}

BOOL DisableLANCard(const char *hwid)
{
	if (!is_card(hwid)) return 0;
	g_disabled = 1;
	return 1;
}

BOOL EnableLANCard(const char *hwid)
{
	if (!is_card(hwid)) return 0;
	g_disabled = 0;
	return 1;
}

/* Driver version: the module's own version, else the kernel's (an in-tree driver); maker: the driver. */
int WLANGetVersionNumber(const char *desc, char **version, char **maker)
{
	char drv[256], p[512], v[256] = "";
	struct utsname u;
	if (!is_card(desc)) return 1;
	driver_of(desc, drv, sizeof drv);
	snprintf(p, sizeof p, "/sys/module/%s/version", drv);
	if (!drv[0] || !read_line(p, v, sizeof v) || !v[0]) { uname(&u); snprintf(v, sizeof v, "%s", u.release); }
	out_str(version, v);
	out_str(maker, drv);
	return 0;
}

/* ndisStatus 0 when the card answers; cardStatus 0 media connected, 1 unplugged (or disabled). */
int WLANGetCardStatus(const char *name, int64_t *ndisStatus, int *cardStatus)
{
	char p[512], c[16];
	*ndisStatus = 1; *cardStatus = 1;
	if (!is_card(name)) return 1;
	*ndisStatus = 0;
	snprintf(p, sizeof p, "/sys/class/net/%s/carrier", name);
	*cardStatus = (!g_disabled && read_line(p, c, sizeof c) && atoi(c) == 1) ? 0 : 1;
	return 0;
}

static int ip_ok(const char *s)
{
	struct in_addr a;
	return s && inet_pton(AF_INET, s, &a) == 1;
}

/* Takes static or DHCP addressing and automatic or given name servers for an enabled card. */
BOOL SetNetworkSettings(const char *loaders, const char *hwid, const char *desc, const char *ip, const char *mask,
	const char *gw, BOOL dhcp, BOOL autodns, const char *dns1, const char *dns2)
{
	if (!is_card(hwid) || g_disabled) return 0;
	if (!dhcp && (!ip_ok(ip) || !ip_ok(mask) || (gw && *gw && !ip_ok(gw)))) return 0;
	if (!autodns && (!ip_ok(dns1) || (dns2 && *dns2 && !ip_ok(dns2)))) return 0;
	snprintf(g_settings, sizeof g_settings, "%s %s %s %s %s %s", dhcp ? "dhcp" : ip, dhcp ? "" : mask,
		dhcp ? "" : (gw ? gw : ""), autodns ? "autodns" : dns1, autodns ? "" : (dns2 ? dns2 : ""), loaders ? loaders : "");
	return 1;
}
