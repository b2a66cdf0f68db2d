/*
 * 替身：Windows 的 user32 / kernel32 / winmm 入口点（这里没有 Windows）。
 * 主程序和 NAudio.WinMM 的 .config 里的 dllmap 把这些 DLL 名指到本库；构建时用 gcc 编译。
 * 只写启动和各项功能实际调用到的入口点，行为按 shared/WORKING.md 的“Hosts and stand-ins”。
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <fcntl.h>
#include <unistd.h>
#include <errno.h>
#include <dirent.h>
#include <pthread.h>
#include <signal.h>
#include <time.h>
#include <sys/file.h>
#include <sys/socket.h>
#include <sys/stat.h>
#include <sys/time.h>
#include <sys/un.h>

/* ---------- kernel32 ---------- */

/* 设置 DLL 搜索目录：这里没有别的目录可设，照常返回成功 */
int32_t SetDllDirectory(const void *路径) { (void)路径; return 1; }
/* 没有 Windows 的 DLL 可以加载 */
int32_t LoadLibrary(const char *名) { (void)名; return 0; }
void *GetProcAddress(intptr_t 模块, const char *名) { (void)模块; (void)名; return NULL; }
int32_t FreeLibrary(intptr_t 模块) { (void)模块; return 0; }
/* 最后的错误码（每个线程一个），由下面设了它的入口点设置。Mono 对 SetLastError=true 的调用在调用后取 errno
 * 作为 Marshal.GetLastWin32Error()，所以同时也放进 errno */
static __thread int32_t 最后错误;
static void 设错误(int32_t 错误) { 最后错误 = 错误; errno = 错误; }
int32_t GetLastError(void) { return 最后错误; }

/* ---------- user32：窗口与消息 ----------
 * 只有本程序自己注册的窗口存在，别的窗口（微信、收银软件……）都没有。
 * 每个窗口在目录 $WIN32STUB_DIR（缺省 /tmp/win32stub-<uid>）里登记为文件 <句柄>.win（类名\0标题\0），
 * 句柄 = 进程号 << 12 | 序号；每个有窗口的进程在 <进程号>.sock 上收别的进程 SendMessage/PostMessage 来的消息。
 * 这样第二次启动的程序用 FindWindow 能找到第一个程序的窗口，并把 WM_COPYDATA 送到它的消息循环里。 */

#define WM_QUIT 0x12
#define WM_COPYDATA 0x4A
typedef int32_t (*窗口过程)(uintptr_t, uint32_t, uintptr_t, intptr_t);
typedef struct { uintptr_t hwnd; uint32_t message; uintptr_t wParam; intptr_t lParam; uint32_t time; int32_t x, y; } MSG;
typedef struct { uintptr_t dwData; uint32_t cbData; void *lpData; } COPYDATASTRUCT;
typedef struct { uint32_t style; 窗口过程 lpfnWndProc; int32_t cbClsExtra, cbWndExtra; void *hInstance, *hIcon, *hCursor, *hbrBackground; const uint16_t *lpszMenuName, *lpszClassName; } WNDCLASSW;

typedef struct { char 名[256]; 窗口过程 过程; } 窗口类;
typedef struct { uintptr_t 句柄; char 类名[256], 标题[256]; 窗口过程 过程; } 窗口;
typedef struct 消息项 { struct 消息项 *下一个; int 送达; int 回复; MSG 消息; uintptr_t dwData; uint32_t 长度; char *数据; } 消息项;
typedef struct { uint32_t 送达, message, 长度, 空; uint64_t hwnd, wParam, lParam, dwData; } 请求头;

static pthread_mutex_t 锁 = PTHREAD_MUTEX_INITIALIZER;
static pthread_cond_t 有消息 = PTHREAD_COND_INITIALIZER;
static 窗口类 类们[32]; static int 类数;
static 窗口 窗口们[64]; static int 窗口数;
static 消息项 *队头, *队尾;
static int 监听已开;

static void 转UTF8(const uint16_t *w, char *out, size_t n)
{
    size_t o = 0;
    if (!w) { out[0] = 0; return; }
    for (; *w && o + 4 < n; w++) {
        uint32_t c = *w;
        if (c >= 0xD800 && c < 0xDC00 && w[1] >= 0xDC00 && w[1] < 0xE000) { c = 0x10000 + ((c - 0xD800) << 10) + (w[1] - 0xDC00); w++; }
        if (c < 0x80) out[o++] = (char)c;
        else if (c < 0x800) { out[o++] = (char)(0xC0 | c >> 6); out[o++] = (char)(0x80 | (c & 0x3F)); }
        else if (c < 0x10000) { out[o++] = (char)(0xE0 | c >> 12); out[o++] = (char)(0x80 | (c >> 6 & 0x3F)); out[o++] = (char)(0x80 | (c & 0x3F)); }
        else { out[o++] = (char)(0xF0 | c >> 18); out[o++] = (char)(0x80 | (c >> 12 & 0x3F)); out[o++] = (char)(0x80 | (c >> 6 & 0x3F)); out[o++] = (char)(0x80 | (c & 0x3F)); }
    }
    out[o] = 0;
}
static int 转UTF16(const char *s, uint16_t *out, int n)
{
    int o = 0;
    const unsigned char *p = (const unsigned char *)s;
    while (*p && o + 2 < n) {
        uint32_t c;
        if (*p < 0x80) c = *p++;
        else if ((*p & 0xE0) == 0xC0) { c = (p[0] & 0x1F) << 6 | (p[1] & 0x3F); p += 2; }
        else if ((*p & 0xF0) == 0xE0) { c = (p[0] & 0x0F) << 12 | (p[1] & 0x3F) << 6 | (p[2] & 0x3F); p += 3; }
        else { c = (p[0] & 0x07) << 18 | (p[1] & 0x3F) << 12 | (p[2] & 0x3F) << 6 | (p[3] & 0x3F); p += 4; }
        if (c >= 0x10000) { c -= 0x10000; out[o++] = (uint16_t)(0xD800 + (c >> 10)); out[o++] = (uint16_t)(0xDC00 + (c & 0x3FF)); }
        else out[o++] = (uint16_t)c;
    }
    out[o] = 0;
    return o;
}
static const char *目录(void)
{
    static char d[512];
    if (!d[0]) {
        const char *e = getenv("WIN32STUB_DIR");
        if (e && *e) snprintf(d, sizeof d, "%s", e); else snprintf(d, sizeof d, "/tmp/win32stub-%u", (unsigned)getuid());
        mkdir(d, 0700);
    }
    return d;
}
static int 进程在(pid_t pid) { return pid > 0 && (kill(pid, 0) == 0 || errno == EPERM); }

/* 按句柄读登记的窗口（任何进程的）；找到返回 1 */
static int 查窗口(uintptr_t h, 窗口 *w)
{
    if (!h || !进程在((pid_t)(h >> 12))) return 0;
    char p[600];
    snprintf(p, sizeof p, "%s/%lx.win", 目录(), (unsigned long)h);
    FILE *f = fopen(p, "rb");
    if (!f) return 0;
    char buf[512] = {0};
    size_t n = fread(buf, 1, sizeof buf - 1, f);
    fclose(f);
    (void)n;
    w->句柄 = h;
    snprintf(w->类名, sizeof w->类名, "%s", buf);
    snprintf(w->标题, sizeof w->标题, "%s", buf + strlen(buf) + 1);
    return 1;
}
static 窗口 *本进程窗口(uintptr_t h)
{
    for (int i = 0; i < 窗口数; i++) if (窗口们[i].句柄 == h) return &窗口们[i];
    return NULL;
}
/* 登记目录里在 after 之后、类名和标题相符（NULL 表示不限）的第一个窗口 */
static uintptr_t 找窗口(uintptr_t after, const uint16_t *类, const uint16_t *标题)
{
    char c[256], t[256];
    转UTF8(类, c, sizeof c); 转UTF8(标题, t, sizeof t);
    DIR *d = opendir(目录());
    if (!d) return 0;
    uintptr_t best = 0;
    struct dirent *e;
    while ((e = readdir(d))) {
        uintptr_t h; 窗口 w;
        if (sscanf(e->d_name, "%lx.win", (unsigned long *)&h) != 1 || !strstr(e->d_name, ".win")) continue;
        if (h <= after || (best && h >= best) || !查窗口(h, &w)) continue;
        if ((类 && strcmp(c, w.类名)) || (标题 && strcmp(t, w.标题))) continue;
        best = h;
    }
    closedir(d);
    return best;
}

static void 入队(消息项 *m)
{
    pthread_mutex_lock(&锁);
    m->下一个 = NULL;
    if (队尾) 队尾->下一个 = m; else 队头 = m;
    队尾 = m;
    pthread_cond_signal(&有消息);
    pthread_mutex_unlock(&锁);
}
static int 读满(int fd, void *b, size_t n) { size_t o = 0; while (o < n) { ssize_t r = read(fd, (char *)b + o, n - o); if (r <= 0) return 0; o += (size_t)r; } return 1; }
static void *监听(void *arg)
{
    int s = (int)(intptr_t)arg;
    for (;;) {
        int c = accept(s, NULL, NULL);
        if (c < 0) continue;
        请求头 头;
        if (!读满(c, &头, sizeof 头)) { close(c); continue; }
        消息项 *m = calloc(1, sizeof *m);
        m->送达 = 头.送达; m->消息.hwnd = 头.hwnd; m->消息.message = 头.message;
        m->消息.wParam = 头.wParam; m->消息.lParam = (intptr_t)头.lParam; m->dwData = 头.dwData; m->长度 = 头.长度;
        m->数据 = malloc(头.长度 + 2);
        if (头.长度 && !读满(c, m->数据, 头.长度)) { free(m->数据); free(m); close(c); continue; }
        if (头.送达) m->回复 = c; else { m->回复 = -1; close(c); }
        入队(m);
    }
    return NULL;
}
static void 开监听(void)
{
    if (监听已开) return;
    监听已开 = 1;
    char p[600];
    snprintf(p, sizeof p, "%s/%d.sock", 目录(), (int)getpid());
    unlink(p);
    int s = socket(AF_UNIX, SOCK_STREAM, 0);
    struct sockaddr_un a = { .sun_family = AF_UNIX };
    snprintf(a.sun_path, sizeof a.sun_path, "%s", p);
    if (bind(s, (struct sockaddr *)&a, sizeof a) || listen(s, 16)) { close(s); return; }
    pthread_t t;
    pthread_create(&t, NULL, 监听, (void *)(intptr_t)s);
    pthread_detach(t);
}
/* 把消息送到别的进程的窗口；送达 = 1 时等它的窗口过程的返回值 */
static intptr_t 发到进程(uintptr_t h, uint32_t msg, uintptr_t wp, intptr_t lp, int 送达)
{
    char p[600];
    snprintf(p, sizeof p, "%s/%d.sock", 目录(), (int)(h >> 12));
    int s = socket(AF_UNIX, SOCK_STREAM, 0);
    struct sockaddr_un a = { .sun_family = AF_UNIX };
    snprintf(a.sun_path, sizeof a.sun_path, "%s", p);
    struct timeval 超时 = { 10, 0 };
    setsockopt(s, SOL_SOCKET, SO_RCVTIMEO, &超时, sizeof 超时);
    if (connect(s, (struct sockaddr *)&a, sizeof a)) { close(s); return 0; }
    请求头 头 = { (uint32_t)送达, msg, 0, 0, h, wp, (uint64_t)lp, 0 };
    const COPYDATASTRUCT *cd = NULL;
    if (msg == WM_COPYDATA && lp) { cd = (const COPYDATASTRUCT *)lp; 头.长度 = cd->cbData; 头.dwData = cd->dwData; 头.lParam = 0; }
    int64_t r = 0;
    if (write(s, &头, sizeof 头) == (ssize_t)sizeof 头 && (!cd || !cd->cbData || write(s, cd->lpData, cd->cbData) == (ssize_t)cd->cbData) && 送达)
        if (!读满(s, &r, sizeof r)) r = 0;
    close(s);
    return (intptr_t)r;
}
static intptr_t 调用(消息项 *m)
{
    pthread_mutex_lock(&锁);
    窗口 *w = 本进程窗口(m->消息.hwnd);
    窗口过程 过程 = w ? w->过程 : NULL;
    pthread_mutex_unlock(&锁);
    if (!过程) return 0;
    if (m->消息.message == WM_COPYDATA && m->数据) {
        COPYDATASTRUCT cd = { m->dwData, m->长度, m->数据 };
        return 过程(m->消息.hwnd, m->消息.message, m->消息.wParam, (intptr_t)&cd);
    }
    return 过程(m->消息.hwnd, m->消息.message, m->消息.wParam, m->消息.lParam);
}

uint16_t RegisterClassW(const WNDCLASSW *wc)
{
    pthread_mutex_lock(&锁);
    int i = 类数 < 32 ? 类数++ : 31;
    转UTF8(wc->lpszClassName, 类们[i].名, sizeof 类们[i].名);
    类们[i].过程 = wc->lpfnWndProc;
    pthread_mutex_unlock(&锁);
    return (uint16_t)(i + 1);
}
uintptr_t CreateWindowExW(uint32_t ex, const uint16_t *类, const uint16_t *标题, uint32_t 样式, int x, int y, int w, int h, uintptr_t 父, void *菜单, void *实例, void *参数)
{
    (void)ex; (void)样式; (void)x; (void)y; (void)w; (void)h; (void)父; (void)菜单; (void)实例; (void)参数;
    char c[256];
    转UTF8(类, c, sizeof c);
    pthread_mutex_lock(&锁);
    窗口过程 过程 = NULL;
    for (int i = 0; i < 类数; i++) if (!strcmp(类们[i].名, c)) 过程 = 类们[i].过程;
    if (!过程 || 窗口数 >= 64) { pthread_mutex_unlock(&锁); return 0; }
    窗口 *n = &窗口们[窗口数++];
    n->句柄 = (uintptr_t)getpid() << 12 | (uintptr_t)窗口数;
    snprintf(n->类名, sizeof n->类名, "%s", c);
    转UTF8(标题, n->标题, sizeof n->标题);
    n->过程 = 过程;
    char p[600];
    snprintf(p, sizeof p, "%s/%lx.win", 目录(), (unsigned long)n->句柄);
    FILE *f = fopen(p, "wb");
    if (f) { fwrite(n->类名, 1, strlen(n->类名) + 1, f); fwrite(n->标题, 1, strlen(n->标题) + 1, f); fclose(f); }
    uintptr_t r = n->句柄;
    pthread_mutex_unlock(&锁);
    开监听();
    return r;
}
uintptr_t FindWindowW(const uint16_t *类, const uint16_t *标题) { return 找窗口(0, 类, 标题); }
uintptr_t FindWindowExW(uintptr_t 父, uintptr_t after, const uint16_t *类, const uint16_t *标题) { return 父 ? 0 : 找窗口(after, 类, 标题); }
int32_t GetMessageW(MSG *msg, uintptr_t h, uint32_t 最小, uint32_t 最大)
{
    (void)h; (void)最小; (void)最大;
    for (;;) {
        pthread_mutex_lock(&锁);
        while (!队头) pthread_cond_wait(&有消息, &锁);
        消息项 *m = 队头;
        队头 = m->下一个;
        if (!队头) 队尾 = NULL;
        pthread_mutex_unlock(&锁);
        if (m->送达) {
            /* 别的进程 SendMessage 来的：在这里直接交给窗口过程，把返回值送回去 */
            int64_t r = 调用(m);
            if (m->回复 >= 0) { if (write(m->回复, &r, sizeof r) < 0) {} close(m->回复); }
            free(m->数据); free(m);
            continue;
        }
        *msg = m->消息;
        free(m->数据); free(m);
        return msg->message == WM_QUIT ? 0 : 1;
    }
}
int32_t TranslateMessage(const MSG *m) { (void)m; return 0; }
intptr_t DispatchMessageW(const MSG *m) { 消息项 t = { .消息 = *m }; return 调用(&t); }
intptr_t DefWindowProcW(uintptr_t h, uint32_t msg, uintptr_t wp, intptr_t lp) { (void)h; (void)msg; (void)wp; (void)lp; return 0; }
void PostQuitMessage(int32_t 退出码) { 消息项 *m = calloc(1, sizeof *m); m->消息.message = WM_QUIT; m->消息.wParam = (uintptr_t)退出码; 入队(m); }
intptr_t SendMessageW(uintptr_t h, uint32_t msg, uintptr_t wp, intptr_t lp)
{
    pthread_mutex_lock(&锁);
    int 本进程 = 本进程窗口(h) != NULL;
    pthread_mutex_unlock(&锁);
    if (本进程) { 消息项 t = { .消息 = { h, msg, wp, lp, 0, 0, 0 } }; return 调用(&t); }
    窗口 w;
    return 查窗口(h, &w) ? 发到进程(h, msg, wp, lp, 1) : 0;
}
int32_t PostMessageW(uintptr_t h, uint32_t msg, uintptr_t wp, intptr_t lp)
{
    pthread_mutex_lock(&锁);
    int 本进程 = 本进程窗口(h) != NULL;
    pthread_mutex_unlock(&锁);
    if (本进程) { 消息项 *m = calloc(1, sizeof *m); m->消息 = (MSG){ h, msg, wp, lp, 0, 0, 0 }; 入队(m); return 1; }
    窗口 w;
    if (!查窗口(h, &w) || msg == WM_COPYDATA) return 0;
    发到进程(h, msg, wp, lp, 0);
    return 1;
}
int32_t GetWindowTextLengthW(uintptr_t h) { 窗口 w; uint16_t b[256]; return 查窗口(h, &w) ? 转UTF16(w.标题, b, 256) : 0; }
int32_t GetWindowTextW(uintptr_t h, uint16_t *b, int32_t n) { 窗口 w; if (n > 0) b[0] = 0; return 查窗口(h, &w) && n > 0 ? 转UTF16(w.标题, b, n) : 0; }
int32_t GetClassNameW(uintptr_t h, uint16_t *b, int32_t n) { 窗口 w; if (n > 0) b[0] = 0; return 查窗口(h, &w) && n > 0 ? 转UTF16(w.类名, b, n) : 0; }
uint32_t GetWindowThreadProcessId(uintptr_t h, int32_t *pid) { 窗口 w; int 有 = 查窗口(h, &w); if (pid) *pid = 有 ? (int32_t)(h >> 12) : 0; return 有 ? 1 : 0; }
/* 窗口都不显示在屏幕上：显示、激活、置顶只对存在的窗口回答成功 */
int32_t ShowWindowAsync(uintptr_t h, int32_t 方式) { 窗口 w; (void)方式; return 查窗口(h, &w); }
int32_t SetForegroundWindow(uintptr_t h) { 窗口 w; return 查窗口(h, &w); }
int32_t SetWindowPos(uintptr_t h, uintptr_t 之后, int x, int y, int cx, int cy, uint32_t 标志) { 窗口 w; (void)之后; (void)x; (void)y; (void)cx; (void)cy; (void)标志; return 查窗口(h, &w); }
int32_t IsIconic(uintptr_t h) { (void)h; return 0; }
uintptr_t GetForegroundWindow(void) { return 0; }
uintptr_t GetFocus(void) { return 0; }
uintptr_t GetParent(uintptr_t h) { (void)h; return 0; }
int32_t GetWindowLongA(uintptr_t h, int32_t i) { (void)h; (void)i; return 0; }
int32_t ChangeWindowMessageFilter(uint32_t msg, int32_t 标志) { (void)msg; (void)标志; return 1; }
/* 桌面窗口：登记的窗口都是它的子窗口（句柄的低 12 位不是 0，不会和登记的窗口相同）；登记的窗口自己没有子窗口。
 * 调用者的父窗口参数有 int 的，只比较低 32 位 */
#define 桌面句柄 ((uintptr_t)0x10000)
uintptr_t GetDesktopWindow(void) { return 桌面句柄; }
int32_t EnumChildWindows(uintptr_t 父, int32_t (*回调)(uintptr_t, intptr_t), intptr_t 参数)
{
    if ((uint32_t)父 && (uint32_t)父 != 桌面句柄) return 0;
    for (uintptr_t h = 找窗口(0, NULL, NULL); h; h = 找窗口(h, NULL, NULL))
        if (!回调(h, 参数)) break;
    return 1;
}
/* 热键照常登记；这里没有键盘事件会触发它们 */
int32_t RegisterHotKey(uintptr_t h, int32_t id, uint32_t 修饰, uint32_t 键) { (void)h; (void)id; (void)修饰; (void)键; return 1; }
int32_t UnregisterHotKey(uintptr_t h, int32_t id) { (void)h; (void)id; return 1; }
/* 窗口事件钩子（管理员助手的 窗口监视器）：照常登记；桌面上没有别的程序的窗口出现，所以从不回调 */
uintptr_t SetWinEventHook(uint32_t 最小, uint32_t 最大, uintptr_t 模块, void *回调, uint32_t 进程, uint32_t 线程, uint32_t 标志)
{ static uintptr_t 下一个 = 1; (void)最小; (void)最大; (void)模块; (void)回调; (void)进程; (void)线程; (void)标志; return __atomic_fetch_add(&下一个, 1, __ATOMIC_RELAXED); }
int32_t UnhookWinEvent(uintptr_t 钩子) { return 钩子 != 0; }
/* 没有真的窗口可画：取不到窗口的设备上下文，调用方就不画 */
void *GetWindowDC(uintptr_t h) { (void)h; return NULL; }
int32_t ReleaseDC(uintptr_t h, void *dc) { (void)h; (void)dc; return 1; }
/* gdi32：没有调色板可选 */
void *SelectPalette(void *dc, void *pal, int32_t 背景) { (void)dc; (void)pal; (void)背景; return NULL; }
uint32_t RealizePalette(void *dc) { (void)dc; return 0; }
/* 没有可点击、可按键的东西 */
void keybd_event(uint8_t 键, uint8_t 扫描码, uint32_t 标志, uintptr_t 附加) { (void)键; (void)扫描码; (void)标志; (void)附加; }
void mouse_event(uint32_t 标志, int32_t dx, int32_t dy, uint32_t 数据, uintptr_t 附加) { (void)标志; (void)dx; (void)dy; (void)数据; (void)附加; }
uint32_t MapVirtualKeyW(uint32_t 码, uint32_t 方式) { (void)码; (void)方式; return 0; }
int32_t GetCursorPos(int32_t *点) { 点[0] = 点[1] = 0; return 1; }
int32_t SetCursorPos(int32_t x, int32_t y) { (void)x; (void)y; return 1; }

/* ---------- kernel32：事件 ----------
 * Windows 的内核事件（.NET 的 EventWaitHandle 就是它）。有名字的事件在登记目录里是 unix 套接字 <名字>.event：
 * 建立它的进程（主人）bind 在上面，开一个线程监听；别的进程 CreateEventW/OpenEventW 同名事件时连得上它，
 * 得到的是已存在的事件（GetLastError = 183）。别的进程 SetEvent 就连上去发一个字节，主人置位后回一个字节。
 * 等待（WaitForSingleObject）只在主人那边：本程序只在建立事件的进程里等。主人 CloseHandle 时删掉套接字文件；
 * 主人没关就退出时留下的文件连不上，下一个建立同名事件的进程删掉它重新 bind。
 * 句柄是指向 事件 结构的指针；主人的结构不释放：关闭时还在等它的线程和 Windows 上一样等下去。 */

#define ERROR_FILE_NOT_FOUND 2
#define ERROR_INVALID_HANDLE 6
#define ERROR_ALREADY_EXISTS 183
#define WAIT_TIMEOUT 0x102
#define WAIT_FAILED 0xFFFFFFFFu
#define INFINITE 0xFFFFFFFFu
#define 事件标记 0x45564E54u

typedef struct { uint32_t 标记; int 主人, 手动复位, 已置位, 已关闭, 套接字; char 路径[600]; pthread_mutex_t 锁; pthread_cond_t 置位了; } 事件;

static int 有效(const 事件 *e) { return e && e->标记 == 事件标记 && !e->已关闭; }
static void 事件路径(const uint16_t *名, char *路径, size_t n)
{
    char 名8[256];
    转UTF8(名, 名8, sizeof 名8);
    for (char *p = 名8; *p; p++) if (*p == '/') *p = '_';
    snprintf(路径, n, "%s/%s.event", 目录(), 名8);
}
/* 建立和删除事件文件时锁住登记目录，两个进程不会同时把留下的文件当成自己的 */
static int 锁住事件目录(void)
{
    char p[600];
    snprintf(p, sizeof p, "%s/事件.lock", 目录());
    int fd = open(p, O_RDWR | O_CREAT, 0600);
    if (fd >= 0) flock(fd, LOCK_EX);
    return fd;
}
static int 连接事件(const char *路径)
{
    int s = socket(AF_UNIX, SOCK_STREAM, 0);
    struct sockaddr_un a = { .sun_family = AF_UNIX };
    snprintf(a.sun_path, sizeof a.sun_path, "%s", 路径);
    struct timeval 超时 = { 10, 0 };
    setsockopt(s, SOL_SOCKET, SO_RCVTIMEO, &超时, sizeof 超时);
    if (connect(s, (struct sockaddr *)&a, sizeof a)) { close(s); return -1; }
    return s;
}
static 事件 *新事件(int 主人, int 手动复位, int 初始状态, const char *路径)
{
    事件 *e = calloc(1, sizeof *e);
    e->标记 = 事件标记; e->主人 = 主人; e->手动复位 = 手动复位; e->已置位 = 初始状态; e->套接字 = -1;
    if (路径) snprintf(e->路径, sizeof e->路径, "%s", 路径);
    pthread_mutex_init(&e->锁, NULL);
    pthread_cond_init(&e->置位了, NULL);
    return e;
}
static void 置位(事件 *e)
{
    pthread_mutex_lock(&e->锁);
    e->已置位 = 1;
    pthread_cond_broadcast(&e->置位了);
    pthread_mutex_unlock(&e->锁);
}
/* 主人的监听线程：每个连接读一个字节就置位并回一个字节；只连一下看主人在不在的连接什么也不发 */
static void *事件监听(void *arg)
{
    事件 *e = arg;
    for (;;) {
        int c = accept(e->套接字, NULL, NULL);
        if (c < 0) { if (errno == EINTR || errno == ECONNABORTED) continue; break; }
        struct timeval 超时 = { 2, 0 };
        setsockopt(c, SOL_SOCKET, SO_RCVTIMEO, &超时, sizeof 超时);
        char b;
        if (read(c, &b, 1) == 1) { 置位(e); if (write(c, &b, 1) < 0) {} }
        close(c);
    }
    close(e->套接字);
    return NULL;
}
/* 在事件文件上 bind 并监听：成功返回 1；文件在、主人也在返回 0；失败返回 -1 */
static int 占用事件(事件 *e)
{
    for (int 次 = 0; 次 < 2; 次++) {
        int s = socket(AF_UNIX, SOCK_STREAM, 0);
        struct sockaddr_un a = { .sun_family = AF_UNIX };
        snprintf(a.sun_path, sizeof a.sun_path, "%s", e->路径);
        if (!bind(s, (struct sockaddr *)&a, sizeof a) && !listen(s, 16)) { e->套接字 = s; return 1; }
        close(s);
        int c = 连接事件(e->路径);
        if (c >= 0) { close(c); return 0; }
        unlink(e->路径);
    }
    return -1;
}
void *CreateEventW(void *安全属性, int32_t 手动复位, int32_t 初始状态, const uint16_t *名)
{
    (void)安全属性;
    if (!名 || !*名) { 事件 *e = 新事件(1, 手动复位, 初始状态, NULL); 设错误(0); return e; }
    char 路径[600];
    事件路径(名, 路径, sizeof 路径);
    事件 *e = 新事件(1, 手动复位, 初始状态, 路径);
    int 目录锁 = 锁住事件目录();
    int r = 占用事件(e);
    if (目录锁 >= 0) close(目录锁);
    if (r < 0) { e->标记 = 0; free(e); 设错误(ERROR_FILE_NOT_FOUND); return NULL; }
    if (r == 0) { e->主人 = 0; 设错误(ERROR_ALREADY_EXISTS); return e; }
    pthread_t t;
    pthread_create(&t, NULL, 事件监听, e);
    pthread_detach(t);
    设错误(0);
    return e;
}
void *OpenEventW(uint32_t 访问, int32_t 继承, const uint16_t *名)
{
    (void)访问; (void)继承;
    char 路径[600];
    if (!名 || !*名) { 设错误(ERROR_FILE_NOT_FOUND); return NULL; }
    事件路径(名, 路径, sizeof 路径);
    int c = 连接事件(路径);
    if (c < 0) { 设错误(ERROR_FILE_NOT_FOUND); return NULL; }
    close(c);
    事件 *e = 新事件(0, 0, 0, 路径);
    设错误(0);
    return e;
}
int32_t SetEvent(事件 *e)
{
    if (!有效(e)) { 设错误(ERROR_INVALID_HANDLE); return 0; }
    if (e->主人) { 置位(e); return 1; }
    /* 主人已经关掉了事件：没有谁会再等它，置位也就没有下文，照 Windows 回答成功 */
    int c = 连接事件(e->路径);
    if (c < 0) return 1;
    char b = 1;
    if (write(c, &b, 1) != 1 || read(c, &b, 1) != 1) { close(c); 设错误(ERROR_INVALID_HANDLE); return 0; }
    close(c);
    return 1;
}
uint32_t WaitForSingleObject(事件 *e, uint32_t 毫秒)
{
    if (!e || e->标记 != 事件标记 || !e->主人) { 设错误(ERROR_INVALID_HANDLE); return WAIT_FAILED; }
    struct timespec 到;
    clock_gettime(CLOCK_REALTIME, &到);
    到.tv_sec += 毫秒 / 1000;
    到.tv_nsec += (long)(毫秒 % 1000) * 1000000;
    if (到.tv_nsec >= 1000000000) { 到.tv_sec++; 到.tv_nsec -= 1000000000; }
    pthread_mutex_lock(&e->锁);
    int r = 0;
    while (!e->已置位 && r != ETIMEDOUT)
        r = 毫秒 == INFINITE ? pthread_cond_wait(&e->置位了, &e->锁) : pthread_cond_timedwait(&e->置位了, &e->锁, &到);
    uint32_t 结果 = e->已置位 ? 0 : WAIT_TIMEOUT;
    if (e->已置位 && !e->手动复位) e->已置位 = 0;
    pthread_mutex_unlock(&e->锁);
    return 结果;
}
int32_t CloseHandle(事件 *e)
{
    if (!有效(e)) { 设错误(ERROR_INVALID_HANDLE); return 0; }
    if (!e->主人) { e->标记 = 0; free(e); return 1; }
    e->已关闭 = 1;
    if (e->套接字 >= 0) {
        int 目录锁 = 锁住事件目录();
        unlink(e->路径);
        if (目录锁 >= 0) close(目录锁);
        /* 让监听线程的 accept 返回，线程关掉套接字后结束 */
        shutdown(e->套接字, SHUT_RDWR);
    }
    return 1;
}

/* ---------- kernel32：命名管道的对端进程 ----------
 * Mono 的 System.IO.Pipes 在 Linux 上的命名管道是 unix 套接字，SafePipeHandle 的句柄就是它的文件描述符；
 * 对端的进程号由 SO_PEERCRED 给出（客户端连上时记下的对方：服务端得到客户端，客户端得到建立监听的服务端）。 */
typedef struct { int32_t 进程号; uint32_t 用户, 组; } 对端凭据;
static int32_t 对端进程号(intptr_t 管道, uint32_t *进程号)
{
    对端凭据 凭据; socklen_t 长度 = sizeof 凭据;
    if (getsockopt((int)管道, SOL_SOCKET, SO_PEERCRED, &凭据, &长度) != 0) { 设错误(errno); return 0; }
    *进程号 = (uint32_t)凭据.进程号;
    return 1;
}
int32_t GetNamedPipeClientProcessId(intptr_t 管道, uint32_t *进程号) { return 对端进程号(管道, 进程号); }
int32_t GetNamedPipeServerProcessId(intptr_t 管道, uint32_t *进程号) { return 对端进程号(管道, 进程号); }

/* ---------- winmm：声卡替身 ----------
 * 没有声卡：每次 waveOutOpen 到 waveOutClose 之间写出的声音存成一个 WAV 文件，
 * 按顺序编号（00001.wav、00002.wav ...），放在环境变量 SQKB_AUDIO_OUT 指定的文件夹里；
 * 没有设置这个变量时声音被丢弃。写入的缓冲立即标为已播放。 */

#define WHDR_DONE 0x1
#define WHDR_PREPARED 0x2
#define WHDR_INQUEUE 0x10

#pragma pack(push, 2)
typedef struct { uint16_t wFormatTag, nChannels; uint32_t nSamplesPerSec, nAvgBytesPerSec; uint16_t nBlockAlign, wBitsPerSample, cbSize; } WAVEFORMATEX;
#pragma pack(pop)
typedef struct { char *lpData; uint32_t dwBufferLength, dwBytesRecorded; uintptr_t dwUser; uint32_t dwFlags, dwLoops; void *lpNext; uintptr_t reserved; } WAVEHDR;
typedef struct { uint16_t wMid, wPid; uint32_t vDriverVersion; char szPname[32]; uint32_t dwFormats; uint16_t wChannels, wReserved; uint32_t dwSupport; } WAVEOUTCAPS;

typedef struct { FILE *文件; WAVEFORMATEX 格式; uint32_t 字节数; uint32_t 音量; } 设备;

uint32_t waveOutGetNumDevs(void) { return 1; }

static uint32_t 取能力(uintptr_t 设备号, WAVEOUTCAPS *能力, uint32_t 大小)
{
    (void)设备号;
    WAVEOUTCAPS c;
    memset(&c, 0, sizeof c);
    strncpy(c.szPname, "替身声卡(WAV文件)", sizeof c.szPname - 1);
    c.dwFormats = 0xFFFFF;
    c.wChannels = 2;
    memcpy(能力, &c, 大小 < sizeof c ? 大小 : sizeof c);
    return 0;
}
uint32_t waveOutGetDevCaps(uintptr_t d, WAVEOUTCAPS *c, uint32_t n) { return 取能力(d, c, n); }
uint32_t waveOutGetDevCapsA(uintptr_t d, WAVEOUTCAPS *c, uint32_t n) { return 取能力(d, c, n); }

static void 写头(设备 *d)
{
    uint32_t riff = 36 + d->字节数, fmt = 16, data = d->字节数;
    fseek(d->文件, 0, SEEK_SET);
    fwrite("RIFF", 1, 4, d->文件); fwrite(&riff, 4, 1, d->文件); fwrite("WAVEfmt ", 1, 8, d->文件);
    fwrite(&fmt, 4, 1, d->文件); fwrite(&d->格式, 16, 1, d->文件);
    fwrite("data", 1, 4, d->文件); fwrite(&data, 4, 1, d->文件);
    fseek(d->文件, 0, SEEK_END);
}

uint32_t waveOutOpen(void **句柄, uintptr_t 设备号, const WAVEFORMATEX *格式, uintptr_t 回调, uintptr_t 实例, uint32_t 标志)
{
    (void)设备号; (void)回调; (void)实例;
    if (标志 & 1) return 0; /* WAVE_FORMAT_QUERY：什么格式都支持 */
    设备 *d = calloc(1, sizeof(设备));
    d->格式 = *格式;
    d->音量 = 0xFFFFFFFF;
    const char *目录 = getenv("SQKB_AUDIO_OUT");
    if (目录 && *目录) {
        char 路径[4096];
        for (int i = 1; i < 100000; i++) {
            snprintf(路径, sizeof 路径, "%s/%05d.wav", 目录, i);
            int fd = open(路径, O_WRONLY | O_CREAT | O_EXCL, 0644);
            if (fd >= 0) { d->文件 = fdopen(fd, "wb"); break; }
        }
        if (d->文件) 写头(d);
    }
    *句柄 = d;
    return 0;
}
uint32_t waveOutPrepareHeader(设备 *d, WAVEHDR *头, uint32_t 大小) { (void)d; (void)大小; 头->dwFlags |= WHDR_PREPARED; 头->dwFlags &= ~WHDR_DONE; return 0; }
uint32_t waveOutUnprepareHeader(设备 *d, WAVEHDR *头, uint32_t 大小) { (void)d; (void)大小; 头->dwFlags &= ~WHDR_PREPARED; return 0; }
uint32_t waveOutWrite(设备 *d, WAVEHDR *头, uint32_t 大小)
{
    (void)大小;
    if (d->文件) { fwrite(头->lpData, 1, 头->dwBufferLength, d->文件); d->字节数 += 头->dwBufferLength; }
    头->dwFlags = (头->dwFlags | WHDR_DONE) & ~WHDR_INQUEUE;
    return 0;
}
uint32_t waveOutReset(设备 *d) { (void)d; return 0; }
uint32_t waveOutPause(设备 *d) { (void)d; return 0; }
uint32_t waveOutRestart(设备 *d) { (void)d; return 0; }
uint32_t waveOutClose(设备 *d)
{
    if (d->文件) { 写头(d); fclose(d->文件); }
    free(d);
    return 0;
}
uint32_t waveOutSetVolume(设备 *d, uint32_t 音量) { if (d) d->音量 = 音量; return 0; }
uint32_t waveOutGetVolume(设备 *d, uint32_t *音量) { *音量 = d ? d->音量 : 0xFFFFFFFF; return 0; }

/* ---------- sensapi / wininet：网络连接状态 ----------
 * 按本机的网络接口如实回答：路由表（/proc/net/route）里有一条经过非回环、已启用且在运行的接口的路由时算连着网，
 * 连接方式按网卡（LAN）。没有这样的接口（如只有 lo 的网络命名空间）时答没有网络。 */
#include <net/if.h>
#include <sys/ioctl.h>
static int 有网络(void)
{
    FILE *f = fopen("/proc/net/route", "r");
    if (!f) return 0;
    char 行[512], 接口[IFNAMSIZ];
    unsigned 目的, 网关, 标志;
    int 有 = 0, s = socket(AF_INET, SOCK_DGRAM, 0);
    while (!有 && fgets(行, sizeof 行, f)) {
        if (sscanf(行, "%15s %x %x %x", 接口, &目的, &网关, &标志) != 4 || !(标志 & 1 /* RTF_UP */)) continue;
        struct ifreq 请求;
        memset(&请求, 0, sizeof 请求);
        strcpy(请求.ifr_name, 接口);
        if (s >= 0 && ioctl(s, SIOCGIFFLAGS, &请求) == 0)
            有 = (请求.ifr_flags & IFF_UP) && (请求.ifr_flags & IFF_RUNNING) && !(请求.ifr_flags & IFF_LOOPBACK);
    }
    if (s >= 0) close(s);
    fclose(f);
    return 有;
}
/* sensapi：连着网时答 TRUE 和 NETWORK_ALIVE_LAN(1)；没有网络时答 FALSE，最后错误为 0（不是出错） */
int32_t IsNetworkAlive(uint32_t *方式)
{
    int 有 = 有网络();
    if (方式) *方式 = 有 ? 1 : 0;
    设错误(0);
    return 有;
}
/* wininet：连着网时答 TRUE 和 INTERNET_CONNECTION_LAN(2) */
int32_t InternetGetConnectedState(uint32_t *方式, uint32_t 保留)
{
    (void)保留;
    int 有 = 有网络();
    if (方式) *方式 = 有 ? 2 : 0;
    return 有;
}
