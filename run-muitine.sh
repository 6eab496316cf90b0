#!/bin/sh
# Starts the main program with what it needs: MariaDB on 127.0.0.1 (database and user of
# 002_Muitine/cfg/muitine.config.json), the LAN server stand-in (stubs/MuitineLanServer) on 127.0.0.1:5000 and
# the update site stand-in (stubs/UpdateSite) on 127.0.0.1:5001, serving the folder update-site/ beside this script,
# and the support mail server stand-in (stubs/MailServer) on 127.0.0.1:2525, keeping each mail in mail/ beside it,
# the EMV gateway / MDAS stand-in (stubs/EmvGateway) on 127.0.0.1:5015 and the IMDAS data source stand-in
# (stubs/ImdasDataSource) on 127.0.0.1:5016, holding the folder imdas-data/ beside this script,
# the vehicle register stand-in (stubs/VehicleRegister) on 127.0.0.1:5011 with the folder vehicles/ beside it,
# the print server stand-in (stubs/PrintServer) on 127.0.0.1:6310 (CUPS_SERVER), writing print jobs into printed/,
# the Lamantinas server stand-in (stubs/LamantinasServer) on 127.0.0.1:5024, keeping declarations in lamantinas/,
# the external order service stand-in (stubs/ExternalOrderServer) on 127.0.0.1:5026, keeping orders in orders/,
# the SVS service stand-in (stubs/SvsServer) on 127.0.0.1:5027, keeping documents in svs/,
# and the BAP site stand-in (stubs/BapSite) on 127.0.0.1:5028.
# Without a display it runs under Xvfb. Build first: dotnet build Muitine.sln
set -e
cd "$(dirname "$0")"
SUDO=""
[ "$(id -u)" = 0 ] || SUDO=sudo
$SUDO service mariadb start >/dev/null 2>&1 || true
$SUDO mariadb -e "CREATE DATABASE IF NOT EXISTS muitine CHARACTER SET utf8mb4;
  CREATE USER IF NOT EXISTS 'muitine'@'127.0.0.1' IDENTIFIED BY 'muitine';
  CREATE USER IF NOT EXISTS 'muitine'@'localhost' IDENTIFIED BY 'muitine';
  GRANT ALL ON muitine.* TO 'muitine'@'127.0.0.1'; GRANT ALL ON muitine.* TO 'muitine'@'localhost';"
mono stubs/MuitineLanServer/bin/Debug/muitinelanserver.exe 5000 > /tmp/muitinelanserver.log 2>&1 &
LAN=$!
mkdir -p update-site
mono stubs/UpdateSite/bin/Debug/updatesite.exe 5001 update-site > /tmp/updatesite.log 2>&1 &
SITE=$!
mono stubs/MailServer/bin/Debug/mailserver.exe 2525 mail > /tmp/mailserver.log 2>&1 &
MAIL=$!
mono stubs/EmvGateway/bin/Debug/emvgateway.exe 5015 > /tmp/emvgateway.log 2>&1 &
EMV=$!
mono stubs/ImdasDataSource/bin/Debug/imdasdatasource.exe 5016 imdas-data > /tmp/imdasdatasource.log 2>&1 &
IMDAS=$!
mkdir -p vehicles
mono stubs/VehicleRegister/bin/Debug/vehicleregister.exe 5011 vehicles > /tmp/vehicleregister.log 2>&1 &
REGISTER=$!
mono stubs/PrintServer/bin/Debug/printserver.exe 6310 printed > /tmp/printserver.log 2>&1 &
PRINT=$!
mono stubs/LamantinasServer/bin/Debug/lamantinasserver.exe 5024 lamantinas > /tmp/lamantinasserver.log 2>&1 &
LAMANTINAS=$!
mono stubs/ExternalOrderServer/bin/Debug/externalorderserver.exe 5026 orders > /tmp/externalorderserver.log 2>&1 &
ORDERS=$!
mono stubs/SvsServer/bin/Debug/svsserver.exe 5027 svs > /tmp/svsserver.log 2>&1 &
SVS=$!
mono stubs/BapSite/bin/Debug/bapsite.exe 5028 > /tmp/bapsite.log 2>&1 &
BAP=$!
trap 'kill $LAN $SITE $MAIL $EMV $IMDAS $REGISTER $PRINT $LAMANTINAS $ORDERS $SVS $BAP' EXIT
export CUPS_SERVER=127.0.0.1:6310
export MONO_IOMAP=all
if [ -n "$DISPLAY" ]; then
  mono 002_Muitine/bin/Debug/muitine.exe "$@"
else
  xvfb-run -a mono 002_Muitine/bin/Debug/muitine.exe "$@"
fi
