/* Stand-in for the system's URL handler: LD_PRELOAD shim so that Mono's Process.Start(url) runs $BROWSER_STANDIN url. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <fcntl.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <unistd.h>

/* Mono looks the URL up as a path ("<dir>/https:/host/..."); return the URL in such a path, else NULL. */
static const char *url_of(const char *path)
{
    const char *p = path ? strstr(path, "/https:/") : NULL;
    if (!p && path) p = strstr(path, "/http:/");
    return p ? p + 1 : NULL;
}

/* Such a path looks like an executable file. */
static int fake(struct stat *st)
{
    memset(st, 0, sizeof *st);
    st->st_mode = S_IFREG | 0755;
    st->st_nlink = 1;
    return 0;
}

#define REAL(name, T) typedef T; static name##_t real_##name; if (!real_##name) real_##name = (name##_t)dlsym(RTLD_NEXT, #name)

int access(const char *path, int mode)
{
    REAL(access, int (*access_t)(const char *, int));
    return url_of(path) ? 0 : real_access(path, mode);
}
int stat(const char *path, struct stat *st)
{
    REAL(stat, int (*stat_t)(const char *, struct stat *));
    return url_of(path) ? fake(st) : real_stat(path, st);
}
int stat64(const char *path, struct stat64 *st)
{
    REAL(stat64, int (*stat64_t)(const char *, struct stat64 *));
    return url_of(path) ? fake((struct stat *)st) : real_stat64(path, st);
}
int fstatat(int fd, const char *path, struct stat *st, int fl)
{
    REAL(fstatat, int (*fstatat_t)(int, const char *, struct stat *, int));
    return url_of(path) ? fake(st) : real_fstatat(fd, path, st, fl);
}
int fstatat64(int fd, const char *path, struct stat64 *st, int fl)
{
    REAL(fstatat64, int (*fstatat64_t)(int, const char *, struct stat64 *, int));
    return url_of(path) ? fake((struct stat *)st) : real_fstatat64(fd, path, st, fl);
}

/* The exec of such a path runs the stand-in browser with the URL instead. */
int execve(const char *path, char *const argv[], char *const envp[])
{
    REAL(execve, int (*execve_t)(const char *, char *const[], char *const[]));
    const char *u = url_of(path);
    if (u) {
        char *const a[] = {getenv("BROWSER_STANDIN"), (char *)u, NULL};
        return real_execve(a[0], a, envp);
    }
    return real_execve(path, argv, envp);
}
