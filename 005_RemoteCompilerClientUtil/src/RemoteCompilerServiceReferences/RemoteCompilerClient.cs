namespace RemoteCompilerClientUtil.RemoteCompilerServiceReferences {
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="UploadRequest", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public partial class UploadRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public RemoteCompilerClientUtil.RemoteCompilerServiceReferences.UserCreds userCreds;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public System.IO.Stream Stream;
        
        public UploadRequest() {
        }
        
        public UploadRequest(RemoteCompilerClientUtil.RemoteCompilerServiceReferences.UserCreds userCreds, System.IO.Stream Stream) {
            this.userCreds = userCreds;
            this.Stream = Stream;
        }
    }
    
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="UploadRequestReturn", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public partial class UploadRequestReturn {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public bool Accepted;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public string Message;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public int idProject;
        
        public UploadRequestReturn() {
        }
        
        public UploadRequestReturn(bool Accepted, string Message, int idProject) {
            this.Accepted = Accepted;
            this.Message = Message;
            this.idProject = idProject;
        }
    }
    
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CompileRequest", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public partial class CompileRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public int idProject;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public RemoteCompilerClientUtil.RemoteCompilerServiceReferences.UserCreds userCreds;
        
        public CompileRequest() {
        }
        
        public CompileRequest(int idProject, RemoteCompilerClientUtil.RemoteCompilerServiceReferences.UserCreds userCreds) {
            this.idProject = idProject;
            this.userCreds = userCreds;
        }
    }
    
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CompileRequestReturn", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public partial class CompileRequestReturn {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public bool Accepted;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public bool Done;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public string Message;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public bool Successful;
        
        public CompileRequestReturn() {
        }
        
        public CompileRequestReturn(bool Accepted, bool Done, string Message, bool Successful) {
            this.Accepted = Accepted;
            this.Done = Done;
            this.Message = Message;
            this.Successful = Successful;
        }
    }
    
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DownloadRequest", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public partial class DownloadRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public int idProject;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public RemoteCompilerClientUtil.RemoteCompilerServiceReferences.UserCreds userCreds;
        
        public DownloadRequest() {
        }
        
        public DownloadRequest(int idProject, RemoteCompilerClientUtil.RemoteCompilerServiceReferences.UserCreds userCreds) {
            this.idProject = idProject;
            this.userCreds = userCreds;
        }
    }
    
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DownloadRequestReturn", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public partial class DownloadRequestReturn {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public bool Accepted;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public string Message;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public System.IO.Stream Stream;
        
        public DownloadRequestReturn() {
        }
        
        public DownloadRequestReturn(bool Accepted, string Message, System.IO.Stream Stream) {
            this.Accepted = Accepted;
            this.Message = Message;
            this.Stream = Stream;
        }
    }
    
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class RemoteCompilerServiceClient : System.ServiceModel.ClientBase<IRemoteCompilerService>, IRemoteCompilerService {
        
        public RemoteCompilerServiceClient() {
        }
        
        public RemoteCompilerServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public RemoteCompilerServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public RemoteCompilerServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public RemoteCompilerServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        RemoteCompilerClientUtil.RemoteCompilerServiceReferences.UploadRequestReturn RemoteCompilerClientUtil.RemoteCompilerServiceReferences.IRemoteCompilerService.ProjectUpload(RemoteCompilerClientUtil.RemoteCompilerServiceReferences.UploadRequest request) {
            return base.Channel.ProjectUpload(request);
        }
        
        public bool ProjectUpload(RemoteCompilerClientUtil.RemoteCompilerServiceReferences.UserCreds userCreds, System.IO.Stream Stream, out string Message, out int idProject) {
            RemoteCompilerClientUtil.RemoteCompilerServiceReferences.UploadRequest inValue = new RemoteCompilerClientUtil.RemoteCompilerServiceReferences.UploadRequest();
            inValue.userCreds = userCreds;
            inValue.Stream = Stream;
            RemoteCompilerClientUtil.RemoteCompilerServiceReferences.UploadRequestReturn retVal = ((RemoteCompilerClientUtil.RemoteCompilerServiceReferences.IRemoteCompilerService)(this)).ProjectUpload(inValue);
            Message = retVal.Message;
            idProject = retVal.idProject;
            return retVal.Accepted;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        RemoteCompilerClientUtil.RemoteCompilerServiceReferences.CompileRequestReturn RemoteCompilerClientUtil.RemoteCompilerServiceReferences.IRemoteCompilerService.ProjectCompile(RemoteCompilerClientUtil.RemoteCompilerServiceReferences.CompileRequest request) {
            return base.Channel.ProjectCompile(request);
        }
        
        public bool ProjectCompile(int idProject, RemoteCompilerClientUtil.RemoteCompilerServiceReferences.UserCreds userCreds, out bool Done, out string Message, out bool Successful) {
            RemoteCompilerClientUtil.RemoteCompilerServiceReferences.CompileRequest inValue = new RemoteCompilerClientUtil.RemoteCompilerServiceReferences.CompileRequest();
            inValue.idProject = idProject;
            inValue.userCreds = userCreds;
            RemoteCompilerClientUtil.RemoteCompilerServiceReferences.CompileRequestReturn retVal = ((RemoteCompilerClientUtil.RemoteCompilerServiceReferences.IRemoteCompilerService)(this)).ProjectCompile(inValue);
            Done = retVal.Done;
            Message = retVal.Message;
            Successful = retVal.Successful;
            return retVal.Accepted;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        RemoteCompilerClientUtil.RemoteCompilerServiceReferences.DownloadRequestReturn RemoteCompilerClientUtil.RemoteCompilerServiceReferences.IRemoteCompilerService.ProjectDownload(RemoteCompilerClientUtil.RemoteCompilerServiceReferences.DownloadRequest request) {
            return base.Channel.ProjectDownload(request);
        }
        
        public bool ProjectDownload(int idProject, RemoteCompilerClientUtil.RemoteCompilerServiceReferences.UserCreds userCreds, out string Message, out System.IO.Stream Stream) {
            RemoteCompilerClientUtil.RemoteCompilerServiceReferences.DownloadRequest inValue = new RemoteCompilerClientUtil.RemoteCompilerServiceReferences.DownloadRequest();
            inValue.idProject = idProject;
            inValue.userCreds = userCreds;
            RemoteCompilerClientUtil.RemoteCompilerServiceReferences.DownloadRequestReturn retVal = ((RemoteCompilerClientUtil.RemoteCompilerServiceReferences.IRemoteCompilerService)(this)).ProjectDownload(inValue);
            Message = retVal.Message;
            Stream = retVal.Stream;
            return retVal.Accepted;
        }
        
        public bool UserCreate(RemoteCompilerClientUtil.RemoteCompilerServiceReferences.UserData user, RemoteCompilerClientUtil.RemoteCompilerServiceReferences.CompanyCreds creds) {
            return base.Channel.UserCreate(user, creds);
        }
        
        public bool UserUpdate(RemoteCompilerClientUtil.RemoteCompilerServiceReferences.UserData user, RemoteCompilerClientUtil.RemoteCompilerServiceReferences.CompanyCreds creds) {
            return base.Channel.UserUpdate(user, creds);
        }
        
        public bool UserDelete(string userName, RemoteCompilerClientUtil.RemoteCompilerServiceReferences.CompanyCreds creds) {
            return base.Channel.UserDelete(userName, creds);
        }
        
        public bool CompanyCreate(RemoteCompilerClientUtil.RemoteCompilerServiceReferences.CompanyData company, RemoteCompilerClientUtil.RemoteCompilerServiceReferences.CompanyCreds creds) {
            return base.Channel.CompanyCreate(company, creds);
        }
    }
}

namespace RemoteCompilerClientUtil {
    using System.Runtime.InteropServices;
    
    
    public partial interface _RemoteCompilerClient {
        
        [DispId(5)]
        string GetExceptionLogString();
        
        [DispId(6)]
        string GetStatusLogString();
        
        [DispId(7)]
        string Echo(string input);
    }
}
