/*
 * Stand-in for the Windows advapi32.dll functions the parts call, built into libzwin32.so.
 *
 * The service control manager keeps its services as files in a folder of this machine: the
 * folder named by $ZAFARI_SERVICES, or ~/.zwin32/services. A service is the file named after it,
 * holding "binary=<path>", "start=<start type>" and "state=<stopped|running>" lines.
 * CreateService adds such a file and fails with ERROR_SERVICE_EXISTS if there is one already;
 * zSrvMgr.c stops and deletes services through zw_service_path.
 */
#include <errno.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>

#define ERROR_SERVICE_EXISTS 1073

static int zw_scm_handle;

/* Writes the file path of service name into out and creates the services folder; 0 if too long. */
int zw_service_path(char *out, size_t n, const char *name)
{
	const char *dir = getenv("ZAFARI_SERVICES");
	char base[1024];
	if (dir != NULL && *dir)
		snprintf(base, sizeof base, "%s", dir);
	else
	{
		const char *home = getenv("HOME");
		snprintf(base, sizeof base, "%s/.zwin32", home != NULL ? home : "");
		mkdir(base, 0755);
		strncat(base, "/services", sizeof base - strlen(base) - 1);
	}
	mkdir(base, 0755);
	return snprintf(out, n, "%s/%s", base, name) < (int)n;
}

void *OpenSCManager(const char *machine, const char *database, uint32_t access)
{
	(void)machine; (void)database; (void)access;
	return &zw_scm_handle;
}

void *CreateService(void *scm, const char *name, const char *displayName, uint32_t access, uint32_t serviceType,
	uint32_t startType, uint32_t errorControl, const char *binaryPath, const char *loadOrderGroup, void *tagId,
	const char *dependencies, const char *startName, const char *password)
{
	char path[1200];
	struct stat st;
	(void)displayName; (void)access; (void)serviceType; (void)errorControl; (void)loadOrderGroup;
	(void)tagId; (void)dependencies; (void)startName; (void)password;
	if (scm != &zw_scm_handle || name == NULL || !zw_service_path(path, sizeof path, name))
		return NULL;
	if (stat(path, &st) == 0)
	{
		errno = ERROR_SERVICE_EXISTS;
		return NULL;
	}
	FILE *f = fopen(path, "w");
	if (f == NULL)
		return NULL;
	fprintf(f, "binary=%s\nstart=%u\nstate=stopped\n", binaryPath != NULL ? binaryPath : "", startType);
	fclose(f);
	return strdup(name);
}

int CloseServiceHandle(void *handle)
{
	if (handle == NULL)
		return 0;
	if (handle != &zw_scm_handle)
		free(handle);
	return 1;
}
