#pragma warning disable
namespace MelnoLin.UploadSvc
{
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ePCTestXMLDataRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ePCTestXMLData", Namespace="https://eBenefits.nssi.bg/ePCWSUploadDataOnline", Order=0)]
        public MelnoLin.UploadSvc.ePCTestXMLDataRequestBody Body;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="https://eBenefits.nssi.bg/ePCWSUploadDataOnline")]
    public partial class ePCTestXMLDataRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string inXML;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ePCTestXMLDataResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ePCTestXMLDataResponse", Namespace="https://eBenefits.nssi.bg/ePCWSUploadDataOnline", Order=0)]
        public MelnoLin.UploadSvc.ePCTestXMLDataResponseBody Body;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="https://eBenefits.nssi.bg/ePCWSUploadDataOnline")]
    public partial class ePCTestXMLDataResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string ePCTestXMLDataResult;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ePCTestXMLDataNewRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ePCTestXMLDataNew", Namespace="https://eBenefits.nssi.bg/ePCWSUploadDataOnline", Order=0)]
        public MelnoLin.UploadSvc.ePCTestXMLDataNewRequestBody Body;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="https://eBenefits.nssi.bg/ePCWSUploadDataOnline")]
    public partial class ePCTestXMLDataNewRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string inXML;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ePCTestXMLDataNewResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ePCTestXMLDataNewResponse", Namespace="https://eBenefits.nssi.bg/ePCWSUploadDataOnline", Order=0)]
        public MelnoLin.UploadSvc.ePCTestXMLDataNewResponseBody Body;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="https://eBenefits.nssi.bg/ePCWSUploadDataOnline")]
    public partial class ePCTestXMLDataNewResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string ePCTestXMLDataNewResult;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ePCLoadSaveXMLRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ePCLoadSaveXML", Namespace="https://eBenefits.nssi.bg/ePCWSUploadDataOnline", Order=0)]
        public MelnoLin.UploadSvc.ePCLoadSaveXMLRequestBody Body;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="https://eBenefits.nssi.bg/ePCWSUploadDataOnline")]
    public partial class ePCLoadSaveXMLRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string inXML;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ePCLoadSaveXMLResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ePCLoadSaveXMLResponse", Namespace="https://eBenefits.nssi.bg/ePCWSUploadDataOnline", Order=0)]
        public MelnoLin.UploadSvc.ePCLoadSaveXMLResponseBody Body;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="https://eBenefits.nssi.bg/ePCWSUploadDataOnline")]
    public partial class ePCLoadSaveXMLResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string ePCLoadSaveXMLResult;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ePCLoadSaveXMLNewRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ePCLoadSaveXMLNew", Namespace="https://eBenefits.nssi.bg/ePCWSUploadDataOnline", Order=0)]
        public MelnoLin.UploadSvc.ePCLoadSaveXMLNewRequestBody Body;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="https://eBenefits.nssi.bg/ePCWSUploadDataOnline")]
    public partial class ePCLoadSaveXMLNewRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string inXML;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ePCLoadSaveXMLNewResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ePCLoadSaveXMLNewResponse", Namespace="https://eBenefits.nssi.bg/ePCWSUploadDataOnline", Order=0)]
        public MelnoLin.UploadSvc.ePCLoadSaveXMLNewResponseBody Body;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="https://eBenefits.nssi.bg/ePCWSUploadDataOnline")]
    public partial class ePCLoadSaveXMLNewResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string ePCLoadSaveXMLNewResult;
    }
}
#pragma warning restore
