/*
 * Stand-in for the Windows crypt32.dll certificate store functions that CertStore.cs calls
 * (ZMCryptoAPI.EnumerateCAs and EnumerateCustomCertificates), built into libzwin32.so.
 *
 * A system store is a folder of this machine: <folder>/<store name>, where <folder> is
 * $ZAFARI_CERTS or ~/.zwin32/certs, e.g. ~/.zwin32/certs/ROOT for "ROOT". Each file in it holds
 * certificates, DER or PEM ("-----BEGIN CERTIFICATE-----" blocks), listed in file-name order;
 * other files are passed over. A certificate context is laid out as CERT_CONTEXT (encoding type,
 * DER bytes and their length), whose bytes the caller reads for the expiry date.
 * CertGetNameString gives the simple display name of the subject or, with CERT_NAME_ISSUER_FLAG,
 * the issuer: the first of its common name, organizational unit, organization and e-mail; the
 * friendly display name is the same, since no friendly-name property is kept.
 */
#include <dirent.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define X509_ASN_ENCODING 1
#define PKCS_7_ASN_ENCODING 0x10000
#define CERT_NAME_SIMPLE_DISPLAY_TYPE 4
#define CERT_NAME_FRIENDLY_DISPLAY_TYPE 5
#define CERT_NAME_ISSUER_FLAG 1

typedef struct { uint32_t dwCertEncodingType; unsigned char *pbCertEncoded; uint32_t cbCertEncoded; void *pCertInfo; void *hCertStore; } CERT_CONTEXT;
typedef struct { unsigned char *der; uint32_t len; } zw_cert;
typedef struct { zw_cert *certs; int count; } zw_store;
typedef struct { CERT_CONTEXT ctx; int index; } zw_context;

static void zw_add(zw_store *store, const unsigned char *der, size_t len)
{
	zw_cert *grown = realloc(store->certs, (store->count + 1) * sizeof *grown);
	if (grown == NULL || (grown[store->count].der = malloc(len)) == NULL)
	{
		if (grown != NULL)
			store->certs = grown;
		return;
	}
	memcpy(grown[store->count].der, der, len);
	grown[store->count].len = (uint32_t)len;
	store->certs = grown;
	store->count++;
}

/* Adds the certificates of one file: each PEM block, or the whole file as DER. */
static void zw_read_file(zw_store *store, const char *path)
{
	static const char b64[] = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789+/";
	FILE *f = fopen(path, "rb");
	unsigned char *data, *der;
	char *pos;
	long size;
	if (f == NULL)
		return;
	fseek(f, 0, SEEK_END);
	size = ftell(f);
	rewind(f);
	data = calloc(1, size + 1);
	if (data != NULL && size > 0 && fread(data, 1, size, f) == (size_t)size)
	{
		if ((pos = strstr((char *)data, "-----BEGIN CERTIFICATE-----")) == NULL && data[0] == 0x30)
			zw_add(store, data, size);
		for (; pos != NULL; pos = strstr(pos, "-----BEGIN CERTIFICATE-----"))
		{
			size_t n = 0;
			uint32_t bits = 0;
			int nbits = 0;
			const char *p;
			der = malloc(size);
			for (pos += 27; der != NULL && *pos && *pos != '-'; pos++)
				if ((p = strchr(b64, *pos)) != NULL && *pos)
				{
					bits = (bits << 6) | (uint32_t)(p - b64);
					if ((nbits += 6) >= 8)
						der[n++] = (unsigned char)(bits >> (nbits -= 8));
				}
			if (der != NULL)
				zw_add(store, der, n);
			free(der);
		}
	}
	free(data);
	fclose(f);
}

void *CertOpenSystemStore(void *prov, const char *name)
{
	const char *dir = getenv("ZAFARI_CERTS"), *home = getenv("HOME");
	char path[2048];
	struct dirent **list;
	zw_store *store = calloc(1, sizeof *store);
	int n;
	if (dir != NULL && *dir)
		snprintf(path, sizeof path, "%s/%s", dir, name);
	else
		snprintf(path, sizeof path, "%s/.zwin32/certs/%s", home != NULL ? home : "", name);
	n = scandir(path, &list, NULL, alphasort);
	for (int i = 0; i < n; i++)
	{
		char file[4096];
		if (list[i]->d_name[0] != '.' && snprintf(file, sizeof file, "%s/%s", path, list[i]->d_name) < (int)sizeof file)
			zw_read_file(store, file);
		free(list[i]);
	}
	if (n >= 0)
		free(list);
	return store;
}

int CertCloseStore(zw_store *store, uint32_t flags)
{
	for (int i = 0; store != NULL && i < store->count; i++)
		free(store->certs[i].der);
	if (store != NULL)
		free(store->certs);
	free(store);
	return 1;
}

int CertFreeCertificateContext(zw_context *context)
{
	if (context != NULL)
		free(context->ctx.pbCertEncoded);
	free(context);
	return 1;
}

/* Frees the previous context and gives the store's next certificate; NULL after the last. */
void *CertEnumCertificatesInStore(zw_store *store, zw_context *prev)
{
	int index = prev != NULL ? prev->index + 1 : 0;
	zw_context *next;
	CertFreeCertificateContext(prev);
	if (store == NULL || index >= store->count || (next = calloc(1, sizeof *next)) == NULL)
		return NULL;
	if ((next->ctx.pbCertEncoded = malloc(store->certs[index].len)) == NULL)
	{
		free(next);
		return NULL;
	}
	memcpy(next->ctx.pbCertEncoded, store->certs[index].der, store->certs[index].len);
	next->ctx.cbCertEncoded = store->certs[index].len;
	next->ctx.dwCertEncodingType = X509_ASN_ENCODING | PKCS_7_ASN_ENCODING;
	next->ctx.hCertStore = store;
	next->index = index;
	return next;
}

/* Reads the DER element at *p (before end): its tag, and its contents in *body and *len; 0 if malformed. */
static int zw_element(const unsigned char **p, const unsigned char *end, int *tag, const unsigned char **body, size_t *len)
{
	size_t n = 0;
	if (end - *p < 2)
		return 0;
	*tag = *(*p)++;
	n = *(*p)++;
	if (n & 0x80)
	{
		int bytes = n & 0x7f;
		if (bytes > 4 || end - *p < bytes)
			return 0;
		for (n = 0; bytes-- > 0; )
			n = (n << 8) | *(*p)++;
	}
	if ((size_t)(end - *p) < n)
		return 0;
	*body = *p;
	*len = n;
	*p += n;
	return 1;
}

int CertGetNameString(zw_context *context, int type, int flags, void *param, char *name, int size)
{
	/* common name, organizational unit, organization, e-mail: the OIDs' DER contents */
	static const unsigned char oids[4][10] = { { 3, 0x55, 4, 3 }, { 3, 0x55, 4, 11 }, { 3, 0x55, 4, 10 }, { 9, 0x2a, 0x86, 0x48, 0x86, 0xf7, 0x0d, 1, 9, 1 } };
	const unsigned char *p, *end, *body, *field = NULL;
	size_t len, field_len = 0;
	int tag, field_tag = 0, best = 4, out = 0;
	if (context == NULL || (type != CERT_NAME_SIMPLE_DISPLAY_TYPE && type != CERT_NAME_FRIENDLY_DISPLAY_TYPE))
		return 0;
	p = context->ctx.pbCertEncoded;
	end = p + context->ctx.cbCertEncoded;
	/* Certificate, then tbsCertificate: [0] version, serial number, signature, issuer, validity, subject */
	if (!zw_element(&p, end, &tag, &body, &len))
		return 0;
	p = body;
	if (!zw_element(&p, end, &tag, &body, &len))
		return 0;
	p = body;
	end = body + len;
	for (int field_no = 0, want = (flags & CERT_NAME_ISSUER_FLAG) ? 3 : 5; field_no < want; )
		if (!zw_element(&p, end, &tag, &body, &len))
			return 0;
		else if (tag != 0xa0)
			field_no++;
	/* the name: SET of SEQUENCE { OID, value } */
	for (end = body + len, p = body; zw_element(&p, end, &tag, &body, &len); )
	{
		const unsigned char *q = body, *qend = body + len, *atv, *oid, *value;
		size_t atv_len, oid_len, value_len;
		int value_tag;
		while (zw_element(&q, qend, &tag, &atv, &atv_len))
		{
			const unsigned char *r = atv;
			if (zw_element(&r, atv + atv_len, &tag, &oid, &oid_len) && zw_element(&r, atv + atv_len, &value_tag, &value, &value_len))
				for (int k = 0; k < best; k++)
					if (oid_len == oids[k][0] && memcmp(oid, oids[k] + 1, oid_len) == 0)
					{
						best = k;
						field = value;
						field_len = value_len;
						field_tag = value_tag;
					}
		}
	}
	/* BMPString is UTF-16BE, written out as UTF-8; the other string types are copied */
	for (size_t i = 0; field != NULL && name != NULL && i < field_len && out < size - 1; i++)
	{
		unsigned c = field[i];
		if (field_tag == 0x1e && ++i < field_len)
			c = (c << 8) | field[i];
		if (c < 0x80 || field_tag != 0x1e)
			name[out++] = (char)c;
		else if (c < 0x800 && out < size - 2)
		{
			name[out++] = (char)(0xc0 | (c >> 6));
			name[out++] = (char)(0x80 | (c & 0x3f));
		}
		else if (out < size - 3)
		{
			name[out++] = (char)(0xe0 | (c >> 12));
			name[out++] = (char)(0x80 | ((c >> 6) & 0x3f));
			name[out++] = (char)(0x80 | (c & 0x3f));
		}
	}
	if (name != NULL && size > 0)
		name[out] = 0;
	return out + 1;
}
