namespace Service.RENVATECEdgeClient.BriveFenBrokerService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="BriveFenBrokerService.IBriveFenBrokerService")]
    public interface IBriveFenBrokerService {

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBriveFenBrokerService/getSensorSettings", ReplyAction="http://tempuri.org/IBriveFenBrokerService/getSensorSettingsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Service.RENVATECEdgeClient.BriveFenBrokerService.UnknownDSFault), Action="http://tempuri.org/IBriveFenBrokerService/getSensorSettingsUnknownDSFaultFault", Name="UnknownDSFault", Namespace="http://schemas.datacontract.org/2004/07/BriveFenBrokerFaults")]
        System.Collections.Generic.List<SensorSettings> getSensorSettings(System.Collections.Generic.List<System.Guid> sensorGuids);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBriveFenBrokerService/getSensorSettings", ReplyAction="http://tempuri.org/IBriveFenBrokerService/getSensorSettingsResponse")]
        System.Threading.Tasks.Task<System.Collections.Generic.List<SensorSettings>> getSensorSettingsAsync(System.Collections.Generic.List<System.Guid> sensorGuids);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBriveFenBrokerService/getSensorStates", ReplyAction="http://tempuri.org/IBriveFenBrokerService/getSensorStatesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Service.RENVATECEdgeClient.BriveFenBrokerService.UnknownDSFault), Action="http://tempuri.org/IBriveFenBrokerService/getSensorStatesUnknownDSFaultFault", Name="UnknownDSFault", Namespace="http://schemas.datacontract.org/2004/07/BriveFenBrokerFaults")]
        System.Collections.Generic.List<SensorState> getSensorStates(System.Collections.Generic.List<System.Guid> sensorGuids);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBriveFenBrokerService/getSensorStates", ReplyAction="http://tempuri.org/IBriveFenBrokerService/getSensorStatesResponse")]
        System.Threading.Tasks.Task<System.Collections.Generic.List<SensorState>> getSensorStatesAsync(System.Collections.Generic.List<System.Guid> sensorGuids);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBriveFenBrokerService/getEventData", ReplyAction="http://tempuri.org/IBriveFenBrokerService/getEventDataResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Service.RENVATECEdgeClient.BriveFenBrokerService.UnknownDSFault), Action="http://tempuri.org/IBriveFenBrokerService/getEventDataUnknownDSFaultFault", Name="UnknownDSFault", Namespace="http://schemas.datacontract.org/2004/07/BriveFenBrokerFaults")]
        System.Collections.Generic.List<RENVATECPulseEvent> getEventData(string hubID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBriveFenBrokerService/getEventData", ReplyAction="http://tempuri.org/IBriveFenBrokerService/getEventDataResponse")]
        System.Threading.Tasks.Task<System.Collections.Generic.List<RENVATECPulseEvent>> getEventDataAsync(string hubID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBriveFenBrokerService/getVersion", ReplyAction="http://tempuri.org/IBriveFenBrokerService/getVersionResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Service.RENVATECEdgeClient.BriveFenBrokerService.UnknownDSFault), Action="http://tempuri.org/IBriveFenBrokerService/getVersionUnknownDSFaultFault", Name="UnknownDSFault", Namespace="http://schemas.datacontract.org/2004/07/BriveFenBrokerFaults")]
        RENVATECPulseVersion getVersion();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBriveFenBrokerService/getVersion", ReplyAction="http://tempuri.org/IBriveFenBrokerService/getVersionResponse")]
        System.Threading.Tasks.Task<RENVATECPulseVersion> getVersionAsync();
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class BriveFenBrokerServiceClient : System.ServiceModel.ClientBase<IBriveFenBrokerService>, IBriveFenBrokerService {
        
        public BriveFenBrokerServiceClient() {
        }
        
        public BriveFenBrokerServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public BriveFenBrokerServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public BriveFenBrokerServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public BriveFenBrokerServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public System.Collections.Generic.List<SensorSettings> getSensorSettings(System.Collections.Generic.List<System.Guid> sensorGuids) {
            return base.Channel.getSensorSettings(sensorGuids);
        }
        
        public System.Threading.Tasks.Task<System.Collections.Generic.List<SensorSettings>> getSensorSettingsAsync(System.Collections.Generic.List<System.Guid> sensorGuids) {
            return base.Channel.getSensorSettingsAsync(sensorGuids);
        }
        
        public System.Collections.Generic.List<SensorState> getSensorStates(System.Collections.Generic.List<System.Guid> sensorGuids) {
            return base.Channel.getSensorStates(sensorGuids);
        }
        
        public System.Threading.Tasks.Task<System.Collections.Generic.List<SensorState>> getSensorStatesAsync(System.Collections.Generic.List<System.Guid> sensorGuids) {
            return base.Channel.getSensorStatesAsync(sensorGuids);
        }
        
        public System.Collections.Generic.List<RENVATECPulseEvent> getEventData(string hubID) {
            return base.Channel.getEventData(hubID);
        }
        
        public System.Threading.Tasks.Task<System.Collections.Generic.List<RENVATECPulseEvent>> getEventDataAsync(string hubID) {
            return base.Channel.getEventDataAsync(hubID);
        }
        
        public RENVATECPulseVersion getVersion() {
            return base.Channel.getVersion();
        }
        
        public System.Threading.Tasks.Task<RENVATECPulseVersion> getVersionAsync() {
            return base.Channel.getVersionAsync();
        }
    }
}
