using System;
using System.Collections.Generic;
using RENVATEC.Data;
using RENVATEC.Data.Models;
using RENVATEC.Unity.Attributes;
using RENVATEC.Service.Interfaces;

namespace QDAS
{
    [IoC(IocBehavior.Enable, Lifetime = IocLifetime.PerSession)]
    public class QDASService : IQDASService
    {
        public bool QDASEnabled { get; set; }
        public void Disconnect()
        {
        }

        public IDictionary<string, QDASPart> GetAllParts()
        {
            throw new NotImplementedException();
        }

        public IDictionary<string, QDASCharacteristic> GetCharacteristicsWithStatus(string revisionUID)
        {
            throw new NotImplementedException();
        }

        public List<QDASChartType> GetChartTypes()
        {
            throw new NotImplementedException();
        }

        public string GetChart(QDASChartRequest chartRequest)
        {
            throw new NotImplementedException();
        }

        public string getSessionState()
        {
            throw new NotImplementedException();
        }

        public bool CheckoutLicense(RENVATECLicType licType)
        {
            throw new NotImplementedException();
        }

        public void CheckinLicense(RENVATECLicType licType)
        {
            throw new NotImplementedException();
        }

        public int CheckLicenseCount(RENVATECLicType licType)
        {
            throw new NotImplementedException();
        }

    }
}
