#!/usr/bin/env python3
"""Points a copy of the site's Web.config at this machine's ports (used by start.sh).

configure.py WEB_CONFIG PORT   the file server on PORT, QDAS on PORT+1, the data server on
                               PORT+2, the sensor broker on PORT+3, the licence server on PORT+5
configure.py WEB_CONFIG --vault | --file-site   prints the vault folder or the file site name
configure.py WEB_CONFIG --endpoint NAME          prints the address of that client endpoint
"""
import os
import re
import sys

path, arg = sys.argv[1], sys.argv[2]
text = open(path, encoding="utf-8").read()


def setting(key):
    return re.search(r'<add key="%s" value="([^"]*)"' % key, text).group(1)


if arg == "--vault":
    print(os.path.join(os.path.dirname(os.path.abspath(path)), setting("VaultPath")))
elif arg == "--file-site":
    print(setting("FileSiteName"))
elif arg == "--endpoint":
    print(re.search(r'<endpoint name="%s" address="([^"]*)"' % sys.argv[3], text).group(1))
else:
    port = int(arg)
    values = {
        "FileServerName": "localhost:%d" % port,
        "QDasServerName": "localhost:%d" % (port + 1),
        "DataServerName": "localhost:%d" % (port + 2),
        "BriveFenBrokerServerName": "localhost",
        "BriveFenBrokerPortNumber": str(port + 3),
    }
    for key, value in values.items():
        text = re.sub(r'(<add key="%s" value=")[^"]*"' % key, r'\g<1>%s"' % value, text)
    offsets = {"IQdas_Web_ServicePort": 1, "basic": 2, "wsHttp": 2, "BriveFenBroker": 3, "LicenseServer": 5}
    text = re.sub(r'(<endpoint name="([^"]*)" address="http://)[^/"]*',
                  lambda m: m.group(1) + "localhost:%d" % (port + offsets[m.group(2)]), text)
    open(path, "w", encoding="utf-8").write(text)
