# Windows INI rules (section and key names case-insensitive) for the stand-in tools.
# ini_get FILE SECTION KEY [DEFAULT]; ini_set FILE SECTION KEY VALUE
ini_get() {
	awk -v s="$2" -v k="$3" -v d="$4" '
		BEGIN { s = tolower(s); k = tolower(k) }
		{ sub(/\r$/, "") }
		/^[ \t]*\[/ { t = $0; gsub(/^[ \t]*\[|\][ \t]*$/, "", t); in_s = (tolower(t) == s); next }
		in_s && index($0, "=") { n = substr($0, 1, index($0, "=") - 1); gsub(/^[ \t]+|[ \t]+$/, "", n)
			if (tolower(n) == k) { v = substr($0, index($0, "=") + 1); gsub(/^[ \t]+|[ \t]+$/, "", v); print v; f = 1; exit } }
		END { if (!f) print d }' "$1" 2>/dev/null || echo "$4"
}
ini_set() {
	local tmp="$1.tmp~"
	awk -v s="$2" -v k="$3" -v v="$4" '
		BEGIN { ls = tolower(s); lk = tolower(k) }
		{ sub(/\r$/, "") }
		/^[ \t]*\[/ { if (in_s && !done) { print k "=" v; done = 1 }
			t = $0; gsub(/^[ \t]*\[|\][ \t]*$/, "", t); in_s = (tolower(t) == ls); seen = seen || in_s; print; next }
		in_s && index($0, "=") { n = substr($0, 1, index($0, "=") - 1); gsub(/^[ \t]+|[ \t]+$/, "", n)
			if (tolower(n) == lk) { if (!done) print k "=" v; done = 1; next } }
		{ print }
		END { if (!done) { if (!seen) print "[" s "]"; print k "=" v } }' "$1" > "$tmp" 2>/dev/null && mv "$tmp" "$1"
}
# the suite's settings file: VPSIGN_CONFIG, else config.ini beside the tools
vpsign_config() {
	echo "${VPSIGN_CONFIG:-$(dirname "$0")/config.ini}"
}
