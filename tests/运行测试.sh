#!/usr/bin/env bash
# 在 Mono 下用 xunit 控制台运行器跑 bin/Tests.dll（xvfb 提供显示，HOME 用临时目录，注册表和设置不碰用户自己的；
# 窗口登记目录也用新的，不会碰到以前被结束的进程留下的窗口登记）。
# 测试在本进程里启动了主程序，它留下的前台线程会让 Mono 在运行器结束后不退出，
# 所以看到运行器的总结行就结束它，按总结行判断成败；40 分钟还没有总结行（挂住了）也结束它，算失败。
# MONO_CONFIG：构建生成的 mono-config，让 SerialPort 能打开 socat 建的 pty（见 stubs/串口/serialstub.c）。
cd "$(dirname "$0")/../bin" || exit 1
log=$(mktemp)
HOME=$(mktemp -d) WIN32STUB_DIR=$(mktemp -d) MONO_IOMAP=all MONO_CONFIG="$PWD/mono-config" setsid xvfb-run -a mono xunit.console.exe Tests.dll -noshadow -noappdomain -parallel none "$@" > "$log" 2>&1 &
pid=$!
tail -f "$log" --pid=$pid &
deadline=$((SECONDS + 2400))
while kill -0 $pid 2>/dev/null; do
  grep -q "Tests  Total:" "$log" && { sleep 2; break; }
  [ $SECONDS -lt $deadline ] || { echo "测试 40 分钟没有跑完"; break; }
  sleep 1
done
kill -- -$pid 2>/dev/null; wait $pid 2>/dev/null
summary=$(grep "Tests  Total:" "$log")
# 前面的输出很长：失败的测试在最后再列一次
grep -A 3 "\[FAIL\]" "$log" | grep -v "No such process"
rm -f "$log"
[ -n "$summary" ] || { echo "测试运行器没有给出总结"; exit 1; }
total=$(sed -E 's/.*Total: ([0-9]+).*/\1/' <<<"$summary")
failed=$(sed -E 's/.*Failed: ([0-9]+).*/\1/' <<<"$summary")
errors=$(sed -E 's/.*Errors: ([0-9]+).*/\1/' <<<"$summary")
skipped=$(sed -E 's/.*Skipped: ([0-9]+).*/\1/' <<<"$summary")
echo "$((total - failed - skipped)) passed, $((failed + errors)) failed, $skipped skipped"
[ "$failed" = 0 ] && [ "$errors" = 0 ] && [ "$total" -gt 0 ]
