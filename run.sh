#!/bin/sh
# Builds and starts THEREALDEAL from the repository root, where it reads C:/THEREALDEAL/.
set -e
cd "$(dirname "$0")"
dotnet build src -c Release -v q -nologo -clp:ErrorsOnly
# The stickman button starts "C:\THEREALDEAL\LEETSauce\LeetSauce v1.0.exe", which .NET looks up
# on PATH as one file name: the stand-in is linked there under that name.
mkdir -p src/bin/stubs
ln -sf "$PWD/stubs/LeetSauce.sh" 'src/bin/stubs/C:\THEREALDEAL\LEETSauce\LeetSauce v1.0.exe'
PATH="$PWD/src/bin/stubs:$PATH" exec dotnet src/bin/Release/net10.0/7GameDevelopmentandDesign.dll
