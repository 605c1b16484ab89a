/*
 * Stand-in for the maker's ZMOE.dll (the Windows address book reader behind the Outlook Express
 * contact import), built into libzwin32.so. GetOutLookAddress hands back the contacts of a plain
 * text file: the path comes from the environment variable ZAFARI_ADDRESSBOOK, by default
 * /tmp/zafari-addressbook.txt. One contact a line, fields split by tabs: display name, nickname,
 * e-mail, mobile number. The records are laid out as the caller reads them: four 255-byte ANSI
 * strings each, end to end; the caller keeps the memory.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define OE_FIELD 255

typedef struct { char displayName[OE_FIELD], nickName[OE_FIELD], email[OE_FIELD], mobileNo[OE_FIELD]; } oe_address;

int GetOutLookAddress(oe_address **outArray, int *size)
{
	const char *env = getenv("ZAFARI_ADDRESSBOOK");
	char line[4 * OE_FIELD + 8];
	oe_address *list = NULL;
	int n = 0;
	FILE *f = fopen(env && *env ? env : "/tmp/zafari-addressbook.txt", "r");
	*outArray = NULL;
	*size = 0;
	if (!f)
		return 0;
	while (fgets(line, sizeof line, f)) {
		char *fields[4] = { "", "", "", "" }, *p = line;
		oe_address *grown;
		line[strcspn(line, "\r\n")] = 0;
		if (!*line)
			continue;
		for (int i = 0; i < 4 && p; i++) {
			fields[i] = p;
			p = strchr(p, '\t');
			if (p)
				*p++ = 0;
		}
		if (!(grown = realloc(list, (n + 1) * sizeof *list))) {
			free(list);
			fclose(f);
			return 0;
		}
		list = grown;
		memset(&list[n], 0, sizeof list[n]);
		snprintf(list[n].displayName, OE_FIELD, "%s", fields[0]);
		snprintf(list[n].nickName, OE_FIELD, "%s", fields[1]);
		snprintf(list[n].email, OE_FIELD, "%s", fields[2]);
		snprintf(list[n].mobileNo, OE_FIELD, "%s", fields[3]);
		n++;
	}
	fclose(f);
	*outArray = list;
	*size = n;
	return 1;
}
