using System;
using System.Xml.Serialization;
namespace QUARONIX.Components.proxy {
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ServiceModel.ServiceContractAttribute(ConfigurationName="proxy.IFogBugz")]
	public interface IFogBugz {
		
		[System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IFogBugz/SubmitCase", ReplyAction="http://tempuri.org/IFogBugz/SubmitCaseResponse")]
		string SubmitCase(bool isBug, string project, string area, string title, string details, string customerEmail);
		
		[System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IFogBugz/UploadFile", ReplyAction="http://tempuri.org/IFogBugz/UploadFileResponse")]
		bool UploadFile(string caseId, string filename, byte[] file);
	}
}
