#!/usr/bin/env bash
# Starts the tag station with the stand-ins it needs: the host server (station protocol + SQL),
# the badge reader (a pseudo-terminal) and the simulated tag reader (the field file). Under Xvfb
# when no display is set. Stand-in files and logs go to $RGSTATION_RUN (default /tmp/rgstation).
set -euo pipefail
cd "$(dirname "$0")"
RUN=${RGSTATION_RUN:-/tmp/rgstation}
mkdir -p "$RUN"
export RGSTATION_FIELD_FILE=${RGSTATION_FIELD_FILE:-$RUN/field.txt}
export RGSTATION_PRINT_DIR=${RGSTATION_PRINT_DIR:-$RUN/print}
dotnet build RGStation.sln -nologo -v q

mono stubs/HostServer/bin/Debug/net48/HostServer.exe --db "$RUN/host.db" > "$RUN/host.log" 2>&1 &
touch "$RUN/badges.txt"
python3 stubs/BadgeReader/badge_reader.py --link "$RUN/badge" --watch "$RUN/badges.txt" > "$RUN/badge.log" 2>&1 &
trap 'kill $(jobs -p) 2>/dev/null || true' EXIT

# Point the settings at this machine's stand-ins (the other settings keep their values).
python3 - "$RUN" <<'PY'
import json, os, sys
path = "/usr/share/RGStation/RGStation/RGStation.json"
os.makedirs(os.path.dirname(path), exist_ok=True)
cfg = json.load(open(path)) if os.path.exists(path) else {}
cfg.update(HostIPAdrs="127.0.0.1", SQLDataSource="127.0.0.1", SQLIntegratedSecurity=False,
           RG900_SerialNumber=os.environ.get("RGSTATION_READER_SERIAL", "RGSIM0001"),
           BadgeReaderIsUSB=False, BadgeReaderComPort=sys.argv[1] + "/badge")
# Badge log-on runs while the Startup mode is enabled; the rest are AppConfig's modes.
modes = cfg.get("operationModes") or ["Recode", "Initialize", "Clamping", "InitPlacard", "RepairFinishTag",
                                      "KillTag", "ReadTags", "SingleTagRSSI", "ScrapRepair", "AutoPOTS"]
cfg["operationModes"] = modes if "Startup" in modes else ["Startup"] + modes
json.dump(cfg, open(path, "w"), indent=2)
PY
sleep 1
if [ -z "${DISPLAY:-}" ]; then
  xvfb-run -a -s "-screen 0 1280x1024x24" mono src/bin/Debug/net48/RGStation.exe "$@"
else
  mono src/bin/Debug/net48/RGStation.exe "$@"
fi
