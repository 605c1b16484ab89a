/*
 * Stand-in for zSrvMgr.dll, the maker's service helper, built into libzwin32.so: StopSrv and
 * DeleteSrv stop and delete the product's service ZPopSrv in the services folder of advapi32.c.
 * Each returns 1 when done and 0 when the service is not there.
 */
#include <stdio.h>
#include <string.h>
#include <unistd.h>

int zw_service_path(char *out, size_t n, const char *name);

int StopSrv(void)
{
	char path[1200], line[1200], text[4096] = "";
	if (!zw_service_path(path, sizeof path, "ZPopSrv"))
		return 0;
	FILE *f = fopen(path, "r");
	if (f == NULL)
		return 0;
	while (fgets(line, sizeof line, f) != NULL)
		if (strncmp(line, "state=", 6) != 0 && strlen(text) + strlen(line) < sizeof text)
			strcat(text, line);
	fclose(f);
	if ((f = fopen(path, "w")) == NULL)
		return 0;
	fprintf(f, "%sstate=stopped\n", text);
	fclose(f);
	return 1;
}

int DeleteSrv(void)
{
	char path[1200];
	return zw_service_path(path, sizeof path, "ZPopSrv") && unlink(path) == 0;
}
