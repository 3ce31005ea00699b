#!/usr/bin/env python3
# Stand-in for the game client, the host program players play with (not part of this repo): it only connects to the
# game port, logs in, forwards typed lines and prints what the server sends. No game logic.
#   client.py HOST PORT NAME [--actor TOKEN] [--twitch CHANNEL]
# Logs in as the player NAME (Login; --twitch gives the Twitch channel linked to the account), or with --actor as an
# actor (AuthorizeActor, token type "actor"). Each line on
# stdin is sent as a chat line, except "!Method [json args...]", sent as that call. Prints each call the server makes
# ("Method [args]") and each answer ("Method -> result" or "Method failed: error"), one a line. Ends when stdin ends
# (once every call is answered) or when the server closes the connection.
# Wire: one JSON object per line, UTF-8; calls {"id","method","args"}, answers {"id","result"|"error"}.
import argparse
import json
import os
import socket
import sys
import threading


def main():
    parser = argparse.ArgumentParser(description="Stand-in game client")
    parser.add_argument("host")
    parser.add_argument("port", type=int)
    parser.add_argument("name")
    parser.add_argument("--actor", metavar="TOKEN", help="log in as an actor with this token")
    parser.add_argument("--twitch", metavar="CHANNEL", help="the Twitch channel linked to the player's account")
    options = parser.parse_args()

    sock = socket.create_connection((options.host, options.port))
    out = sock.makefile("w", encoding="utf-8", newline="\n")
    pending = {}
    done = threading.Condition()
    next_id = [0]

    def call(method, args):
        with done:
            next_id[0] += 1
            pending[next_id[0]] = method
            out.write(json.dumps({"id": next_id[0], "method": method, "args": args}) + "\n")
            out.flush()

    def receive():
        for line in sock.makefile("r", encoding="utf-8"):
            message = json.loads(line)
            if "method" in message:
                print(message["method"], json.dumps(message["args"], ensure_ascii=False), flush=True)
                continue
            with done:
                method = pending.pop(message.get("id"), "?")
                if "error" in message:
                    print(method, "failed:", message["error"], flush=True)
                else:
                    print(method, "->", json.dumps(message.get("result"), ensure_ascii=False), flush=True)
                done.notify_all()
        print("Connection closed by the server.", flush=True)
        os._exit(0)

    threading.Thread(target=receive, daemon=True).start()
    if options.actor:
        call("AuthorizeActor", [{"username": options.name, "auth_token": options.actor, "auth_token_type": "actor"}, "stand-in"])
    else:
        call("Login", [{"username": options.name, "user_id": options.name, "twitch_id": options.twitch}])

    for line in sys.stdin:
        line = line.strip()
        if line.startswith("!"):
            method, _, args = line[1:].partition(" ")
            try:
                args = json.loads(args) if args.strip() else []
                call(method, args if isinstance(args, list) else [args])
            except ValueError as e:
                print("Not sent: the arguments are not JSON:", e, flush=True)
        elif line:
            call("Chat", [line])

    with done:
        done.wait_for(lambda: not pending)
    sock.close()


if __name__ == "__main__":
    main()
