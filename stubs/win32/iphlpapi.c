/*
 * Stand-in for the Windows iphlpapi.dll function the LAN and WLAN plug-ins call (GetIfTable, the
 * interface table behind their packet counters), built into libzwin32.so. It answers from this
 * machine's network interfaces (/sys/class/net): one MIB_IFROW per interface, its description
 * being the interface name, as on Linux an adapter has no other.
 */
#include <dirent.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define ERROR_INSUFFICIENT_BUFFER 122u
#define ERROR_INVALID_PARAMETER 87u

typedef struct {
	uint16_t wszName[256];
	uint32_t dwIndex, dwType, dwMtu, dwSpeed, dwPhysAddrLen;
	uint8_t bPhysAddr[8];
	uint32_t dwAdminStatus, dwOperStatus, dwLastChange;
	uint32_t dwInOctets, dwInUcastPkts, dwInNUcastPkts, dwInDiscards, dwInErrors, dwInUnknownProtos;
	uint32_t dwOutOctets, dwOutUcastPkts, dwOutNUcastPkts, dwOutDiscards, dwOutErrors, dwOutQLen;
	uint32_t dwDescrLen;
	uint8_t bDescr[256];
} MIB_IFROW;

static uint64_t sys_num(const char *ifname, const char *what)
{
	char p[512], b[64];
	FILE *f;
	uint64_t v = 0;
	snprintf(p, sizeof p, "/sys/class/net/%s/%s", ifname, what);
	if ((f = fopen(p, "r"))) {
		if (fgets(b, sizeof b, f)) v = strtoull(b, NULL, 0);
		fclose(f);
	}
	return v;
}

static int if_names(char names[][64], int max)
{
	DIR *d = opendir("/sys/class/net");
	struct dirent *e;
	int n = 0;
	if (!d) return 0;
	while ((e = readdir(d)) && n < max)
		if (e->d_name[0] != '.') snprintf(names[n++], 64, "%s", e->d_name);
	closedir(d);
	return n;
}

static void fill_row(MIB_IFROW *r, const char *ifname)
{
	char p[512], mac[64] = "";
	FILE *f;
	size_t l = strlen(ifname);
	memset(r, 0, sizeof *r);
	for (size_t i = 0; i < l && i < 255; i++) r->wszName[i] = (unsigned char)ifname[i];
	r->dwIndex = (uint32_t)sys_num(ifname, "ifindex");
	r->dwType = strcmp(ifname, "lo") ? 6 : 24;            /* ethernet / loopback */
	r->dwMtu = (uint32_t)sys_num(ifname, "mtu");
	r->dwSpeed = (uint32_t)(sys_num(ifname, "speed") * 1000000u);
	snprintf(p, sizeof p, "/sys/class/net/%s/address", ifname);
	if ((f = fopen(p, "r"))) {
		if (fgets(mac, sizeof mac, f)) {
			unsigned b[6];
			if (sscanf(mac, "%x:%x:%x:%x:%x:%x", &b[0], &b[1], &b[2], &b[3], &b[4], &b[5]) == 6) {
				for (int i = 0; i < 6; i++) r->bPhysAddr[i] = (uint8_t)b[i];
				r->dwPhysAddrLen = 6;
			}
		}
		fclose(f);
	}
	r->dwAdminStatus = (sys_num(ifname, "flags") & 1) ? 1 : 2;
	r->dwOperStatus = sys_num(ifname, "carrier") ? 5 : 2;  /* operational / unreachable */
	uint64_t rxp = sys_num(ifname, "statistics/rx_packets"), mc = sys_num(ifname, "statistics/multicast");
	r->dwInOctets = (uint32_t)sys_num(ifname, "statistics/rx_bytes");
	r->dwInUcastPkts = (uint32_t)(rxp - (mc < rxp ? mc : rxp));
	r->dwInNUcastPkts = (uint32_t)mc;
	r->dwInDiscards = (uint32_t)sys_num(ifname, "statistics/rx_dropped");
	r->dwInErrors = (uint32_t)sys_num(ifname, "statistics/rx_errors");
	r->dwOutOctets = (uint32_t)sys_num(ifname, "statistics/tx_bytes");
	r->dwOutUcastPkts = (uint32_t)sys_num(ifname, "statistics/tx_packets");
	r->dwOutDiscards = (uint32_t)sys_num(ifname, "statistics/tx_dropped");
	r->dwOutErrors = (uint32_t)sys_num(ifname, "statistics/tx_errors");
	r->dwOutQLen = (uint32_t)sys_num(ifname, "tx_queue_len");
	r->dwDescrLen = (uint32_t)(l < 255 ? l + 1 : 256);
	memcpy(r->bDescr, ifname, l < 255 ? l : 255);
}

_Static_assert(sizeof(MIB_IFROW) == 860, "MIB_IFROW layout");

/* MIB_IFTABLE: the row count, then the rows (in /sys order; the callers ask for no sorting). */
uint32_t GetIfTable(uint8_t *table, uint32_t *size, int order)
{
	char names[64][64];
	int n = if_names(names, 64);
	uint32_t need = 4 + (uint32_t)n * sizeof(MIB_IFROW);
	if (!size) return ERROR_INVALID_PARAMETER;
	if (!table || *size < need) { *size = need; return ERROR_INSUFFICIENT_BUFFER; }
	memcpy(table, &n, 4);
	for (int i = 0; i < n; i++) {
		MIB_IFROW r;
		fill_row(&r, names[i]);
		memcpy(table + 4 + i * sizeof(MIB_IFROW), &r, sizeof r);
	}
	*size = need;
	return 0;
}
