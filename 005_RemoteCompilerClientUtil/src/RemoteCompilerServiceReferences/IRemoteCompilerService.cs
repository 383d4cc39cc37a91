namespace RemoteCompilerClientUtil.RemoteCompilerServiceReferences {
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="RemoteCompilerServiceReferences.IRemoteCompilerService")]
    public interface IRemoteCompilerService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRemoteCompilerService/ProjectUpload", ReplyAction="http://tempuri.org/IRemoteCompilerService/ProjectUploadResponse")]
        RemoteCompilerClientUtil.RemoteCompilerServiceReferences.UploadRequestReturn ProjectUpload(RemoteCompilerClientUtil.RemoteCompilerServiceReferences.UploadRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRemoteCompilerService/ProjectCompile", ReplyAction="http://tempuri.org/IRemoteCompilerService/ProjectCompileResponse")]
        RemoteCompilerClientUtil.RemoteCompilerServiceReferences.CompileRequestReturn ProjectCompile(RemoteCompilerClientUtil.RemoteCompilerServiceReferences.CompileRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRemoteCompilerService/ProjectDownload", ReplyAction="http://tempuri.org/IRemoteCompilerService/ProjectDownloadResponse")]
        RemoteCompilerClientUtil.RemoteCompilerServiceReferences.DownloadRequestReturn ProjectDownload(RemoteCompilerClientUtil.RemoteCompilerServiceReferences.DownloadRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRemoteCompilerService/UserCreate", ReplyAction="http://tempuri.org/IRemoteCompilerService/UserCreateResponse")]
        bool UserCreate(RemoteCompilerClientUtil.RemoteCompilerServiceReferences.UserData user, RemoteCompilerClientUtil.RemoteCompilerServiceReferences.CompanyCreds creds);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRemoteCompilerService/UserUpdate", ReplyAction="http://tempuri.org/IRemoteCompilerService/UserUpdateResponse")]
        bool UserUpdate(RemoteCompilerClientUtil.RemoteCompilerServiceReferences.UserData user, RemoteCompilerClientUtil.RemoteCompilerServiceReferences.CompanyCreds creds);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRemoteCompilerService/UserDelete", ReplyAction="http://tempuri.org/IRemoteCompilerService/UserDeleteResponse")]
        bool UserDelete(string userName, RemoteCompilerClientUtil.RemoteCompilerServiceReferences.CompanyCreds creds);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRemoteCompilerService/CompanyCreate", ReplyAction="http://tempuri.org/IRemoteCompilerService/CompanyCreateResponse")]
        bool CompanyCreate(RemoteCompilerClientUtil.RemoteCompilerServiceReferences.CompanyData company, RemoteCompilerClientUtil.RemoteCompilerServiceReferences.CompanyCreds creds);
    }
}

namespace RemoteCompilerClientUtil.RemoteCompilerServiceReferences {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface IRemoteCompilerServiceChannel : RemoteCompilerClientUtil.RemoteCompilerServiceReferences.IRemoteCompilerService, System.ServiceModel.IClientChannel {
    }
}
