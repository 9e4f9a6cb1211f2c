using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using RENVATEC.Data.Models;
using SPF.Client.Administration;
using SPF.Client.Schema.Interface;
using SPF.Client.Schema.Model;

namespace RENVATEC.Data.SPFHelper
{
    /// <summary>
    /// Reads products, revisions, colour maps and hubs from the signed-in SPF session in the shape
    /// PartRepositorySPF reads: most members leave their answer in ServerResponse. In the store, a
    /// product (an SPFDesignDocMaster with IMMSExternalProduct that no other holds) holds its parts and
    /// sub-assemblies (SPFDesignDocMaster) by RENVATECProductStructure; a part's revisions and their
    /// versions hang on it by DocumentMasterRevision and DocumentRevisionVersion; what a version
    /// holds (CAD document versions, CAD files, myVR views, inspection plans or programs, features,
    /// dimensions) hangs on it, level by level, by RENVATECDocumentContent.
    /// </summary>
    public class ServerConnect
    {
        private const string StructureRel = "RENVATECProductStructure";
        private const string ContentRel = "RENVATECDocumentContent";
        private const string ColorMapRel = "RENVATECPartRevisionColorMap";
        private const string ColorMapDateFormat = "yyyy/MM/dd-HH:mm:ss:fff";
        private const string MachineHubRel = "RENVATECMachinePulseHub";
        private const string HubSensorRel = "RENVATECPulseHubSensor";

        public ServerConnect(SPFSession spfSession)
        {
            SPFSession = spfSession;
        }

        public SPFSession SPFSession { get; private set; }

        public XmlDocument ServerResponse { get; private set; }

        /// <summary>A Product element (Name, ID) per product root.</summary>
        public void GetDefaultProducts()
        {
            var parts = new HashSet<string>(SPFSession.GetRelationships(null, null).Where(r => r.DefUID == StructureRel).Select(r => r.End2UID));
            Answer(new XElement("Products", SPFSession.QueryObjects("SPFDesignDocMaster")
                .Where(o => o.Interfaces.Contains("IMMSExternalProduct") && !parts.Contains(o.UID))
                .Select(o => new XElement("Product", new XAttribute("Name", o.Name), new XAttribute("ID", o.UID)))));
        }

        /// <summary>A Container of the product with its parts and sub-assemblies (empty for an unknown product).</summary>
        public void GetProductAssembly(string productID)
        {
            IObject product = SPFSession.GetObjectByUID(productID);
            Answer(new XElement("Response", new XElement("Container", product == null ? null : Structure(product, StructureRel))));
        }

        /// <summary>A Container of the part's versions (none for an unknown part), each with what it holds, and the file server's ViewURL.</summary>
        public void GetPartInfoForProductView(string productID)
        {
            IObject part = SPFSession.GetObjectByUID(productID);
            var versions = part == null ? new List<IObject>() : part.GetEnd1Relationships().GetRels("DocumentMasterRevision").GetEnd2s()
                .SelectMany(r => r.GetEnd1Relationships().GetRels("DocumentRevisionVersion").GetEnd2s());
            Answer(new XElement("Response", new XElement("Container", versions.Select(v => Structure(v, ContentRel))),
                new XElement("ViewURL", "http://" + RENVATECApplication.CombineUrl(new[]
                {
                    ConfigurationManager.AppSettings["FileServerName"], ConfigurationManager.AppSettings["FileSiteName"]
                }) + "/")));
        }

        /// <summary>The MMSmyVRView objects the part's revision of that number holds.</summary>
        public void GetmyVRViewData(string productID, string revisionNumber)
        {
            IObject revision = SPFSession.GetObjectByUID(productID).GetEnd1Relationships().GetRels("DocumentMasterRevision").GetEnd2s()
                .FirstOrDefault(r => r.Interfaces["IMMSExternalProductRevision"].Properties["ProductRevisionRevision"].ToDisplayString() == revisionNumber);
            Answer(new XElement("MMSmyVRViews", revision == null ? null : revision.GetEnd1Relationships().GetRels(ContentRel).GetEnd2s()
                .Where(v => v.ClassDefinitionUID == "MMSmyVRView")
                .Select(v => new XElement("MMSmyVRView", new XElement("IMMSmyVRView", new XAttribute("MMSmyVRViewRemoteFileName",
                    v.Interfaces["IMMSmyVRView"].Properties["MMSmyVRViewRemoteFileName"].ToDisplayString() ?? string.Empty))))));
        }

        /// <summary>An element per revision: its part's Name, a Revision (UID, Number) and the Product chain above the part, outermost first.</summary>
        public XmlNode GetPartsInfoWithRevisionUIDs(List<string> revisionUIDs)
        {
            var parts = new XElement("Parts");
            foreach (IObject revision in revisionUIDs.Select(SPFSession.GetObjectByUID).Where(r => r != null))
            {
                IObject part = revision.GetEnd2Relationships().GetRels("DocumentMasterRevision").GetEnd1s().FirstOrDefault();
                if (part == null)
                {
                    continue;
                }
                XElement chain = null;
                for (IObject parent = Parent(part); parent != null; parent = Parent(parent))
                {
                    chain = new XElement("Product", new XAttribute("Name", parent.Name), chain);
                }
                parts.Add(new XElement("Part", new XAttribute("Name", part.Name),
                    new XElement("Revision", new XAttribute("UID", revision.UID),
                        new XAttribute("Number", revision.Interfaces["IMMSExternalProductRevision"].Properties["ProductRevisionRevision"].ToDisplayString() ?? string.Empty)),
                    chain));
            }
            Answer(parts);
            return ServerResponse.DocumentElement;
        }

        /// <summary>The colour map (a RENVATECColorMap object named by its id).</summary>
        public IObject GetColorMapCriteria(string colorMapId)
        {
            return SPFSession.QueryObjects("RENVATECColorMap").FirstOrDefault(c => c.Name == colorMapId);
        }

        /// <summary>Creates the colour map object (no property for a missing value) and relates its part revision to it.</summary>
        public void SetColorMap(ColorMapCriteria colorMapCriteria)
        {
            IObject revision = SPFSession.GetObjectByUID(colorMapCriteria.revisionId) ?? throw new InvalidOperationException("No revision " + colorMapCriteria.revisionId);
            IObject colorMap = SPFSession.CreateObject("RENVATECColorMap", colorMapCriteria.colorMapId);
            Action<string, object> set = (name, value) =>
            {
                if (value != null)
                {
                    colorMap.SetPropertyValue("IMMSColorMap", name, Convert.ToString(value, CultureInfo.InvariantCulture));
                }
            };
            set("RENVATECColorMapType", colorMapCriteria.colorMapType);
            set("RENVATECColorMapNumberCycles", colorMapCriteria.numberCycles);
            set("RENVATECColorCyclesPerSecond", colorMapCriteria.cyclesPerSecond);
            set("RENVATECColorMapStartDate", ColorMapDate(colorMapCriteria.startDate));
            set("RENVATECColorMapEndDate", ColorMapDate(colorMapCriteria.endDate));
            set("RENVATECColorMapNegativeLowerValue", colorMapCriteria.negativeLowerValue);
            set("RENVATECColorMapPositiveLowerValue", colorMapCriteria.positiveLowerValue);
            set("RENVATECColorMapNegativeStepCount", colorMapCriteria.negativeStepCount);
            set("RENVATECColorMapPositiveStepCount", colorMapCriteria.positiveStepCount);
            set("RENVATECColorMapWebCamState", new XElement("WebCameraState",
                new XAttribute("pX", colorMapCriteria.positionX), new XAttribute("pY", colorMapCriteria.positionY), new XAttribute("pZ", colorMapCriteria.positionZ),
                new XAttribute("tX", colorMapCriteria.targetX), new XAttribute("tY", colorMapCriteria.targetY), new XAttribute("tZ", colorMapCriteria.targetZ),
                new XAttribute("oW", colorMapCriteria.orientationW), new XAttribute("oX", colorMapCriteria.orientationX),
                new XAttribute("oY", colorMapCriteria.orientationY), new XAttribute("oZ", colorMapCriteria.orientationZ)).ToString(SaveOptions.DisableFormatting));
            SPFSession.Commit(colorMap);
            SPFSession.CreateRelationship(ColorMapRel, revision, colorMap);
        }

        /// <summary>The factory's machines, each with its hubs (RENVATECMachinePulseHub).</summary>
        public IList<PulseMachine> GetHubSensorsForFactory(string factoryUID)
        {
            return SPFSession.GetObjectByUID(factoryUID).GetEnd1Relationships().GetRels("RENVATECFactoryMachine").GetEnd2s()
                .Select(m => new PulseMachine { UID = m.UID, Name = m.Name, PulseHubs = Hubs(m) }).ToList();
        }

        /// <summary>The machine's hubs become these; a hub the store lacks is added with its sensors.</summary>
        public void SetMachineHubData(string machineUID, IList<PulseHub> hubs)
        {
            IObject machine = SPFSession.GetObjectByUID(machineUID);
            foreach (var rel in machine.GetEnd1Relationships().GetRels(MachineHubRel))
            {
                SPFSession.DeleteRelationship(rel);
            }
            foreach (PulseHub hub in hubs)
            {
                IObject hubObject = SPFSession.QueryObjects("RENVATECPulseHub").FirstOrDefault(h => Property(h, "IMMSPulseHub", "HubUID") == hub.UID);
                if (hubObject == null)
                {
                    hubObject = SPFSession.CreateObject("RENVATECPulseHub", hub.Name);
                    hubObject.SetPropertyValue("IMMSPulseHub", "HubUID", hub.UID);
                    SPFSession.Commit(hubObject);
                    foreach (PulseSensor sensor in hub.PulseSensors ?? new List<PulseSensor>())
                    {
                        IObject sensorObject = SPFSession.CreateObject("RENVATECPulseSensor", sensor.Name);
                        sensorObject.SetPropertyValue("IMMSPulseSensor", "SensorUID", sensor.UID);
                        sensorObject.SetPropertyValue("IMMSPulseSensor", "SensorType", sensor.SensorType);
                        sensorObject.SetPropertyValue("IMMSPulseSensor", "IsSelected", sensor.IsSelected.ToString());
                        SPFSession.Commit(sensorObject);
                        SPFSession.CreateRelationship(HubSensorRel, hubObject, sensorObject);
                    }
                }
                SPFSession.CreateRelationship(MachineHubRel, machine, hubObject);
            }
        }

        /// <summary>The hubs some machine has.</summary>
        public IList<PulseHub> GetAllAssignedHubs()
        {
            return SPFSession.GetRelationships(null, null).Where(r => r.DefUID == MachineHubRel).Select(r => r.End2UID).Distinct()
                .Select(uid => ToHub(SPFSession.GetObjectByUID(uid))).ToList();
        }

        private static IList<PulseHub> Hubs(IObject machine)
        {
            return machine.GetEnd1Relationships().GetRels(MachineHubRel).GetEnd2s().Select(ToHub).ToList();
        }

        /// <summary>A RENVATECPulseHub object (IMMSPulseHub.HubUID) with its RENVATECPulseSensor objects (IMMSPulseSensor: SensorUID, SensorType, IsSelected).</summary>
        private static PulseHub ToHub(IObject hub)
        {
            return new PulseHub
            {
                UID = Property(hub, "IMMSPulseHub", "HubUID"),
                Name = hub.Name,
                PulseSensors = hub.GetEnd1Relationships().GetRels(HubSensorRel).GetEnd2s().Select(s => new PulseSensor
                {
                    UID = Property(s, "IMMSPulseSensor", "SensorUID"),
                    Name = s.Name,
                    SensorType = Property(s, "IMMSPulseSensor", "SensorType"),
                    IsSelected = string.Equals(Property(s, "IMMSPulseSensor", "IsSelected"), "True", StringComparison.OrdinalIgnoreCase)
                }).ToList()
            };
        }

        private static string Property(IObject obj, string interfaceName, string propertyName)
        {
            return obj.Interfaces[interfaceName].Properties[propertyName].ToDisplayString();
        }

        private void Answer(XElement answer)
        {
            ServerResponse = new XmlDocument { XmlResolver = null };
            ServerResponse.LoadXml(answer.ToString());
        }

        /// <summary>The object as a container Object element, with the objects it holds by that relationship nested in it.</summary>
        private static XElement Structure(IObject obj, string relDef)
        {
            var element = new XElement(((SPFObject)obj).Element);
            element.Elements("Object").Remove();
            element.Add(obj.GetEnd1Relationships().GetRels(relDef).GetEnd2s().Select(child => Structure(child, relDef)));
            return element;
        }

        private static IObject Parent(IObject obj)
        {
            return obj.GetEnd2Relationships().GetRels(StructureRel).GetEnd1s().FirstOrDefault();
        }

        /// <summary>A criteria date in the store's form, yyyy/MM/dd-HH:mm:ss:fff (none stays none).</summary>
        private static string ColorMapDate(string date)
        {
            return string.IsNullOrEmpty(date) ? null
                : DateTime.Parse(date, CultureInfo.InvariantCulture).ToString(ColorMapDateFormat, CultureInfo.InvariantCulture);
        }
    }
}
