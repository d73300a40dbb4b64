using System.CodeDom.Compiler;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelnoLin.UploadSvc;

[GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
[ServiceContractAttribute(Namespace = "https://eBenefits.nssi.bg/ePCWSUploadDataOnline", ConfigurationName = "ePCUploadDataOnlineSoap")]
public interface ePCUploadDataOnlineSoap
{
	[OperationContractAttribute(Action = "https://eBenefits.nssi.bg/ePCWSUploadDataOnline/ePCTestXMLDataNew", ReplyAction = "*")]
	ePCTestXMLDataNewResponse ePCTestXMLDataNew(ePCTestXMLDataNewRequest request);

	[OperationContractAttribute(Action = "https://eBenefits.nssi.bg/ePCWSUploadDataOnline/ePCTestXMLDataNew", ReplyAction = "*")]
	Task<ePCTestXMLDataNewResponse> ePCTestXMLDataNewAsync(ePCTestXMLDataNewRequest request);

	[OperationContractAttribute(Action = "https://eBenefits.nssi.bg/ePCWSUploadDataOnline/ePCTestXMLData", ReplyAction = "*")]
	ePCTestXMLDataResponse ePCTestXMLData(ePCTestXMLDataRequest request);

	[OperationContractAttribute(Action = "https://eBenefits.nssi.bg/ePCWSUploadDataOnline/ePCTestXMLData", ReplyAction = "*")]
	Task<ePCTestXMLDataResponse> ePCTestXMLDataAsync(ePCTestXMLDataRequest request);

	[OperationContractAttribute(Action = "https://eBenefits.nssi.bg/ePCWSUploadDataOnline/ePCLoadSaveXMLNew", ReplyAction = "*")]
	ePCLoadSaveXMLNewResponse ePCLoadSaveXMLNew(ePCLoadSaveXMLNewRequest request);

	[OperationContractAttribute(Action = "https://eBenefits.nssi.bg/ePCWSUploadDataOnline/ePCLoadSaveXMLNew", ReplyAction = "*")]
	Task<ePCLoadSaveXMLNewResponse> ePCLoadSaveXMLNewAsync(ePCLoadSaveXMLNewRequest request);

	[OperationContractAttribute(Action = "https://eBenefits.nssi.bg/ePCWSUploadDataOnline/ePCLoadSaveXML", ReplyAction = "*")]
	ePCLoadSaveXMLResponse ePCLoadSaveXML(ePCLoadSaveXMLRequest request);

	[OperationContractAttribute(Action = "https://eBenefits.nssi.bg/ePCWSUploadDataOnline/ePCLoadSaveXML", ReplyAction = "*")]
	Task<ePCLoadSaveXMLResponse> ePCLoadSaveXMLAsync(ePCLoadSaveXMLRequest request);
}
