/*
 * Stand-in for the Windows sensapi.dll function the parts call (IsNetworkAlive), built into
 * libzwin32.so: it answers from this machine's network interfaces (/sys/class/net), where any
 * interface other than lo that is up counts as a live LAN.
 */
#include <dirent.h>
#include <stdint.h>
#include <stdio.h>
#include <string.h>

#define NETWORK_ALIVE_LAN 0x1u

int IsNetworkAlive(uint32_t *lpdwFlags)
{
	char path[512], state[32];
	struct dirent *d;
	int alive = 0;
	DIR *dir = opendir("/sys/class/net");
	if (lpdwFlags)
		*lpdwFlags = 0;
	if (!dir)
		return 0;
	while (!alive && (d = readdir(dir)) != NULL) {
		FILE *f;
		if (d->d_name[0] == '.' || !strcmp(d->d_name, "lo"))
			continue;
		snprintf(path, sizeof path, "/sys/class/net/%s/operstate", d->d_name);
		if ((f = fopen(path, "r")) != NULL) {
			if (fgets(state, sizeof state, f) && !strncmp(state, "up", 2))
				alive = 1;
			fclose(f);
		}
	}
	closedir(dir);
	if (alive && lpdwFlags)
		*lpdwFlags = NETWORK_ALIVE_LAN;
	return alive;
}
