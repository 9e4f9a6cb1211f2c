using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using RENVATEC.Data.Models;
using RENVATEC.Service.Interfaces;
using RENVATEC.Unity.Attributes;
using Service.RENVATECEdgeClient.BriveFenBrokerService;

namespace RENVATEC.Service
{
    /// <summary>
    /// The session's client of the sensor broker (Service.RENVATECEdgeClient's
    /// BriveFenBrokerServiceClient) at http://serverName:portNumber/siteName, over the binding
    /// bindingType names (basic or wsHttp).
    /// </summary>
    [IoC(IocBehavior.Enable, Lifetime = IocLifetime.PerSession)]
    public class EdgeClientService : IMMSEdgeClientService
    {
        private BriveFenBrokerServiceClient client;

        public bool enabled { get; set; }
        public string bindingType { get; set; }
        public string serverName { get; set; }
        public string portNumber { get; set; }
        public string siteName { get; set; }

        /// <summary>Connects, asking the broker its version; fails while the broker can't be reached.</summary>
        public void connect()
        {
            client = null;
            if (!enabled)
            {
                return;
            }
            System.ServiceModel.Channels.Binding binding = bindingType == "wsHttp" ? (System.ServiceModel.Channels.Binding)new WSHttpBinding() : new BasicHttpBinding();
            var broker = new BriveFenBrokerServiceClient(binding, new EndpointAddress("http://" + serverName + ":" + portNumber + "/" + siteName));
            broker.getVersion();
            client = broker;
        }

        /// <summary>The sensors with the broker's current state; one the broker doesn't know, or without a broker, is offline.</summary>
        public List<PulseSensor> GetSensorStates(List<PulseSensor> sensors)
        {
            if (sensors == null || sensors.Count == 0)
            {
                return sensors;
            }
            List<SensorState> states = client == null ? new List<SensorState>() : client.getSensorStates(sensors.Select(s => Guid.Parse(s.UID)).ToList());
            foreach (PulseSensor sensor in sensors)
            {
                SensorState state = states.FirstOrDefault(s => s.SensorGuid == Guid.Parse(sensor.UID));
                sensor.State = state == null ? PulseSensor.Offline : state.State;
            }
            return sensors;
        }
    }
}
