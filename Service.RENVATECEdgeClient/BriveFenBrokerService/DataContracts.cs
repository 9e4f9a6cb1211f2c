namespace Service.RENVATECEdgeClient.BriveFenBrokerService {
    using System.Runtime.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SensorSettings", Namespace="http://schemas.datacontract.org/2004/07/BriveFenBroker")]
    public partial class SensorSettings : object {

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid SensorGuid { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SensorState", Namespace="http://schemas.datacontract.org/2004/07/BriveFenBroker")]
    public partial class SensorState : object {

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid SensorGuid { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int State { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="RENVATECPulseEvent", Namespace="http://schemas.datacontract.org/2004/07/BriveFenBroker")]
    public partial class RENVATECPulseEvent : object {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="RENVATECPulseVersion", Namespace="http://schemas.datacontract.org/2004/07/BriveFenBroker")]
    public partial class RENVATECPulseVersion : object {

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Version { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="UnknownDSFault", Namespace="http://schemas.datacontract.org/2004/07/BriveFenBrokerFaults")]
    public partial class UnknownDSFault : object {
    }
}
