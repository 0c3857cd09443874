#!/bin/bash
# Builds Uninstall.exe, lays out a made-up install and runs each job in it, answering its boxes with xdotool.
cd "$(dirname "$0")/.." && dotnet build src -nologo -v q >/dev/null || exit 1
export PATH="$PWD/stubs:$HOME/.dotnet/tools:$PATH"
T=$(mktemp -d) pass=0 fail=0
D=$T/home/Desktop/佳鸿Buddy.lnk S="$T/app/Microsoft/Windows/Start Menu/Programs/佳鸿Buddy.lnk"
lay() { rm -rf $T/*; mkdir -p "${D%/*}" "${S%/*}" $T/home/data; touch "$D" "$S" $T/home/data/keep; cp -r src/bin/Debug/net48 $T/inst; }
go() { HOME=$T/home APPDATA=$T/app timeout 60 mono $T/inst/Uninstall.exe "$@" & }
bt() { timeout 30 xdotool search --sync --onlyvisible --name "^$1\$" sleep .5 mousemove --window %1 9 9 click 1; }
gone() { for i in {1..60}; do [ -e $T/inst ] && sleep .5; done; [ ! -e $T/inst -a ! -e "$D" -a ! -e "$S" -a -e $T/home/data/keep ]; }
kept() { [ -e $T/inst/Uninstall.exe -a -e "$D" -a -e "$S" ]; }
ck() { if [ $? = 0 ]; then pass=$((pass+1)); else fail=$((fail+1)); echo "FAIL: $1"; fi; }
lay; go /S; wait $! && gone; ck "/S removes the install"
lay; go; bt Yes; sleep 3; kept && bt OK && wait $! && gone; ck "Yes removes the install"
lay; go; bt No; wait $! && kept; ck "No keeps the install"
lay; rm $T/inst/uninstall.ps1; go; bt OK; wait $! && kept; ck "no script keeps the install"
lay; PATH=/usr/bin:/bin go /S; bt OK; wait $! && kept; ck "no powershell keeps the install"
echo "$pass passed, $fail failed"; [ $fail = 0 ]
