/* Stands in for the Windows print spooler (winspool.drv) and the Messenger (netapi32.dll
 * NetMessageBufferSend), with the Windows 64-bit layouts PrinterSpooler marshals; strings are
 * UTF-8 (CharSet.Auto under Mono) except NetMessageBufferSend's UTF-16.
 * The spool folder is $PRINTERPEER_SPOOL; each sub-folder is a printer (a name starting with \\ is
 * a network printer); each file <id> in it is a job of key=value lines (document, user, machine,
 * datatype, pages, copies, duplex, color, quality, priority, size, submitted as YYYY-MM-DD HH:MM:SS
 * UTC). A file <id>.tmp is still spooling. SetJob appends status=paused or status=printing to the
 * file, or deletes it; a printing job is listed once as printed, then leaves the queue.
 * NetMessageBufferSend appends "host: message" lines to messages.txt in the spool folder. */
#define _GNU_SOURCE
#include <dirent.h>
#include <errno.h>
#include <iconv.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <time.h>
#include <unistd.h>

typedef struct { short wYear, wMonth, wDayOfWeek, wDay, wHour, wMinute, wSecond, wMilliseconds; } SYSTEMTIME;
typedef struct {
	int JobId;
	char *pPrinterName, *pMachineName, *pUserName, *pDocument, *pNotifyName, *pDatatype,
		*pPrintProcessor, *pParameters, *pDriverName;
	void *pDevMode;
	char *pStatus;
	void *pSecurityDescriptor;
	int Status, Priority, Position, StartTime, UntilTime, TotalPages, Size;
	SYSTEMTIME Submitted;
	int Time, PagesPrinted;
} JOB_INFO_2;
typedef struct {
	char dmDeviceName[32];
	short dmSpecVersion, dmDriverVersion, dmSize, dmDriverExtra;
	int dmFields;
	short dmOrientation, dmPaperSize, dmPaperLength, dmPaperWidth, dmScale, dmCopies,
		dmDefaultSource, dmPrintQuality, dmColor, dmDuplex;
} DEVMODE;
typedef struct { char *pPrinterName, *pServerName; int Attributes; } PRINTER_INFO_4;

#define JOB_STATUS_PAUSED 0x1
#define JOB_STATUS_SPOOLING 0x8
#define JOB_STATUS_PRINTED 0x80
#define ERROR_INSUFFICIENT_BUFFER 122
#define ERROR_INVALID_LEVEL 124
#define ERROR_INVALID_PRINTER_NAME 1801

typedef struct { JOB_INFO_2 ji; DEVMODE dm; char *str[5]; char file[4096]; } Job;
typedef struct { char name[1024], dir[4096]; Job *jobs; int count; } Printer;

static int fail(int err) { errno = err; return 0; }

static const char *spool(void) { const char *s = getenv("PRINTERPEER_SPOOL"); return s ? s : ""; }

int OpenPrinter(const char *name, Printer **handle, void *defaults)
{
	struct stat st;
	Printer *p = calloc(1, sizeof(Printer));
	snprintf(p->name, sizeof p->name, "%s", name ? name : "");
	snprintf(p->dir, sizeof p->dir, "%s/%s", spool(), p->name);
	if (!name || !*name || !*spool() || stat(p->dir, &st) != 0 || !S_ISDIR(st.st_mode)) {
		free(p);
		*handle = NULL;
		return fail(ERROR_INVALID_PRINTER_NAME);
	}
	*handle = p;
	return 1;
}

int ClosePrinter(Printer *p)
{
	for (int i = 0; p && i < p->count; i++)
		for (int s = 0; s < 5; s++) free(p->jobs[i].str[s]);
	if (p) free(p->jobs);
	free(p);
	return 1;
}

static int by_id(const void *a, const void *b) { return ((Job *)a)->ji.JobId - ((Job *)b)->ji.JobId; }

/* Reads the printer's queue once per handle, so that the size query and the fill agree. */
static void read_queue(Printer *p)
{
	DIR *d = opendir(p->dir);
	struct dirent *e;
	if (p->jobs || !d) { if (d) closedir(d); return; }
	p->jobs = calloc(1, sizeof(Job));
	while ((e = readdir(d))) {
		char *end, line[4096];
		long id = strtol(e->d_name, &end, 10);
		struct stat st;
		FILE *f;
		if (end == e->d_name || (*end && strcmp(end, ".tmp")) || id <= 0) continue;
		Job *j = (p->jobs = realloc(p->jobs, (p->count + 1) * sizeof(Job))) + p->count;
		memset(j, 0, sizeof(Job));
		snprintf(j->file, sizeof j->file, "%s/%s", p->dir, e->d_name);
		if (stat(j->file, &st) != 0 || !S_ISREG(st.st_mode) || !(f = fopen(j->file, "r"))) continue;
		p->count++;
		j->ji.JobId = (int)id;
		j->ji.Status = *end ? JOB_STATUS_SPOOLING : 0;
		j->ji.Priority = 1;
		j->ji.Size = (int)st.st_size;
		j->dm.dmSize = sizeof(DEVMODE);
		j->dm.dmCopies = j->dm.dmDuplex = j->dm.dmColor = 1;
		struct tm tm = *gmtime(&st.st_mtime);
		const char *keys[] = { "machine", "user", "document", "datatype" };
		while (fgets(line, sizeof line, f)) {
			char *v = strchr(line, '=');
			if (!v) continue;
			*v++ = 0;
			v[strcspn(v, "\r\n")] = 0;
			for (int s = 0; s < 4; s++)
				if (!strcmp(line, keys[s])) { free(j->str[s]); j->str[s] = strdup(v); }
			if (!strcmp(line, "pages")) j->ji.TotalPages = atoi(v);
			else if (!strcmp(line, "copies")) j->dm.dmCopies = atoi(v);
			else if (!strcmp(line, "duplex")) j->dm.dmDuplex = atoi(v);
			else if (!strcmp(line, "color")) j->dm.dmColor = atoi(v);
			else if (!strcmp(line, "quality")) j->dm.dmPrintQuality = atoi(v);
			else if (!strcmp(line, "priority")) j->ji.Priority = atoi(v);
			else if (!strcmp(line, "size")) j->ji.Size = atoi(v);
			else if (!strcmp(line, "submitted")) strptime(v, "%Y-%m-%d %H:%M:%S", &tm);
			else if (!strcmp(line, "status"))
				j->ji.Status = (j->ji.Status & JOB_STATUS_SPOOLING)
					| (!strcmp(v, "paused") ? JOB_STATUS_PAUSED : !strcmp(v, "printing") ? JOB_STATUS_PRINTED : 0);
		}
		fclose(f);
		if (j->ji.Status & JOB_STATUS_PRINTED) j->ji.PagesPrinted = j->ji.TotalPages;
		j->str[4] = strdup(p->name);
		SYSTEMTIME t = { tm.tm_year + 1900, tm.tm_mon + 1, tm.tm_wday, tm.tm_mday, tm.tm_hour, tm.tm_min, tm.tm_sec, 0 };
		j->ji.Submitted = t;
	}
	closedir(d);
	qsort(p->jobs, p->count, sizeof(Job), by_id);
}

static size_t str_size(const char *s) { return s ? strlen(s) + 1 : 0; }

static char *put_str(char **tail, const char *s)
{
	if (!s) return NULL;
	char *r = strcpy(*tail, s);
	*tail += strlen(s) + 1;
	return r;
}

int EnumJobs(Printer *p, int first, int count, int level, unsigned char *buf, int cb, int *needed, int *returned)
{
	*needed = *returned = 0;
	if (level != 2) return fail(ERROR_INVALID_LEVEL);
	read_queue(p);
	int from = first < p->count ? first : p->count, n = p->count - from < count ? p->count - from : count;
	size_t size = n * sizeof(JOB_INFO_2) + n * sizeof(DEVMODE);
	for (int i = from; i < from + n; i++)
		for (int s = 0; s < 5; s++) size += str_size(p->jobs[i].str[s]);
	*needed = (int)size;
	if (size > (size_t)cb) return fail(ERROR_INSUFFICIENT_BUFFER);
	DEVMODE *dm = (DEVMODE *)(buf + n * sizeof(JOB_INFO_2));
	char *tail = (char *)(dm + n);
	for (int i = 0; i < n; i++) {
		Job *j = &p->jobs[from + i];
		JOB_INFO_2 *ji = (JOB_INFO_2 *)buf + i;
		*ji = j->ji;
		dm[i] = j->dm;
		ji->pDevMode = &dm[i];
		ji->pMachineName = put_str(&tail, j->str[0]);
		ji->pUserName = put_str(&tail, j->str[1]);
		ji->pDocument = put_str(&tail, j->str[2]);
		ji->pDatatype = put_str(&tail, j->str[3]);
		ji->pPrinterName = put_str(&tail, j->str[4]);
		ji->Position = from + i + 1;
		if (j->ji.Status & JOB_STATUS_PRINTED) unlink(j->file);
	}
	*returned = n;
	return 1;
}

int SetJob(Printer *p, int id, int level, void *job, int command)
{
	char file[4200];
	FILE *f;
	snprintf(file, sizeof file, "%s/%d", p->dir, id);
	if (access(file, F_OK) != 0) snprintf(file, sizeof file, "%s/%d.tmp", p->dir, id);
	if (access(file, F_OK) != 0) return fail(87); /* ERROR_INVALID_PARAMETER */
	if (command == 5) return unlink(file) == 0; /* JOB_CONTROL_DELETE */
	if (!(f = fopen(file, "a"))) return 0;
	fprintf(f, "status=%s\n", command == 1 ? "paused" : "printing");
	fclose(f);
	return 1;
}

int EnumPrinters(int flags, const char *name, int level, unsigned char *buf, int cb, int *needed, int *returned)
{
	char *names[256];
	int n = 0;
	size_t size = 0;
	struct dirent *e;
	DIR *d = opendir(spool());
	*needed = *returned = 0;
	if (level != 4) { if (d) closedir(d); return fail(ERROR_INVALID_LEVEL); }
	while (d && (e = readdir(d)) && n < 256) {
		struct stat st;
		char path[4200];
		int network = !strncmp(e->d_name, "\\\\", 2);
		snprintf(path, sizeof path, "%s/%s", spool(), e->d_name);
		if (e->d_name[0] == '.' || stat(path, &st) != 0 || !S_ISDIR(st.st_mode)
			|| !(flags & (network ? 0x4 : 0x2))) continue; /* PRINTER_ENUM_CONNECTIONS, _LOCAL */
		names[n++] = strdup(e->d_name);
		size += sizeof(PRINTER_INFO_4) + 2 * (strlen(e->d_name) + 1);
	}
	if (d) closedir(d);
	*needed = (int)size;
	int ok = size <= (size_t)cb;
	char *tail = (char *)buf + n * sizeof(PRINTER_INFO_4);
	for (int i = 0; i < n; i++) {
		if (ok) {
			PRINTER_INFO_4 *pi = (PRINTER_INFO_4 *)buf + i;
			int network = !strncmp(names[i], "\\\\", 2);
			pi->pPrinterName = put_str(&tail, names[i]);
			pi->pServerName = NULL;
			if (network) {
				pi->pServerName = put_str(&tail, names[i]);
				char *sep = strchr(pi->pServerName + 2, '\\');
				if (sep) *sep = 0;
			}
			pi->Attributes = network ? 0x10 : 0x40; /* PRINTER_ATTRIBUTE_NETWORK, _LOCAL */
		}
		free(names[i]);
	}
	if (!ok) return fail(ERROR_INSUFFICIENT_BUFFER);
	*returned = n;
	return 1;
}

/* NetMessageBufferSend: UTF-16 names and message, the message's length in bytes. */
static void put_utf16(FILE *f, const unsigned short *s, size_t len)
{
	char out[8192], *o = out, *in = (char *)s;
	size_t left = sizeof out;
	iconv_t cd = iconv_open("UTF-8", "UTF-16LE");
	iconv(cd, &in, &len, &o, &left);
	iconv_close(cd);
	fwrite(out, 1, o - out, f);
}

int NetMessageBufferSend(const unsigned short *server, const unsigned short *to, const unsigned short *from,
	const unsigned short *msg, int len)
{
	char path[4200];
	size_t n = 0;
	FILE *f;
	snprintf(path, sizeof path, "%s/messages.txt", spool());
	if (!(f = fopen(path, "a"))) return 2136; /* NERR_NetworkError */
	while (to[n]) n++;
	put_utf16(f, to, 2 * n);
	fputs(": ", f);
	put_utf16(f, msg, len);
	fputs("\n", f);
	fclose(f);
	return 0;
}
