/*
 * 替身：Windows 的 user32 / kernel32 / winmm 入口点（这里没有 Windows）。
 * 由主程序的 .exe.config 里的 dllmap 把这些 DLL 名指到本库；构建时用 gcc 编译。
 * 只写启动和各项功能实际调用到的入口点，行为按 shared/WORKING.md 的“Hosts and stand-ins”。
 */
#include <stdint.h>

/* kernel32：设置 DLL 搜索目录，这里没有别的目录可设，照常返回成功 */
int32_t SetDllDirectory(const void *路径) { (void)路径; return 1; }
