#!/usr/bin/env python3
"""Makes a SQLite data file from a schema file: make_data.py SCHEMA.sql OUT.bytes (run by the build)."""
import os, sqlite3, sys

schema, out = sys.argv[1], sys.argv[2]
os.makedirs(os.path.dirname(os.path.abspath(out)), exist_ok=True)
if os.path.exists(out):
    os.remove(out)
db = sqlite3.connect(out)
with open(schema, encoding='utf-8') as f:
    db.executescript(f.read())
db.commit()
db.close()
