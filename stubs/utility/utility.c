/*
 * Stand-in for the printer driver's native Utility.dll, a Windows DLL that can't be had here.
 * Built as libUtility.so, which Mono loads for DllImport("Utility.dll").
 *
 * Registry: each value is a file under $UTILITY_STUB_DIR/registry (default ~/.utility-stub),
 * one folder per subkey. The printer and its driver are a plain stand-in: the printer's name is
 * $UTILITY_PRINTER, its settings are the file printers/<name>.ini and each test page is a line
 * in printed.txt, all in the same folder.
 */
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>

#define CMD_SUBKEY "Software\\OLEforRetail\\ServiceOPOS\\POSPrinter\\CEIP-63GUSL000"
#define CMD_MAX 1024 /* Constants.regCmdMaxSize */
#define OUT_MAX 1024 /* the callers' StringBuilder capacity */
#define PATH_LEN 4096

/* The stand-in's folder joined with part, backslashes made folder separators; mk makes the folders. */
static void stub_path(char *path, const char *part, int mk) {
    const char *dir = getenv("UTILITY_STUB_DIR");
    if (dir && *dir)
        snprintf(path, PATH_LEN, "%s/%s", dir, part);
    else
        snprintf(path, PATH_LEN, "%s/.utility-stub/%s", getenv("HOME"), part);
    for (char *p = path + 1; *p; p++) {
        if (*p == '\\')
            *p = '/';
        if (*p == '/' && mk) {
            *p = 0;
            mkdir(path, 0755);
            *p = '/';
        }
    }
}

static void value_path(char *path, const char *subKey, const char *name, int mk) {
    char part[PATH_LEN];
    snprintf(part, sizeof part, "registry/%s/%s", subKey, name);
    stub_path(path, part, mk);
}

static void printer_path(char *path, const char *printer) {
    char part[PATH_LEN];
    snprintf(part, sizeof part, "printers/%s.ini", printer);
    stub_path(path, part, 1);
}

static int write_file(const char *path, const char *mode, const void *data, size_t len) {
    FILE *f = fopen(path, mode);
    if (!f)
        return 0;
    size_t n = fwrite(data, 1, len, f);
    return fclose(f) == 0 && n == len;
}

/* Copies from into to; a missing from gives an empty to when empty_ok. */
static int copy_file(const char *from, const char *to, int empty_ok) {
    char buf[4096];
    size_t n;
    FILE *in = fopen(from, "rb");
    if (!in && !empty_ok)
        return 0;
    FILE *out = fopen(to, "wb");
    while (in && out && (n = fread(buf, 1, sizeof buf, in)) > 0)
        fwrite(buf, 1, n, out);
    if (in)
        fclose(in);
    return out && fclose(out) == 0;
}

int SetRegString(const char *subKey, const char *name, const char *value) {
    char path[PATH_LEN];
    value_path(path, subKey, name, 1);
    return write_file(path, "wb", value, strlen(value));
}

int DeleteRegEntry(const char *subKey, const char *name) {
    char path[PATH_LEN];
    value_path(path, subKey, name, 0);
    return remove(path) == 0;
}

/* Enabled: stores the hex byte pairs of command as bytes. Not enabled: removes the value. */
int SaveDirectCommand(int enabled, const char *name, const char *command) {
    char path[PATH_LEN], bytes[CMD_MAX], hex[3] = "";
    size_t n = 0;
    if (!enabled) {
        value_path(path, CMD_SUBKEY, name, 0);
        remove(path);
        return 1;
    }
    for (const char *p = command; *p; p += 2) {
        if (*p == ' ') {
            p--;
            continue;
        }
        if (!isxdigit((unsigned char)p[0]) || !isxdigit((unsigned char)p[1]) || n == CMD_MAX)
            return 0;
        memcpy(hex, p, 2);
        bytes[n++] = (char)strtol(hex, NULL, 16);
    }
    value_path(path, CMD_SUBKEY, name, 1);
    return write_file(path, "wb", bytes, n);
}

/* The stored bytes as upper-case hex pairs separated by spaces ("1B 40"). */
int GetRegBinaryToString(const char *subKey, const char *name, char *out) {
    char path[PATH_LEN], text[3 * CMD_MAX + 1] = "";
    unsigned char bytes[CMD_MAX];
    value_path(path, subKey, name, 0);
    FILE *f = fopen(path, "rb");
    if (!f)
        return 0;
    size_t n = fread(bytes, 1, sizeof bytes, f);
    fclose(f);
    for (size_t i = 0; i < n; i++)
        sprintf(text + (i ? 3 * i - 1 : 0), i ? " %02X" : "%02X", bytes[i]);
    snprintf(out, OUT_MAX, "%s", text);
    return 1;
}

int GetPrinterName(char *out) {
    const char *name = getenv("UTILITY_PRINTER");
    if (!name)
        return 0;
    snprintf(out, 256, "%s", name);
    return 1;
}

int OpenPropertyDialog(const char *printer) {
    return printer && *printer;
}

int TestPrint(const char *printer) {
    char path[PATH_LEN], line[PATH_LEN];
    if (!printer || !*printer)
        return 0;
    stub_path(path, "printed.txt", 1);
    snprintf(line, sizeof line, "Test page: %s\n", printer);
    return write_file(path, "ab", line, strlen(line));
}

int SetPrinterSetting(const char *file, const char *printer) {
    char path[PATH_LEN];
    if (!printer || !*printer)
        return 0;
    printer_path(path, printer);
    return copy_file(file, path, 0);
}

int ExportFile(const char *file, const char *printer) {
    char path[PATH_LEN];
    if (!printer || !*printer)
        return 0;
    printer_path(path, printer);
    return copy_file(path, file, 1);
}
