// Stand-in for the SPF server's client API (the server can't be had here). The site store is
// one XML file on this machine, <ServerName>.<SiteName>.xml under the folder App_Data/SPF of
// the running application (the README gives its format): objects with their interfaces and
// properties, and relationships. Every write reads the file anew and writes it back at once,
// under one lock, so that several sessions work on the same store.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace SPF.Client
{
    public class SPFSiteStore
    {
        private static readonly object fileLock = new object();

        public SPFSiteStore(string serverName, string siteName)
        {
            FilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "App_Data", "SPF", serverName + "." + siteName + ".xml");
        }

        public string FilePath { get; private set; }

        /// <summary>The store as it is in the file now.</summary>
        public XElement Read()
        {
            lock (fileLock)
            {
                if (!File.Exists(FilePath))
                {
                    throw new SPFException("No SPF site store at " + FilePath);
                }
                return XDocument.Load(FilePath).Root;
            }
        }

        /// <summary>Reads the store, lets the change work on it and writes it back, all under the lock.</summary>
        public void Write(Action<XElement> change)
        {
            lock (fileLock)
            {
                XElement root = Read();
                change(root);
                root.Document.Save(FilePath);
            }
        }
    }

    public class SPFException : Exception
    {
        public SPFException(string message) : base(message) { }
    }
}
