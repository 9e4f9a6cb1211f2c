using System.Collections.Generic;
using System.ServiceModel;
using RENVATEC.Data.Models;

namespace QDAS
{
    /// <summary>The QDAS web service (endpoint IQdas_Web_ServicePort): parts, characteristics and charts of a session.</summary>
    [ServiceContract]
    public interface IQdas_Web_Service
    {
        [OperationContract]
        int Connect();

        [OperationContract]
        string GetSessionState(int sessionId);

        [OperationContract]
        void Disconnect(int sessionId);

        [OperationContract]
        List<QDASPart> GetParts(int sessionId);

        [OperationContract]
        List<QDASCharacteristic> GetCharacteristics(int sessionId, string partNumber);

        [OperationContract]
        List<QDASChartType> GetChartTypes(int sessionId);

        /// <summary>The chart of that type for the characteristic, as JSON.</summary>
        [OperationContract]
        string GetChart(int sessionId, int charId, int chartType);
    }

    /// <summary>The licence server (endpoint LicenseServer).</summary>
    [ServiceContract]
    public interface ILicenseService
    {
        [OperationContract]
        bool Checkout(string licType);

        [OperationContract]
        void Checkin(string licType);

        [OperationContract]
        int GetLicenseCount(string licType);
    }
}
