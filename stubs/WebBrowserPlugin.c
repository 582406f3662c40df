/* Stand-in for the native WebBrowserPlugin, a Windows DLL that shows web pages in Internet
 * Explorer windows, which can't be had here. It shows no page: it prints a line for each call,
 * keeps which modeless windows are open, and reads from standard input what a modal page's
 * script returns when it closes. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef void (*Callback)(int code, const char *msg);

static Callback errorCallback;
static char *opened; /* opened[i - 1] is 1 while modeless window i is open */
static unsigned count;

static int fail(int code, const char *what, unsigned index)
{
    char msg[80];
    snprintf(msg, sizeof msg, "%s %u", what, index);
    if (errorCallback)
        errorCallback(code, msg);
    return 0;
}

/* Reads one line, without its end, into a buffer kept for the next call; NULL at the end of input. */
static char *readLine(void)
{
    static char *line;
    static size_t size;
    ssize_t n = getline(&line, &size, stdin);
    if (n < 0)
        return NULL;
    line[strcspn(line, "\r\n")] = 0;
    return line;
}

int Init(Callback callback)
{
    errorCallback = callback;
    return 1;
}

int NavigateModal(const char *title, const char *url, int width, int height, int autoResize, int clientArea, Callback callback)
{
    printf("[WebBrowserPlugin] modal \"%s\" %s %dx%d autoResize=%d clientArea=%d (type what the page returns)\n", title, url, width, height, autoResize, clientArea);
    fflush(stdout);
    char *ret = readLine();
    callback(ret && *ret, ret ? ret : "");
    return 1;
}

int Navigate(const char *title, const char *url, int width, int height, int resizable, int showScrollbar, int clientArea)
{
    char *grown = realloc(opened, count + 1);
    if (!grown)
        return fail(8, "not enough memory to open window", count + 1);
    opened = grown;
    opened[count++] = 1;
    printf("[WebBrowserPlugin] window %u \"%s\" %s %dx%d resizable=%d showScrollbar=%d clientArea=%d\n", count, title, url, width, height, resizable, showScrollbar, clientArea);
    fflush(stdout);
    return count;
}

/* Reports error 1400 (Windows' ERROR_INVALID_WINDOW_HANDLE) when window index isn't open. */
static int isOpen(unsigned index)
{
    if (index >= 1 && index <= count && opened[index - 1])
        return 1;
    return fail(1400, "no modeless window has index", index);
}

int CloseWebBrowserModeless(unsigned index)
{
    if (!isOpen(index))
        return 0;
    opened[index - 1] = 0;
    printf("[WebBrowserPlugin] closed window %u\n", index);
    fflush(stdout);
    return 1;
}

int BringWebBrowserModelessToTop(unsigned index)
{
    if (!isOpen(index))
        return 0;
    printf("[WebBrowserPlugin] window %u on top\n", index);
    fflush(stdout);
    return 1;
}

int MessageBox(const char *message, const char *title)
{
    printf("[WebBrowserPlugin] alert \"%s\": %s (press Enter for OK)\n", title, message);
    fflush(stdout);
    readLine();
    return 1;
}
