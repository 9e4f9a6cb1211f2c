using System;
using System.Collections.Generic;
using RENVATEC.Data;
using RENVATEC.Data.Models;
using RENVATEC.Unity.Attributes;
using RENVATEC.Service.Interfaces;

namespace RENVATEC.Service
{
    [IoC(IocBehavior.Enable, Lifetime = IocLifetime.PerSession)]
    public class EdgeClientService : IMMSEdgeClientService
    {
        public bool enabled { get; set; }
        public string bindingType { get; set; }
        public string serverName { get; set; }
        public string portNumber { get; set; }
        public string siteName { get; set; }
        public void connect()
        {
            throw new NotImplementedException();
        }

        public List<PulseSensor> GetSensorStates(List<PulseSensor> sensors)
        {
            throw new NotImplementedException();
        }

    }
}
