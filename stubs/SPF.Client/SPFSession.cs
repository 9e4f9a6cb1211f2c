// Stand-in for the SPF client's session (see SPFSiteStore.cs). Sign-in checks the store's
// SPFUser objects: interface ISPFUser with the properties Password, Locked and DomainAccount.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using SPF.Client.Schema;
using SPF.Client.Schema.Collection;
using SPF.Client.Schema.Interface;
using SPF.Client.Schema.Model;

namespace SPF.Client.Administration
{
    public class SPFSession
    {
        private readonly SPFSiteStore store;

        public SPFSession(string serverName, string siteName)
        {
            store = new SPFSiteStore(serverName, siteName);
        }

        /// <summary>The signed-in user's SPFUser object; null when no one is signed in.</summary>
        public IObject LoginUser { get; private set; }

        /// <summary>Refused for an unknown or locked user, a wrong password, or a domain login of a user not marked DomainAccount.</summary>
        public bool Login(string userName, string password, bool isDomainAccount)
        {
            IObject user = Objects(store.Read()).FirstOrDefault(o => o.ClassDefinitionUID == "SPFUser"
                && string.Equals(o.Name, userName, StringComparison.OrdinalIgnoreCase));
            if (user == null || IsTrue(user, "Locked"))
            {
                return false;
            }
            if (isDomainAccount ? !IsTrue(user, "DomainAccount") : user.Interfaces["ISPFUser"].Properties["Password"].ToDisplayString() != password)
            {
                return false;
            }
            LoginUser = user;
            return true;
        }

        public void Logout()
        {
            LoginUser = null;
        }

        /// <summary>Locks the account so that it can't sign in; needs no sign-in, as the server locks accounts itself.</summary>
        public void LockUser(string userName)
        {
            store.Write(root =>
            {
                foreach (XElement user in root.Elements("Object").Where(e => (string)e.Attribute("ClassDefUID") == "SPFUser"
                    && string.Equals((string)e.Attribute("Name"), userName, StringComparison.OrdinalIgnoreCase)))
                {
                    new SPFObject(this, user).SetPropertyValue("ISPFUser", "Locked", "True");
                }
            });
        }

        public IObject GetObjectByUID(string uid)
        {
            return Objects(Read()).FirstOrDefault(o => o.UID == uid);
        }

        /// <summary>The objects of those UIDs, in their order, from one read of the store; UIDs it lacks are left out.</summary>
        public IEnumerable<IObject> GetObjectsByUID(IList<string> uids)
        {
            Dictionary<string, IObject> objects = Objects(Read()).Where(o => uids.Contains(o.UID)).ToDictionary(o => o.UID);
            return uids.Where(objects.ContainsKey).Select(uid => objects[uid]).ToList();
        }

        public ObjectCollection QueryObjects(string classDefUID)
        {
            return new ObjectCollection(Objects(Read()).Where(o => o.ClassDefinitionUID == classDefUID));
        }

        /// <summary>A new object with a new UID; it reaches the store with Commit.</summary>
        public IObject CreateObject(string classDefUID, string name)
        {
            return new SPFObject(this, new XElement("Object", new XAttribute("UID", Guid.NewGuid().ToString("N")),
                new XAttribute("ClassDefUID", classDefUID), new XAttribute("Name", name ?? string.Empty)));
        }

        /// <summary>Writes the object to the store, in place of the one with its UID.</summary>
        public void Commit(IObject obj)
        {
            XElement element = ((SPFObject)obj).Element;
            element.SetAttributeValue("LastUpdated", DateTime.UtcNow.ToString("o", CultureInfo.InvariantCulture));
            Write(root =>
            {
                root.Elements("Object").Where(e => (string)e.Attribute("UID") == obj.UID).Remove();
                root.Add(new XElement(element));
            });
        }

        /// <summary>Removes the object and its relationships.</summary>
        public void DeleteObject(IObject obj)
        {
            Write(root =>
            {
                root.Elements("Object").Where(e => (string)e.Attribute("UID") == obj.UID).Remove();
                root.Elements("Rel").Where(e => (string)e.Attribute("End1") == obj.UID || (string)e.Attribute("End2") == obj.UID).Remove();
            });
        }

        public IRel CreateRelationship(string relDefUID, IObject end1, IObject end2)
        {
            var element = new XElement("Rel", new XAttribute("UID", Guid.NewGuid().ToString("N")), new XAttribute("DefUID", relDefUID),
                new XAttribute("End1", end1.UID), new XAttribute("End2", end2.UID));
            Write(root => root.Add(element));
            return new SPFRel(this, element);
        }

        public void DeleteRelationship(IRel rel)
        {
            Write(root => root.Elements("Rel").Where(e => (string)e.Attribute("UID") == rel.UID).Remove());
        }

        /// <summary>The relationships with that end 1 and end 2 (null for any).</summary>
        public IEnumerable<SPFRel> GetRelationships(string end1UID, string end2UID)
        {
            return Read().Elements("Rel").Select(e => new SPFRel(this, e))
                .Where(r => (end1UID == null || r.End1UID == end1UID) && (end2UID == null || r.End2UID == end2UID)).ToList();
        }

        public SPFContainer InstantiateContainer(XmlNode containerNode)
        {
            return new SPFContainer(this, XElement.Parse(containerNode.OuterXml));
        }

        private XElement Read()
        {
            CheckLogin();
            return store.Read();
        }

        private void Write(Action<XElement> change)
        {
            CheckLogin();
            store.Write(change);
        }

        private void CheckLogin()
        {
            if (LoginUser == null)
            {
                throw new SPFException("Not signed in to SPF.");
            }
        }

        private IEnumerable<IObject> Objects(XElement root)
        {
            return root.Elements("Object").Select(e => new SPFObject(this, e));
        }

        private static bool IsTrue(IObject user, string propertyName)
        {
            return string.Equals(user.Interfaces["ISPFUser"].Properties[propertyName].ToDisplayString(), "True", StringComparison.OrdinalIgnoreCase);
        }
    }
}
