/*
 * 串口（COM 口）的替身用的一点原生代码：这里用 socat 建的一对 pty 代替 COM 口（虚拟串口对、客显屏的线）。
 * Mono 6.8 的 SerialPort.Open 要设置 DTR/RTS（MonoPosixHelper 的 set_signal），先用 TIOCMGET 读调制解调器线，
 * pty 没有这些线，内核回答 ENOTTY，Mono 只把 EINVAL 当作“伪终端，算成功”，于是 Open 抛出 IOException。
 * 这里的 set_signal 与 Mono 的相同，只是 ENOTTY 也算成功。编译为 bin/libserialstub.so，
 * 由 bin/mono-config（/etc/mono/config 加一条 dllentry，构建时生成）经环境变量 MONO_CONFIG 只把 set_signal 指过来，
 * MonoPosixHelper 的其它函数不变。
 */
#include <errno.h>
#include <sys/ioctl.h>

/* System.IO.Ports.SerialSignal 的值 */
enum { 信号_Cd = 1, 信号_Cts = 2, 信号_Dsr = 4, 信号_Dtr = 8, 信号_Rts = 16 };

static int 线(int 信号)
{
    switch (信号) {
    case 信号_Cd: return TIOCM_CAR;
    case 信号_Cts: return TIOCM_CTS;
    case 信号_Dsr: return TIOCM_DSR;
    case 信号_Dtr: return TIOCM_DTR;
    case 信号_Rts: return TIOCM_RTS;
    default: return 0;
    }
}

/* 设置或清除一条线；成功返回 1，失败返回 -1（errno 留给 Mono 报告） */
int set_signal(int fd, int 信号, int 值)
{
    int 线们, 要的 = 线(信号);
    if (ioctl(fd, TIOCMGET, &线们) == -1)
        return (errno == EINVAL || errno == ENOTTY) ? 1 : -1; /* 伪终端没有调制解调器线 */
    if (((线们 & 要的) != 0) == (值 != 0))
        return 1;
    if (值)
        线们 |= 要的;
    else
        线们 &= ~要的;
    return ioctl(fd, TIOCMSET, &线们) == -1 ? -1 : 1;
}
