#!/usr/bin/env bash
# Starts one program the way the clinic runs it, on Linux: the database and the stand-ins it needs,
# then the program under Mono from ysr2000/ (the YSR2000 folder), under Xvfb when there is no display.
#   bash start.sh deskinfo|quavalia|telnonix|fform|fstat [program arguments]
set -euo pipefail
root=$(cd "$(dirname "$0")" && pwd)
prog=${1:?usage: bash start.sh deskinfo|quavalia|telnonix|fform|fstat [args]}; shift
export MONO_IOMAP=all
# links the programs open with xdg-open go to the browser stand-in
export PATH="$root/stubs/Browser:$PATH"
bash "$root/db/setup.sh" >/dev/null
[ -f "$root/stubs/StandInServer/bin/Debug/net48/StandInServer.exe" ] || dotnet build "$root/ClinicSuite.sln" -nologo -v q
if ! pgrep -f StandInServer.exe >/dev/null; then
  mono "$root/stubs/StandInServer/bin/Debug/net48/StandInServer.exe" >/tmp/standin.log 2>&1 &
  sleep 1
fi
case $prog in
  deskinfo) exe=DeskInfo.App/bin/Debug/net48/DeskInfo.App.exe
    # a try's clinic (test data) and the reception program's stand-in, which the popups wait for
    psql -h 127.0.0.1 -U postgres -d ysr2000 -qf "$root/tests/DeskInfo.Tests/DeskInfoClinic.sql"
    pgrep -f FCountO-runtime/FCountO >/dev/null || (sleep infinity | mono "$root/stubs/FCountO/bin/Debug/net48/FCountO.exe" >/tmp/fcounto.log 2>&1 &) ;;
  quavalia) exe=QuavaLia/bin/Debug/net48/QuavaLia.exe ;;
  telnonix) exe=TelnoNix/example/bin/Debug/net48/TelnoNixExample.exe ;;
  fform)    exe=FForm/bin/Debug/net48/FForm.exe
    psql -h 127.0.0.1 -U postgres -d ysr2000 -q -c 'SET search_path=dba,public' -f "$root/tests/FForm.Tests/FFormClinic.sql" ;;
  fstat)    exe=NorlaDor/bin/Debug/net48/FStat.exe; export LANG=ko_KR.UTF-8
    psql -h 127.0.0.1 -U postgres -d ysr2000 -q -c 'SET search_path=dba,public' -f "$root/tests/FStat.Tests/FStatSample.sql" ;;
  *) echo "unknown program $prog" >&2; exit 2 ;;
esac
cd "$root/ysr2000"
if [ -n "${DISPLAY:-}" ]; then exec mono "$root/$exe" "$@"; else exec xvfb-run -a mono "$root/$exe" "$@"; fi
