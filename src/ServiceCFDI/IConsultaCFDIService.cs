namespace Model.ServiceCFDI {
    using System.Configuration;
    using System.ServiceModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="Model.ServiceCFDI.IConsultaCFDIService")]
    public interface IConsultaCFDIService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConsultaCFDIService/Consulta", ReplyAction="http://tempuri.org/IConsultaCFDIService/ConsultaResponse")]
        Model.ServiceCFDI.Acuse Consulta(string expresionImpresa);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConsultaCFDIService/Consulta", ReplyAction="http://tempuri.org/IConsultaCFDIService/ConsultaResponse")]
        System.Threading.Tasks.Task<Model.ServiceCFDI.Acuse> ConsultaAsync(string expresionImpresa);
    }
    
    /// <summary>
    /// .NET's WCF client reads no endpoints from a config file: the endpoint's binding is made
    /// here, and its address is the app setting named after the endpoint.
    /// </summary>
    public partial class ConsultaCFDIServiceClient {
        
        private static System.ServiceModel.Channels.Binding GetBindingForEndpoint(string endpointConfigurationName) {
            string address = ConfigurationManager.AppSettings[endpointConfigurationName] ?? "";
            BasicHttpBinding binding = address.StartsWith("https:", System.StringComparison.OrdinalIgnoreCase)
                ? new BasicHttpBinding(BasicHttpSecurityMode.Transport)
                : new BasicHttpBinding();
            return binding;
        }
        
        private static EndpointAddress GetEndpointAddress(string endpointConfigurationName) {
            return new EndpointAddress(ConfigurationManager.AppSettings[endpointConfigurationName]);
        }
    }
}
