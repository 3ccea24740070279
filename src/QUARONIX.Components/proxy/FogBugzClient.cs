namespace QUARONIX.Components.proxy {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class FogBugzClient : System.ServiceModel.ClientBase<IFogBugz>, IFogBugz {

        public FogBugzClient() {
        }

        public FogBugzClient(string endpointConfigurationName) :
            base(endpointConfigurationName) {
        }

        public FogBugzClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }

        public FogBugzClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }

        public FogBugzClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        public string SubmitCase(bool isBug, string project, string area, string title, string details, string customerEmail) {
            return base.Channel.SubmitCase(isBug, project, area, title, details, customerEmail);
        }

        public bool UploadFile(string caseId, string filename, byte[] file) {
            return base.Channel.UploadFile(caseId, filename, file);
        }
    }
}
