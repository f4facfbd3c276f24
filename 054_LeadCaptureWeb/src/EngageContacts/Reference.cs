// The rest of the generated service reference of the e-marketing Contacts service (Contacts.cs holds its contract):
// the client and the data contracts, with the members this part uses; the contracts it does not call stay empty.
namespace LeadCaptureWeb.EngageContacts {
    using System.Runtime.Serialization;

    public partial class ContactsClient : System.ServiceModel.ClientBase<Contacts> {

        public ContactsClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) :
                base(binding, remoteAddress) {
        }

        public WebformData GetUserWebform(System.Guid webformId) {
            return base.Channel.GetUserWebform(webformId);
        }

        public WebFormIdList GetUserWebformIdList() {
            return base.Channel.GetUserWebformIdList();
        }

        public CreateWebformResponse CreateWebform(CreateWebformRequest request) {
            return base.Channel.CreateWebform(request);
        }

        public GetContactsByIdResponse GetContactsById(GetContactsByIdRequest request) {
            return base.Channel.GetContactsById(request);
        }

        public System.Guid[] GetWebformIdsForSourceId(GetWebformIdsForSourceIdRequest request) {
            return base.Channel.GetWebformIdsForSourceId(request);
        }
    }

    [DataContract(Name="ContactsFault", Namespace="http://schemas.datacontract.org/2004/07/Sp2.Api.ExternalApiErrorHandling")]
    public partial class ContactsFault {
        [DataMember] public string errorCode { get; set; }
    }

    [CollectionDataContract(Name="WebFormIdList", Namespace="http://schemas.datacontract.org/2004/07/Sp2.Core.DataTransferObjects", ItemName="guid")]
    public class WebFormIdList : System.Collections.Generic.List<System.Guid> {
    }

    [DataContract(Name="WebformData", Namespace="http://schemas.datacontract.org/2004/07/Sp2.Core.DataTransferObjects")]
    public partial class WebformData {
        [DataMember] public string title { get; set; }
        [DataMember] public string description { get; set; }
        [DataMember] public string button { get; set; }
        [DataMember] public WebformType formType { get; set; }
        [DataMember] public string SourceId { get; set; }
    }

    [DataContract(Name="CreateWebformRequest", Namespace="http://schemas.datacontract.org/2004/07/Sp2.Core.DataTransferObjects")]
    public partial class CreateWebformRequest {
        [DataMember] public string button { get; set; }
        [DataMember] public string description { get; set; }
        [DataMember] public WebformType formType { get; set; }
        [DataMember] public string name { get; set; }
        [DataMember] public string sourceId { get; set; }
        [DataMember] public string title { get; set; }
    }

    [DataContract(Name="CreateWebformResponse", Namespace="http://schemas.datacontract.org/2004/07/Sp2.Core.DataTransferObjects")]
    public partial class CreateWebformResponse {
        [DataMember] public string embedableHtml { get; set; }
        [DataMember] public string uri { get; set; }
    }

    [DataContract(Name="GetWebformIdsForSourceIdRequest", Namespace="http://schemas.datacontract.org/2004/07/Sp2.Core.DataTransferObjects")]
    public partial class GetWebformIdsForSourceIdRequest {
        [DataMember] public string SourceId { get; set; }
    }

    [DataContract(Name="GetContactsByIdRequest", Namespace="http://schemas.datacontract.org/2004/07/Sp2.Core.DataTransferObjects")]
    public partial class GetContactsByIdRequest {
        [DataMember] public System.Guid Id { get; set; }
        [DataMember] public string IdType { get; set; }
        [DataMember] public int PageNumber { get; set; }
    }

    [DataContract(Name="GetContactsByIdResponse", Namespace="http://schemas.datacontract.org/2004/07/Sp2.Core.DataTransferObjects")]
    public partial class GetContactsByIdResponse {
        [DataMember] public ContactData[] ContactData { get; set; }
        [DataMember] public int CurrentPage { get; set; }
        [DataMember] public int MaxPage { get; set; }
    }

    [DataContract(Name="ContactData", Namespace="http://schemas.datacontract.org/2004/07/Sp2.Core.DataTransferObjects")]
    public partial class ContactData {
        [DataMember] public string company { get; set; }
        [DataMember] public string emailAddress { get; set; }
        [DataMember] public string firstName { get; set; }
        [DataMember] public string lastName { get; set; }
        [DataMember] public string workPhone { get; set; }
    }

    // Contracts of operations this part does not call.
    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/Sp2.Core.DataTransferObjects")] public partial class StartUploadContactsRequest { }
    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/Sp2.Core.DataTransferObjects")] public partial class ContactUploadData { }
    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/Sp2.Core.DataTransferObjects")] public partial class CompleteUpload { }
    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/Sp2.Core.DataTransferObjects")] public partial class ContactLists { }
    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/Sp2.Core.DataTransferObjects")] public partial class CallLists { }
    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/Sp2.Core.DataTransferObjects")] public partial class CallListContactsData { }
    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/Sp2.Core.DataTransferObjects")] public partial class CallListDataRequest { }
    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/Sp2.Core.DataTransferObjects")] public partial class AddContactActionHistoryRequest { }
    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/Sp2.Core.DataTransferObjects")] public partial class ContactsData { }
    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/Sp2.Core.DataTransferObjects")] public partial class ContactDetailsRequest { }
    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/Sp2.Core.DataTransferObjects")] public partial class GetContactDetailsForListRequest { }
    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/Sp2.Core.DataTransferObjects")] public partial class GetContactDetailsForListResponse { }
    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/Sp2.Core.DataTransferObjects")] public partial class CallListCreateRequest { }
    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/Sp2.Core.DataTransferObjects")] public partial class UpdateWebformRequest { }
    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/Sp2.Core.DataTransferObjects")] public partial class UpdateCallListWeightRequest { }
    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/Sp2.Core.DataTransferObjects")] public partial class GetCallListWeightResponse { }
    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/Sp2.Core.DataTransferObjects")] public partial class CallListConatactsDataByDateRange { }
    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/Sp2.Core.DataTransferObjects")] public partial class CallListDataByDateRequest { }
}
