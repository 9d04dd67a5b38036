/* Stand-in for Windows' shell32 SHFileOperation as Sender XC calls it (Infra/Utilities.MoveFileToRecycleBin),
   built to libshell32.so beside the program. FO_DELETE with FOF_ALLOWUNDO moves each file of the
   double-null-ended list into the desktop trash (~/.local/share/Trash, freedesktop layout). */
#include <errno.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <time.h>
#include <unistd.h>

#define FO_DELETE 3
#define FOF_ALLOWUNDO 0x40

typedef struct
{
    void *hwnd;
    unsigned int wFunc;
    const char *pFrom;
    const char *pTo;
    short fFlags;
    int fAnyOperationsAborted;
    void *hNameMappings;
    const char *lpszProgressTitle;
} SHFILEOPSTRUCT;

static int make_dirs(const char *path)
{
    char buffer[4096];
    snprintf(buffer, sizeof buffer, "%s", path);
    for (char *p = buffer + 1; *p; p++)
    {
        if (*p == '/')
        {
            *p = 0;
            mkdir(buffer, 0700);
            *p = '/';
        }
    }
    return mkdir(buffer, 0700) == 0 || errno == EEXIST ? 0 : -1;
}

static int copy_file(const char *from, const char *to)
{
    FILE *in = fopen(from, "rb"), *out = in ? fopen(to, "wb") : NULL;
    char buffer[65536];
    size_t n;
    if (!in || !out)
    {
        if (in) fclose(in);
        return -1;
    }
    while ((n = fread(buffer, 1, sizeof buffer, in)) > 0)
        fwrite(buffer, 1, n, out);
    fclose(in);
    return fclose(out) == 0 ? unlink(from) : -1;
}

static int trash(const char *path)
{
    const char *home = getenv("XDG_DATA_HOME");
    char trash_dir[4096], files[4096], info[4096], target[4096], info_file[4096];
    if (home && *home)
        snprintf(trash_dir, sizeof trash_dir, "%s/Trash", home);
    else
        snprintf(trash_dir, sizeof trash_dir, "%s/.local/share/Trash", getenv("HOME") ? getenv("HOME") : ".");
    snprintf(files, sizeof files, "%s/files", trash_dir);
    snprintf(info, sizeof info, "%s/info", trash_dir);
    if (make_dirs(files) || make_dirs(info))
        return -1;

    const char *name = strrchr(path, '/') ? strrchr(path, '/') + 1 : path;
    struct stat st;
    snprintf(target, sizeof target, "%s/%s", files, name);
    for (int i = 1; lstat(target, &st) == 0; i++)
        snprintf(target, sizeof target, "%s/%s.%d", files, name, i);
    const char *trashed_name = strrchr(target, '/') + 1;

    if (rename(path, target) != 0 && (errno != EXDEV || copy_file(path, target) != 0))
        return -1;

    char when[32];
    time_t now = time(NULL);
    strftime(when, sizeof when, "%Y-%m-%dT%H:%M:%S", localtime(&now));
    snprintf(info_file, sizeof info_file, "%s/%s.trashinfo", info, trashed_name);
    FILE *f = fopen(info_file, "w");
    if (f)
    {
        fprintf(f, "[Trash Info]\nPath=%s\nDeletionDate=%s\n", path, when);
        fclose(f);
    }
    return 0;
}

int SHFileOperation(SHFILEOPSTRUCT *operation)
{
    int result = 0;
    if (operation->wFunc != FO_DELETE)
        return 1;
    for (const char *path = operation->pFrom; path && *path; path += strlen(path) + 1)
    {
        if ((operation->fFlags & FOF_ALLOWUNDO) ? trash(path) != 0 : unlink(path) != 0)
        {
            operation->fAnyOperationsAborted = 1;
            result = 1;
        }
    }
    return result;
}
