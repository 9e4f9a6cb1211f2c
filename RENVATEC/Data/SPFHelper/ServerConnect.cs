using System;
using System.Collections.Generic;
using System.Xml;
using RENVATEC.Data.Models;
using SPF.Client.Administration;
using SPF.Client.Schema.Interface;

namespace RENVATEC.Data.SPFHelper
{
    /// <summary>
    /// Reads products, revisions, colour maps and hubs from the signed-in SPF session in the shape
    /// PartRepositorySPF reads: most members leave their answer in ServerResponse.
    /// </summary>
    public class ServerConnect
    {
        public ServerConnect(SPFSession spfSession)
        {
            SPFSession = spfSession;
        }

        public SPFSession SPFSession { get; private set; }

        public XmlDocument ServerResponse { get; private set; }

        public void GetDefaultProducts()
        {
            throw new NotImplementedException();
        }

        public void GetProductAssembly(string productID)
        {
            throw new NotImplementedException();
        }

        public void GetPartInfoForProductView(string productID)
        {
            throw new NotImplementedException();
        }

        public void GetmyVRViewData(string productID, string revisionNumber)
        {
            throw new NotImplementedException();
        }

        public XmlNode GetPartsInfoWithRevisionUIDs(List<string> revisionUIDs)
        {
            throw new NotImplementedException();
        }

        public IObject GetColorMapCriteria(string colorMapId)
        {
            throw new NotImplementedException();
        }

        public void SetColorMap(ColorMapCriteria colorMapCriteria)
        {
            throw new NotImplementedException();
        }

        public IList<PulseMachine> GetHubSensorsForFactory(string factoryUID)
        {
            throw new NotImplementedException();
        }

        public void SetMachineHubData(string machineUID, IList<PulseHub> hubs)
        {
            throw new NotImplementedException();
        }

        public IList<PulseHub> GetAllAssignedHubs()
        {
            throw new NotImplementedException();
        }
    }
}
