#!/usr/bin/env bash
# Builds everything (the tests project builds src/ and the stand-ins in stubs/) and lays out the
# web root in site/: the stand-in's web files (stubs/Web), the program's markup and other web files
# (src/, without its C# sources) and bin/ with the built assemblies.
set -euo pipefail
ROOT="$(cd "$(dirname "$0")/.." && pwd)"
SITE="$ROOT/site"

dotnet build "$ROOT/tests/BraraRia.CableSalesQuote.Tests.csproj" -nologo -v q

rm -rf "$SITE"
mkdir -p "$SITE/bin"
cp -r "$ROOT/stubs/Web/." "$SITE/"
(cd "$ROOT/src" && find . -type f ! -name '*.cs' ! -name '*.csproj' ! -path './bin/*' ! -path './obj/*' -print0 |
    while IFS= read -r -d '' f; do
        mkdir -p "$SITE/$(dirname "$f")"
        cp "$f" "$SITE/$f"
    done)
cp "$ROOT"/src/bin/Debug/*.dll "$SITE/bin/"
cp "$ROOT"/src/bin/Debug/*.pdb "$SITE/bin/" 2>/dev/null || true
# The price-list PDF export loads its fonts msyh.ttf and msyhBold.ttf from Components/N_XLXSBJ/images:
# a CJK font of the machine's fonts-wqy-zenhei package takes their place.
FONT=/usr/share/fonts/truetype/wqy/wqy-zenhei.ttc
mkdir -p "$SITE/Components/N_XLXSBJ/images"
for f in msyh.ttf msyhBold.ttf; do cp "$FONT" "$SITE/Components/N_XLXSBJ/images/$f"; done
echo "site: $SITE"
