#!/usr/bin/env bash
# Builds and starts one of the two programs under Mono, with the settings the code reads:
#   ./start.sh config                        the configuration form (FormMain)
#   ./start.sh utility [/format | /install]  the utility dialog (Interface), or one of its commands
set -e
cd "$(dirname "$0")"
run=$PWD/.run
util=$PWD/UtilityApplication/bin/Debug/net48
for project in ObnoVex UtilityApplication; do
    dotnet build -nologo -v q "$project"
done
gcc -shared -fPIC -o "$util/libUtility.so" stubs/utility/utility.c
mkdir -p "$run/registry" "$run/appdata"
export MONO_REGISTRY_PATH=$run/registry appdata=$run/appdata UTILITY_STUB_DIR=$run/utility-stub
export UTILITY_PRINTER=${UTILITY_PRINTER-Printer} MONO_IOMAP=all MONO_PATH=$util LD_LIBRARY_PATH=$util
if [ "$1" = config ]; then
    # Run Utility starts $ProgramFiles(x86) followed by the fixed backslash path in
    # btnRunUtility_Click: a link under .run/programs leads that path to the built utility.
    path=$(sed -n 's/.*exeStr + @"\\\(.*\)\\UtilityApplication\.exe".*/\1/p' ObnoVex/src/formmain.cs | tr '\\' /)
    mkdir -p "$run/programs/$(dirname "$path")"
    ln -sfn "$util" "$run/programs/$path"
    # The printer's web page stand-in, answering as the maker and model btnTest_Click accepts.
    maker=$(sed -n 's/.*info\.mfg != "\(.*\)".*/\1/p' ObnoVex/src/formmain.cs)
    model=$(sed -n 's/.*"(\([^|]*\)|.*/\1/p' ObnoVex/src/formmain.cs)
    python3 stubs/printer-web/deviceinfo.py "$maker" "$model" 2>/dev/null &
    web=$!
    trap 'kill $web' EXIT
    env "ProgramFiles(x86)=$run/programs" "ProgramFiles=$run/programs" mono ObnoVex/bin/Debug/net48/ObnoVex.exe
else
    mono "$util/UtilityApplication.exe" "${@:2}"
fi
