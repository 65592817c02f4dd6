#!/usr/bin/env bash
# The job's test: the program, started in a folder with a key file and under a pseudo-terminal for
# Console.ReadKey, asks the stand-in endpoint and prints the reply that it computed.
cd "$(dirname "$0")/.."
dotnet build src -v q && dotnet build stubs/InferenceEndpoint -v q || exit 1
app=$PWD/src/bin/Debug/net10.0/ChatConsole work=$(mktemp -d)
echo test-key > "$work/c:\\secret.bin"
dotnet stubs/InferenceEndpoint/bin/Debug/net10.0/InferenceEndpoint.dll --urls http://127.0.0.1:5199 > "$work/log" &
stub=$!
for i in {1..100}; do grep -q listening "$work/log" && break; sleep 0.2; done
passed=0 failed=0
check() { # types $1, Enter and one key; each further argument must be printed
    out=$(cd "$work" && printf '%s\nx' "$1" | INFERENCE_ENDPOINT=http://127.0.0.1:5199/inference timeout 60 script -qec "$app" /dev/null)
    for want in "${@:2}"; do
        if [[ $out == *"$want"* ]]; then passed=$((passed + 1)); else failed=$((failed + 1)); echo "FAIL: no '$want' in: $out"; fi
    done
}
check "Where is Delft?" "received: Where is Delft?" "Model id: openai/gpt-4o-mini, InputTokenCount: 3, OutputTokenCount: 7 ]]]"
check "   " "received: Where is Benthuizen?"
kill $stub; rm -rf "$work"
echo "$passed passed, $failed failed"
[ $failed = 0 ]
