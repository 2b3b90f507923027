#!/usr/bin/env python3
"""Writes SDATA.dat (TemplateManager's binary layout) from templates/*.json, the readable source of the template rows
(one file a module): { "ClassName": { "key": "col[,col]", "rows": [ { "col": value, ... }, ... ] }, ... }
Every template class under the template folders of src/ gets an entry (no rows unless templates.json has some), each row
every int/string property of its class (missing ones 0 or ""), as TemplateManager.Parse reads them: name, then value."""
import json, os, re, struct

ROOT = os.path.join(os.path.dirname(os.path.abspath(__file__)), '..', '..')
FOLDERS = ['src/RocoLegend/Code/PersistenceProject/Template', 'src/Assets/Scripts/Data/TemplateToBinary']
PROP = re.compile(r'public\s+(int|string|List<[^>]*>)\s+(\w+)\s*\{')

def string(s):
    data = s.encode('utf-8')
    n, out = len(data), bytearray()
    while n >= 0x80:
        out.append((n & 0x7F) | 0x80)
        n >>= 7
    out.append(n)
    return bytes(out) + data

classes = {}
for folder in FOLDERS:
    for name in sorted(os.listdir(os.path.join(ROOT, folder))):
        text = open(os.path.join(ROOT, folder, name), encoding='utf-8-sig').read()
        decls = list(re.finditer(r'public class (\w+)', text))
        for i, m in enumerate(decls):
            body = text[m.end():decls[i + 1].start() if i + 1 < len(decls) else len(text)]
            classes[m.group(1)] = [(t, n) for t, n in PROP.findall(body) if not t.startswith('List')]

source = {}
folder = os.path.join(ROOT, 'assets/config/templates')
for name in sorted(os.listdir(folder)):
    for cls, entry in json.load(open(os.path.join(folder, name), encoding='utf-8')).items():
        source.setdefault(cls, {'key': entry['key'], 'rows': []})['rows'] += entry['rows']
out = bytearray(struct.pack('<i', len(classes)))
for cls, props in classes.items():
    entry = source.get(cls, {'key': props[0][1], 'rows': []})
    out += string(cls) + struct.pack('<i', len(entry['rows'])) + string(entry['key'])
    for row in entry['rows']:
        for kind, prop in props:
            value = row.get(prop, '' if kind == 'string' else 0)
            out += string(prop) + (string(str(value)) if kind == 'string' else struct.pack('<i', int(value)))
open(os.path.join(ROOT, 'assets/config/SDATA.dat'), 'wb').write(out)
