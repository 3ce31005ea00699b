#!/usr/bin/env python3
# Stand-in for an Elasticsearch 7.17 cluster, for the server's ElasticSearchPlugin (NEST client).
# Keeps indices and documents in memory and answers the calls the plugin makes: the product check
# (GET / with the X-elastic-product header), index creation (PUT /<index>), indexing
# (POST /<index>/_doc), plus GET /<index>/_search to read back what was stored.
# Usage: server.py [port]   (listens on 127.0.0.1, default 9200)
import json, sys, uuid
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

indices = {}


class Handler(BaseHTTPRequestHandler):
    def reply(self, status, body):
        data = json.dumps(body).encode()
        self.send_response(status)
        self.send_header("X-elastic-product", "Elasticsearch")
        self.send_header("Content-Type", "application/json")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def body(self):
        length = int(self.headers.get("Content-Length") or 0)
        return json.loads(self.rfile.read(length) or b"{}")

    def parts(self):
        return [p for p in self.path.split("?")[0].split("/") if p]

    def do_GET(self):
        parts = self.parts()
        if not parts:
            return self.reply(200, {"name": "stand-in", "version": {"number": "7.17.0"}, "tagline": "You Know, for Search"})
        if len(parts) == 2 and parts[1] == "_search" and parts[0] in indices:
            docs = indices[parts[0]]["docs"]
            hits = [{"_index": parts[0], "_id": i, "_source": d} for i, d in docs.items()]
            return self.reply(200, {"hits": {"total": {"value": len(hits), "relation": "eq"}, "hits": hits}})
        self.reply(404, {"error": {"type": "index_not_found_exception"}, "status": 404})

    def do_PUT(self):
        parts = self.parts()
        if len(parts) != 1:
            return self.reply(400, {"error": {"type": "illegal_argument_exception"}, "status": 400})
        if parts[0] in indices:
            return self.reply(400, {"error": {"type": "resource_already_exists_exception", "index": parts[0]}, "status": 400})
        indices[parts[0]] = {"settings": self.body(), "docs": {}}
        self.reply(200, {"acknowledged": True, "shards_acknowledged": True, "index": parts[0]})

    def do_POST(self):
        parts = self.parts()
        if len(parts) != 2 or parts[1] != "_doc":
            return self.reply(400, {"error": {"type": "illegal_argument_exception"}, "status": 400})
        index = indices.setdefault(parts[0], {"settings": {}, "docs": {}})
        doc_id = uuid.uuid4().hex
        index["docs"][doc_id] = self.body()
        self.reply(201, {"_index": parts[0], "_id": doc_id, "_version": 1, "result": "created",
                         "_seq_no": len(index["docs"]) - 1, "_primary_term": 1})

    def log_message(self, fmt, *args):
        print(self.command, self.path, flush=True)


ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1]) if len(sys.argv) > 1 else 9200), Handler).serve_forever()
