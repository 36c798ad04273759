#!/bin/sh
# Stand-in for the factory test peer on TCP port 23 (a device, not rebuilt here). It answers
# each command line with "<command>:<values>", the values for each command given at start:
#   stubs/test-peer.sh FCT=1.00,2.00,3.00 PRODUCT=OK
# Listening on port 23 needs root.
if [ "$1" = "--answer" ]; then
    set -- $TEST_PEER_VALUES
    while IFS= read -r line; do
        command=$(printf '%s' "$line" | tr -d '\r')
        values=""
        for pair in "$@"; do
            [ "${pair%%=*}" = "$command" ] && values="${pair#*=}"
        done
        printf '%s:%s\r\n' "$command" "$values"
    done
    exit 0
fi
TEST_PEER_VALUES="$*" exec socat TCP-LISTEN:23,bind=127.0.0.1,reuseaddr,fork SYSTEM:"'$0' --answer"
