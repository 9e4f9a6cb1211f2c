// Stand-in for the SPF client's schema types (see SPFSiteStore.cs): objects, their interfaces
// and properties, relationships, and the structured objects of a container.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using SPF.Client.Administration;
using SPF.Client.Schema.Collection;
using SPF.Client.Schema.Interface;
using SPF.Client.Schema.Model;

namespace SPF.Client.Schema.Interface
{
    public interface IObject
    {
        string UID { get; }
        string ClassDefinitionUID { get; }
        string Name { get; set; }
        SPFDateTime LastUpdatedDate { get; }
        InterfaceCollection Interfaces { get; }
        /// <summary>Sets a property's value, adding the interface and property when the object has none.</summary>
        void SetPropertyValue(string interfaceName, string propertyName, string value);
        RelCollection GetEnd1Relationships();
        RelCollection GetEnd2Relationships();
    }

    public interface IInterface
    {
        string Name { get; }
        IObject IObject { get; }
        PropertyCollection Properties { get; }
    }

    public interface IProperty
    {
        string Name { get; }
        string Value { get; }
        string ToDisplayString();
        double ToDouble();
        int ToInteger();
    }

    public interface IRel
    {
        string UID { get; }
        string DefUID { get; }
        IObject End1 { get; }
        IObject End2 { get; }
    }

    /// <summary>A document version; its revision is End1 of its DocumentRevisionVersion relationship.</summary>
    public interface ISPFDocumentVersion : IInterface
    {
        ISPFDocumentRevision GetDocumentRevision();
    }

    /// <summary>A document revision; its master is End1 of its DocumentMasterRevision relationship.</summary>
    public interface ISPFDocumentRevision : IInterface
    {
        string SPFRevState { get; }
        ISPFDocumentMaster GetDocumentMaster();
    }

    public interface ISPFDocumentMaster : IInterface
    {
    }
}

namespace SPF.Client.Schema.Model
{
    public class SPFDateTime
    {
        private readonly DateTime utc;

        public SPFDateTime(DateTime utc)
        {
            this.utc = utc;
        }

        public DateTime LocalDate()
        {
            return utc.ToLocalTime();
        }
    }

    /// <summary>An object read from the store or a container; its element is its own copy.</summary>
    public class SPFObject : IObject
    {
        private readonly SPFSession session;

        public SPFObject(SPFSession session, XElement element)
        {
            this.session = session;
            Element = element;
        }

        public XElement Element { get; private set; }

        public string UID
        {
            get { return (string)Element.Attribute("UID"); }
        }

        public string ClassDefinitionUID
        {
            get { return (string)Element.Attribute("ClassDefUID"); }
        }

        public string Name
        {
            get { return (string)Element.Attribute("Name"); }
            set { Element.SetAttributeValue("Name", value); }
        }

        public SPFDateTime LastUpdatedDate
        {
            get
            {
                var updated = (string)Element.Attribute("LastUpdated");
                return new SPFDateTime(updated == null ? DateTime.MinValue
                    : DateTime.Parse(updated, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal));
            }
        }

        public InterfaceCollection Interfaces
        {
            get { return new InterfaceCollection(this, Element.Elements("Interface").Select(e => SPFInterface.Create(this, e))); }
        }

        public void SetPropertyValue(string interfaceName, string propertyName, string value)
        {
            XElement face = Element.Elements("Interface").FirstOrDefault(e => (string)e.Attribute("Name") == interfaceName);
            if (face == null)
            {
                face = new XElement("Interface", new XAttribute("Name", interfaceName));
                Element.Add(face);
            }
            XElement property = face.Elements("Property").FirstOrDefault(e => (string)e.Attribute("Name") == propertyName);
            if (property == null)
            {
                property = new XElement("Property", new XAttribute("Name", propertyName));
                face.Add(property);
            }
            property.SetAttributeValue("Value", value);
        }

        public RelCollection GetEnd1Relationships()
        {
            return new RelCollection(session.GetRelationships(UID, null));
        }

        public RelCollection GetEnd2Relationships()
        {
            return new RelCollection(session.GetRelationships(null, UID));
        }
    }

    public class SPFInterface : IInterface
    {
        private readonly XElement element;

        public SPFInterface(IObject owner, XElement element)
        {
            IObject = owner;
            this.element = element;
        }

        /// <summary>The interface, typed where the client casts it (documents' versions, revisions and masters).</summary>
        public static SPFInterface Create(IObject owner, XElement element)
        {
            switch ((string)element.Attribute("Name"))
            {
                case "ISPFDocumentVersion":
                    return new SPFDocumentVersion(owner, element);
                case "ISPFDocumentRevision":
                    return new SPFDocumentRevision(owner, element);
                case "ISPFDocumentMaster":
                    return new SPFDocumentMaster(owner, element);
                default:
                    return new SPFInterface(owner, element);
            }
        }

        public string Name
        {
            get { return (string)element.Attribute("Name"); }
        }

        public IObject IObject { get; private set; }

        public PropertyCollection Properties
        {
            get { return new PropertyCollection(element.Elements("Property").Select(e => new SPFProperty((string)e.Attribute("Name"), (string)e.Attribute("Value")))); }
        }

        /// <summary>End1 of this object's relationship of that definition, as the named interface.</summary>
        protected T GetEnd1Interface<T>(string relDefUID, string interfaceName) where T : class
        {
            IObject end1 = IObject.GetEnd2Relationships().GetRels(relDefUID).GetEnd1s().FirstOrDefault();
            return end1 == null ? null : end1.Interfaces[interfaceName] as T;
        }
    }

    public class SPFDocumentVersion : SPFInterface, ISPFDocumentVersion
    {
        public SPFDocumentVersion(IObject owner, XElement element) : base(owner, element) { }

        public ISPFDocumentRevision GetDocumentRevision()
        {
            return GetEnd1Interface<ISPFDocumentRevision>("DocumentRevisionVersion", "ISPFDocumentRevision");
        }
    }

    public class SPFDocumentRevision : SPFInterface, ISPFDocumentRevision
    {
        public SPFDocumentRevision(IObject owner, XElement element) : base(owner, element) { }

        public string SPFRevState
        {
            get { return Properties["SPFRevState"].ToDisplayString(); }
        }

        public ISPFDocumentMaster GetDocumentMaster()
        {
            return GetEnd1Interface<ISPFDocumentMaster>("DocumentMasterRevision", "ISPFDocumentMaster");
        }
    }

    public class SPFDocumentMaster : SPFInterface, ISPFDocumentMaster
    {
        public SPFDocumentMaster(IObject owner, XElement element) : base(owner, element) { }
    }

    public class SPFProperty : IProperty
    {
        public SPFProperty(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; private set; }
        public string Value { get; private set; }

        /// <summary>The value as text; null when the property has none.</summary>
        public string ToDisplayString()
        {
            return Value;
        }

        public double ToDouble()
        {
            return string.IsNullOrEmpty(Value) ? 0.0 : double.Parse(Value, CultureInfo.InvariantCulture);
        }

        public int ToInteger()
        {
            return string.IsNullOrEmpty(Value) ? 0 : int.Parse(Value, CultureInfo.InvariantCulture);
        }

        public override string ToString()
        {
            return Value ?? string.Empty;
        }
    }

    public class SPFRel : IRel
    {
        private readonly SPFSession session;
        private readonly XElement element;

        public SPFRel(SPFSession session, XElement element)
        {
            this.session = session;
            this.element = element;
        }

        public string UID
        {
            get { return (string)element.Attribute("UID"); }
        }

        public string DefUID
        {
            get { return (string)element.Attribute("DefUID"); }
        }

        public string End1UID
        {
            get { return (string)element.Attribute("End1"); }
        }

        public string End2UID
        {
            get { return (string)element.Attribute("End2"); }
        }

        internal SPFSession Session
        {
            get { return session; }
        }

        public IObject End1
        {
            get { return session.GetObjectByUID(End1UID); }
        }

        public IObject End2
        {
            get { return session.GetObjectByUID(End2UID); }
        }
    }

    /// <summary>A product document; its product ID is the object's UID.</summary>
    public class SPFComplexDocument
    {
        private readonly IObject document;

        public SPFComplexDocument(IObject document)
        {
            this.document = document;
        }

        public string ProductID
        {
            get { return document.UID; }
        }
    }
}

namespace SPF.Client.Schema.Collection
{
    public class InterfaceCollection : List<IInterface>
    {
        private readonly IObject owner;

        public InterfaceCollection(IObject owner, IEnumerable<IInterface> interfaces) : base(interfaces)
        {
            this.owner = owner;
        }

        public bool Contains(string name)
        {
            return this.Any(i => i.Name == name);
        }

        /// <summary>The interface of that name; one without properties when the object has none.</summary>
        public IInterface this[string name]
        {
            get { return this.FirstOrDefault(i => i.Name == name) ?? new SPFInterface(owner, new XElement("Interface", new XAttribute("Name", name))); }
        }
    }

    public class PropertyCollection : List<IProperty>
    {
        public PropertyCollection(IEnumerable<IProperty> properties) : base(properties) { }

        public bool Contains(string name)
        {
            return this.Any(p => p.Name == name);
        }

        /// <summary>The property of that name; one without a value when there is none.</summary>
        public IProperty this[string name]
        {
            get { return this.FirstOrDefault(p => p.Name == name) ?? new SPFProperty(name, null); }
        }
    }

    public class RelCollection : List<SPFRel>
    {
        public RelCollection(IEnumerable<SPFRel> rels) : base(rels) { }

        public RelCollection GetRels(string relDefUID)
        {
            return new RelCollection(this.Where(r => r.DefUID == relDefUID));
        }

        public ObjectCollection GetEnd1s()
        {
            return Ends(this.Select(r => r.End1UID));
        }

        public ObjectCollection GetEnd2s()
        {
            return Ends(this.Select(r => r.End2UID));
        }

        /// <summary>The objects of those UIDs that the store holds, read at once.</summary>
        private ObjectCollection Ends(IEnumerable<string> uids)
        {
            return new ObjectCollection(Count == 0 ? Enumerable.Empty<IObject>() : this[0].Session.GetObjectsByUID(uids.ToList()));
        }
    }

    public class ObjectCollection : List<IObject>
    {
        public ObjectCollection(IEnumerable<IObject> objects) : base(objects) { }

        public new ObjectEnumerator GetEnumerator()
        {
            return new ObjectEnumerator(this);
        }
    }

    public class ObjectEnumerator
    {
        private readonly IList<IObject> objects;
        private int index = -1;

        public ObjectEnumerator(IList<IObject> objects)
        {
            this.objects = objects;
        }

        public bool MoveNext()
        {
            return ++index < objects.Count;
        }

        public IObject Value
        {
            get { return objects[index]; }
        }

        public IObject Current
        {
            get { return Value; }
        }
    }

    public class StructuredObjectCollection : List<StructuredObject>
    {
        public StructuredObjectCollection(IEnumerable<StructuredObject> objects) : base(objects) { }
    }
}

namespace SPF.Client.Schema
{
    /// <summary>An object of a container with the objects nested in it.</summary>
    public class StructuredObject
    {
        public StructuredObject(IObject obj, StructuredObjectCollection children)
        {
            IObject = obj;
            Children = children;
        }

        public IObject IObject { get; private set; }
        public StructuredObjectCollection Children { get; private set; }
    }

    /// <summary>A container: Object elements, each holding its Interface elements and its child Objects.</summary>
    public class SPFContainer
    {
        private readonly SPFSession session;
        private readonly XElement element;

        public SPFContainer(SPFSession session, XElement element)
        {
            this.session = session;
            this.element = element;
        }

        public StructuredObjectCollection GetStructure()
        {
            return Structure(element);
        }

        private StructuredObjectCollection Structure(XElement parent)
        {
            return new StructuredObjectCollection(parent.Elements("Object").Select(e =>
                new StructuredObject(new SPFObject(session, new XElement("Object", e.Attributes(), e.Elements("Interface"))), Structure(e))));
        }
    }
}
