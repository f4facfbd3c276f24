namespace LeadCaptureWeb.EngageContacts {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="WebformType", Namespace="http://schemas.datacontract.org/2004/07/Sp2.Core.DataTransferObjects")]
    public enum WebformType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Advanced = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Basic = 1,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="/contacts", ConfigurationName="EngageContacts.Contacts")]
    public interface Contacts {
        
        [System.ServiceModel.OperationContractAttribute(Action="/contacts/Contacts/StartUploadContacts", ReplyAction="/contacts/Contacts/StartUploadContactsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ContactsFault), Action="/contacts/Contacts/StartUploadContactsContactsFaultFault", Name="ContactsFault", Namespace="http://schemas.datacontract.org/2004/07/Sp2.Api.ExternalApiErrorHandling")]
        int StartUploadContacts(StartUploadContactsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="/contacts/Contacts/UploadContacts", ReplyAction="/contacts/Contacts/UploadContactsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ContactsFault), Action="/contacts/Contacts/UploadContactsContactsFaultFault", Name="ContactsFault", Namespace="http://schemas.datacontract.org/2004/07/Sp2.Api.ExternalApiErrorHandling")]
        void UploadContacts(ContactUploadData contactUploadData);
        
        [System.ServiceModel.OperationContractAttribute(Action="/contacts/Contacts/CompleteUploadContacts", ReplyAction="/contacts/Contacts/CompleteUploadContactsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ContactsFault), Action="/contacts/Contacts/CompleteUploadContactsContactsFaultFault", Name="ContactsFault", Namespace="http://schemas.datacontract.org/2004/07/Sp2.Api.ExternalApiErrorHandling")]
        System.Guid CompleteUploadContacts(CompleteUpload request);
        
        [System.ServiceModel.OperationContractAttribute(Action="/contacts/Contacts/GetContactLists", ReplyAction="/contacts/Contacts/GetContactListsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ContactsFault), Action="/contacts/Contacts/GetContactListsContactsFaultFault", Name="ContactsFault", Namespace="http://schemas.datacontract.org/2004/07/Sp2.Api.ExternalApiErrorHandling")]
        ContactLists GetContactLists();
        
        [System.ServiceModel.OperationContractAttribute(Action="/contacts/Contacts/GetCallLists", ReplyAction="/contacts/Contacts/GetCallListsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ContactsFault), Action="/contacts/Contacts/GetCallListsContactsFaultFault", Name="ContactsFault", Namespace="http://schemas.datacontract.org/2004/07/Sp2.Api.ExternalApiErrorHandling")]
        CallLists GetCallLists();
        
        [System.ServiceModel.OperationContractAttribute(Action="/contacts/Contacts/GetCallListData", ReplyAction="/contacts/Contacts/GetCallListDataResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ContactsFault), Action="/contacts/Contacts/GetCallListDataContactsFaultFault", Name="ContactsFault", Namespace="http://schemas.datacontract.org/2004/07/Sp2.Api.ExternalApiErrorHandling")]
        CallListContactsData GetCallListData(CallListDataRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="/contacts/Contacts/AddContactActionHistory", ReplyAction="/contacts/Contacts/AddContactActionHistoryResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ContactsFault), Action="/contacts/Contacts/AddContactActionHistoryContactsFaultFault", Name="ContactsFault", Namespace="http://schemas.datacontract.org/2004/07/Sp2.Api.ExternalApiErrorHandling")]
        void AddContactActionHistory(AddContactActionHistoryRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="/contacts/Contacts/GetContactDetails", ReplyAction="/contacts/Contacts/GetContactDetailsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ContactsFault), Action="/contacts/Contacts/GetContactDetailsContactsFaultFault", Name="ContactsFault", Namespace="http://schemas.datacontract.org/2004/07/Sp2.Api.ExternalApiErrorHandling")]
        ContactsData GetContactDetails(ContactDetailsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="/contacts/Contacts/UpdateContactSourceId", ReplyAction="/contacts/Contacts/UpdateContactSourceIdResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ContactsFault), Action="/contacts/Contacts/UpdateContactSourceIdContactsFaultFault", Name="ContactsFault", Namespace="http://schemas.datacontract.org/2004/07/Sp2.Api.ExternalApiErrorHandling")]
        void UpdateContactSourceId(System.Guid contactId, string sourceId);
        
        [System.ServiceModel.OperationContractAttribute(Action="/contacts/Contacts/Ping", ReplyAction="/contacts/Contacts/PingResponse")]
        string Ping();
        
        [System.ServiceModel.OperationContractAttribute(Action="/contacts/Contacts/GetContactDetailsForList", ReplyAction="/contacts/Contacts/GetContactDetailsForListResponse")]
        GetContactDetailsForListResponse GetContactDetailsForList(GetContactDetailsForListRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="/contacts/Contacts/CreateCallList", ReplyAction="/contacts/Contacts/CreateCallListResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ContactsFault), Action="/contacts/Contacts/CreateCallListContactsFaultFault", Name="ContactsFault", Namespace="http://schemas.datacontract.org/2004/07/Sp2.Api.ExternalApiErrorHandling")]
        void CreateCallList(CallListCreateRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="/contacts/Contacts/GetUserWebform", ReplyAction="/contacts/Contacts/GetUserWebformResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ContactsFault), Action="/contacts/Contacts/GetUserWebformContactsFaultFault", Name="ContactsFault", Namespace="http://schemas.datacontract.org/2004/07/Sp2.Api.ExternalApiErrorHandling")]
        WebformData GetUserWebform(System.Guid webformId);
        
        [System.ServiceModel.OperationContractAttribute(Action="/contacts/Contacts/UpdateWebform", ReplyAction="/contacts/Contacts/UpdateWebformResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ContactsFault), Action="/contacts/Contacts/UpdateWebformContactsFaultFault", Name="ContactsFault", Namespace="http://schemas.datacontract.org/2004/07/Sp2.Api.ExternalApiErrorHandling")]
        void UpdateWebform(UpdateWebformRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="/contacts/Contacts/GetUserWebformIdList", ReplyAction="/contacts/Contacts/GetUserWebformIdListResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ContactsFault), Action="/contacts/Contacts/GetUserWebformIdListContactsFaultFault", Name="ContactsFault", Namespace="http://schemas.datacontract.org/2004/07/Sp2.Api.ExternalApiErrorHandling")]
        WebFormIdList GetUserWebformIdList();
        
        [System.ServiceModel.OperationContractAttribute(Action="/contacts/Contacts/CreateWebform", ReplyAction="/contacts/Contacts/CreateWebformResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ContactsFault), Action="/contacts/Contacts/CreateWebformContactsFaultFault", Name="ContactsFault", Namespace="http://schemas.datacontract.org/2004/07/Sp2.Api.ExternalApiErrorHandling")]
        CreateWebformResponse CreateWebform(CreateWebformRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="/contacts/Contacts/UpdateCallListWeight", ReplyAction="/contacts/Contacts/UpdateCallListWeightResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ContactsFault), Action="/contacts/Contacts/UpdateCallListWeightContactsFaultFault", Name="ContactsFault", Namespace="http://schemas.datacontract.org/2004/07/Sp2.Api.ExternalApiErrorHandling")]
        void UpdateCallListWeight(UpdateCallListWeightRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="/contacts/Contacts/GetCallListWeight", ReplyAction="/contacts/Contacts/GetCallListWeightResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ContactsFault), Action="/contacts/Contacts/GetCallListWeightContactsFaultFault", Name="ContactsFault", Namespace="http://schemas.datacontract.org/2004/07/Sp2.Api.ExternalApiErrorHandling")]
        GetCallListWeightResponse GetCallListWeight();
        
        [System.ServiceModel.OperationContractAttribute(Action="/contacts/Contacts/GetCallListDataByDateRange", ReplyAction="/contacts/Contacts/GetCallListDataByDateRangeResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ContactsFault), Action="/contacts/Contacts/GetCallListDataByDateRangeContactsFaultFault", Name="ContactsFault", Namespace="http://schemas.datacontract.org/2004/07/Sp2.Api.ExternalApiErrorHandling")]
        CallListConatactsDataByDateRange GetCallListDataByDateRange(CallListDataByDateRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="/contacts/Contacts/GetContactsById", ReplyAction="/contacts/Contacts/GetContactsByIdResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ContactsFault), Action="/contacts/Contacts/GetContactsByIdContactsFaultFault", Name="ContactsFault", Namespace="http://schemas.datacontract.org/2004/07/Sp2.Api.ExternalApiErrorHandling")]
        GetContactsByIdResponse GetContactsById(GetContactsByIdRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="/contacts/Contacts/GetWebformIdsForSourceId", ReplyAction="/contacts/Contacts/GetWebformIdsForSourceIdResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ContactsFault), Action="/contacts/Contacts/GetWebformIdsForSourceIdContactsFaultFault", Name="ContactsFault", Namespace="http://schemas.datacontract.org/2004/07/Sp2.Api.ExternalApiErrorHandling")]
        System.Guid[] GetWebformIdsForSourceId(GetWebformIdsForSourceIdRequest request);
    }
}
