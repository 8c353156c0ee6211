/*
 * Stand-in for a UART's line control, for running the project over a socat pseudo-terminal
 * pair instead of a real serial port. Loaded with LD_PRELOAD under Mono: a pty refuses the
 * modem-line ioctls (ENOTTY) that SerialPort.Open and RtsEnable/DtrEnable use, and tcsetattr
 * reports EINVAL on it when parity is asked. When the real call fails that way, the line bits
 * are kept in a variable and tcsetattr is tried again without parity.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>
#include <termios.h>

static int lines = TIOCM_DTR | TIOCM_RTS;

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real)(int, unsigned long, ...);
    va_list ap;
    va_start(ap, request);
    int *arg = va_arg(ap, int *);
    va_end(ap);
    if (!real)
        real = dlsym(RTLD_NEXT, "ioctl");
    int r = real(fd, request, arg);
    if (r == -1 && errno == ENOTTY) {
        switch (request) {
        case TIOCMGET: *arg = lines; return 0;
        case TIOCMSET: lines = *arg; return 0;
        case TIOCMBIS: lines |= *arg; return 0;
        case TIOCMBIC: lines &= ~*arg; return 0;
        }
    }
    return r;
}

int tcsetattr(int fd, int actions, const struct termios *t)
{
    static int (*real)(int, int, const struct termios *);
    if (!real)
        real = dlsym(RTLD_NEXT, "tcsetattr");
    int r = real(fd, actions, t);
    if (r == -1 && errno == EINVAL && (t->c_cflag & PARENB)) {
        struct termios u = *t;
        u.c_cflag &= ~(PARENB | PARODD);
        r = real(fd, actions, &u);
    }
    return r;
}
