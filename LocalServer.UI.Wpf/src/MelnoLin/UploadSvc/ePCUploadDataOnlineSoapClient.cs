#pragma warning disable
namespace MelnoLin.UploadSvc
{
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System.Xml.Schema;
    using System.ComponentModel;
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class ePCUploadDataOnlineSoapClient : System.ServiceModel.ClientBase<MelnoLin.UploadSvc.ePCUploadDataOnlineSoap>, MelnoLin.UploadSvc.ePCUploadDataOnlineSoap {
        
        public ePCUploadDataOnlineSoapClient()  {
        }
        
        public ePCUploadDataOnlineSoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public ePCUploadDataOnlineSoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }

        public ePCUploadDataOnlineSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ePCUploadDataOnlineSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        MelnoLin.UploadSvc.ePCTestXMLDataNewResponse MelnoLin.UploadSvc.ePCUploadDataOnlineSoap.ePCTestXMLDataNew(MelnoLin.UploadSvc.ePCTestXMLDataNewRequest request) {
            return base.Channel.ePCTestXMLDataNew(request);
        }
        
        public string ePCTestXMLDataNew(string inXML) {
            MelnoLin.UploadSvc.ePCTestXMLDataNewRequest inValue = new MelnoLin.UploadSvc.ePCTestXMLDataNewRequest();
            inValue.Body = new MelnoLin.UploadSvc.ePCTestXMLDataNewRequestBody();
            inValue.Body.inXML = inXML;
            MelnoLin.UploadSvc.ePCTestXMLDataNewResponse retVal = ((MelnoLin.UploadSvc.ePCUploadDataOnlineSoap)(this)).ePCTestXMLDataNew(inValue);
            return retVal.Body.ePCTestXMLDataNewResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<MelnoLin.UploadSvc.ePCTestXMLDataNewResponse> MelnoLin.UploadSvc.ePCUploadDataOnlineSoap.ePCTestXMLDataNewAsync(MelnoLin.UploadSvc.ePCTestXMLDataNewRequest request) {
            return base.Channel.ePCTestXMLDataNewAsync(request);
        }
        
        public System.Threading.Tasks.Task<MelnoLin.UploadSvc.ePCTestXMLDataNewResponse> ePCTestXMLDataNewAsync(string inXML) {
            MelnoLin.UploadSvc.ePCTestXMLDataNewRequest inValue = new MelnoLin.UploadSvc.ePCTestXMLDataNewRequest();
            inValue.Body = new MelnoLin.UploadSvc.ePCTestXMLDataNewRequestBody();
            inValue.Body.inXML = inXML;
            return ((MelnoLin.UploadSvc.ePCUploadDataOnlineSoap)(this)).ePCTestXMLDataNewAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        MelnoLin.UploadSvc.ePCTestXMLDataResponse MelnoLin.UploadSvc.ePCUploadDataOnlineSoap.ePCTestXMLData(MelnoLin.UploadSvc.ePCTestXMLDataRequest request) {
            return base.Channel.ePCTestXMLData(request);
        }
        
        public string ePCTestXMLData(string inXML) {
            MelnoLin.UploadSvc.ePCTestXMLDataRequest inValue = new MelnoLin.UploadSvc.ePCTestXMLDataRequest();
            inValue.Body = new MelnoLin.UploadSvc.ePCTestXMLDataRequestBody();
            inValue.Body.inXML = inXML;
            MelnoLin.UploadSvc.ePCTestXMLDataResponse retVal = ((MelnoLin.UploadSvc.ePCUploadDataOnlineSoap)(this)).ePCTestXMLData(inValue);
            return retVal.Body.ePCTestXMLDataResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<MelnoLin.UploadSvc.ePCTestXMLDataResponse> MelnoLin.UploadSvc.ePCUploadDataOnlineSoap.ePCTestXMLDataAsync(MelnoLin.UploadSvc.ePCTestXMLDataRequest request) {
            return base.Channel.ePCTestXMLDataAsync(request);
        }
        
        public System.Threading.Tasks.Task<MelnoLin.UploadSvc.ePCTestXMLDataResponse> ePCTestXMLDataAsync(string inXML) {
            MelnoLin.UploadSvc.ePCTestXMLDataRequest inValue = new MelnoLin.UploadSvc.ePCTestXMLDataRequest();
            inValue.Body = new MelnoLin.UploadSvc.ePCTestXMLDataRequestBody();
            inValue.Body.inXML = inXML;
            return ((MelnoLin.UploadSvc.ePCUploadDataOnlineSoap)(this)).ePCTestXMLDataAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        MelnoLin.UploadSvc.ePCLoadSaveXMLNewResponse MelnoLin.UploadSvc.ePCUploadDataOnlineSoap.ePCLoadSaveXMLNew(MelnoLin.UploadSvc.ePCLoadSaveXMLNewRequest request) {
            return base.Channel.ePCLoadSaveXMLNew(request);
        }
        
        public string ePCLoadSaveXMLNew(string inXML) {
            MelnoLin.UploadSvc.ePCLoadSaveXMLNewRequest inValue = new MelnoLin.UploadSvc.ePCLoadSaveXMLNewRequest();
            inValue.Body = new MelnoLin.UploadSvc.ePCLoadSaveXMLNewRequestBody();
            inValue.Body.inXML = inXML;
            MelnoLin.UploadSvc.ePCLoadSaveXMLNewResponse retVal = ((MelnoLin.UploadSvc.ePCUploadDataOnlineSoap)(this)).ePCLoadSaveXMLNew(inValue);
            return retVal.Body.ePCLoadSaveXMLNewResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<MelnoLin.UploadSvc.ePCLoadSaveXMLNewResponse> MelnoLin.UploadSvc.ePCUploadDataOnlineSoap.ePCLoadSaveXMLNewAsync(MelnoLin.UploadSvc.ePCLoadSaveXMLNewRequest request) {
            return base.Channel.ePCLoadSaveXMLNewAsync(request);
        }
        
        public System.Threading.Tasks.Task<MelnoLin.UploadSvc.ePCLoadSaveXMLNewResponse> ePCLoadSaveXMLNewAsync(string inXML) {
            MelnoLin.UploadSvc.ePCLoadSaveXMLNewRequest inValue = new MelnoLin.UploadSvc.ePCLoadSaveXMLNewRequest();
            inValue.Body = new MelnoLin.UploadSvc.ePCLoadSaveXMLNewRequestBody();
            inValue.Body.inXML = inXML;
            return ((MelnoLin.UploadSvc.ePCUploadDataOnlineSoap)(this)).ePCLoadSaveXMLNewAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        MelnoLin.UploadSvc.ePCLoadSaveXMLResponse MelnoLin.UploadSvc.ePCUploadDataOnlineSoap.ePCLoadSaveXML(MelnoLin.UploadSvc.ePCLoadSaveXMLRequest request) {
            return base.Channel.ePCLoadSaveXML(request);
        }
        
        public string ePCLoadSaveXML(string inXML) {
            MelnoLin.UploadSvc.ePCLoadSaveXMLRequest inValue = new MelnoLin.UploadSvc.ePCLoadSaveXMLRequest();
            inValue.Body = new MelnoLin.UploadSvc.ePCLoadSaveXMLRequestBody();
            inValue.Body.inXML = inXML;
            MelnoLin.UploadSvc.ePCLoadSaveXMLResponse retVal = ((MelnoLin.UploadSvc.ePCUploadDataOnlineSoap)(this)).ePCLoadSaveXML(inValue);
            return retVal.Body.ePCLoadSaveXMLResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<MelnoLin.UploadSvc.ePCLoadSaveXMLResponse> MelnoLin.UploadSvc.ePCUploadDataOnlineSoap.ePCLoadSaveXMLAsync(MelnoLin.UploadSvc.ePCLoadSaveXMLRequest request) {
            return base.Channel.ePCLoadSaveXMLAsync(request);
        }
        
        public System.Threading.Tasks.Task<MelnoLin.UploadSvc.ePCLoadSaveXMLResponse> ePCLoadSaveXMLAsync(string inXML) {
            MelnoLin.UploadSvc.ePCLoadSaveXMLRequest inValue = new MelnoLin.UploadSvc.ePCLoadSaveXMLRequest();
            inValue.Body = new MelnoLin.UploadSvc.ePCLoadSaveXMLRequestBody();
            inValue.Body.inXML = inXML;
            return ((MelnoLin.UploadSvc.ePCUploadDataOnlineSoap)(this)).ePCLoadSaveXMLAsync(inValue);
        }
    }
}
#pragma warning restore
