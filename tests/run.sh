#!/bin/bash
# Runs the built starter against the stand-in client, one job a test, under one Xvfb.
cd "$(dirname "$0")/.." && o=$PWD/out
for p in src stubs; do dotnet build $p -o $o -v q -nologo >/dev/null || exit 1; done
export DISPLAY=:57 MONO_IOMAP=all
Xvfb $DISPLAY 2>/dev/null & trap "kill $!" EXIT; sleep 2
pass=0 fail=0
check() { if [ "$2" ]; then pass=$((pass+1)); else fail=$((fail+1)); echo "FAIL: $1"; fi; }
scratch() { cd "$(mktemp -d)" && cp $o/Program.exe . && mkdir res; }
scratch; cp $o/ClientLoader.dll .
check start "$(timeout 20 mono Program.exe a 'b c' | grep -x 'EntryPoint: a b c')"
scratch; cp $o/ClientLoader.dll res/cli.bin; echo no > ClientLoader.dll
out=$(cd ..; timeout 20 mono $OLDPWD/Program.exe u)
check update "$(grep -x 'EntryPoint: u' <<<"$out" && cmp ClientLoader.dll res/cli.bin && echo y)"
scratch; timeout 30 mono Program.exe & pid=$!
for i in {1..20}; do sleep 1; cap=$(for w in $(xwininfo -root -children | awk '/^ +0x/{print $1}')
  do xprop -id $w _NET_WM_NAME; done | grep 'клиент"$') && break; done
check error "$(kill -0 $pid && echo "$cap")"; kill $pid
echo "$pass passed, $fail failed"; [ $fail = 0 ]
