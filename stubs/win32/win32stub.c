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

/* ---------- kernel32 ---------- */

/* 设置 DLL 搜索目录：这里没有别的目录可设，照常返回成功 */
int32_t SetDllDirectory(const void *路径) { (void)路径; return 1; }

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
