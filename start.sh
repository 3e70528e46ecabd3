#!/usr/bin/env bash
# 构建, 启动替身网站主机, 在仓库外布置游戏目录 (登录器, 替身客户端 Client.exe, 指向主机的 Config.ini) 并在其中运行登录器.
set -e
cd "$(dirname "$0")"
dotnet build -c Release
game=${GAME_DIR:-/tmp/mir3-game}
mkdir -p "$game"
cp src/bin/Release/net48/*.dll src/bin/Release/net48/Mir3Launcher.exe stubs/Client/bin/Release/net48/Client.exe "$game"
[ -f "$game/Config.ini" ] || echo "SerListHost=http://127.0.0.1:8080/" > "$game/Config.ini"
mono stubs/WebHost/bin/Release/net48/WebHost.exe 8080 &
trap "kill $!" EXIT
until (exec 3<>/dev/tcp/127.0.0.1/8080) 2>/dev/null; do sleep 0.2; done
cd "$game"
MONO_IOMAP=all mono Mir3Launcher.exe
