// Stand-in for the CRM web API client library's attachment client: the uploaded file is kept in the database's workgroup
// folder as the history's attachment.
using System;
using System.IO;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Act.Framework;
using Act.Framework.SupplementalFiles;
using Act.WebAPI.Contracts;
using FwHistory = Act.Framework.Histories.History;

namespace Act.WebAPI.Repository
{
    public class AttachmentsClient : IAttachmentsClient
    {
        private readonly ActDatabaseConfiguration configuration;

        public AttachmentsClient(ActDatabaseConfiguration configuration, ILogSupport logSupport)
        {
            this.configuration = configuration;
        }

        public Task<ApiResponse> HistoryPostAsync(string historyId, FileParameter file, CancellationToken cancellationToken)
        {
            ActFramework fw = WebApiServer.Of(configuration);
            FwHistory history = fw.Histories.FetchOne<FwHistory>(WebApiServer.Id(historyId));
            if (history == null) return Task.FromResult(new ApiResponse(HttpStatusCode.NotFound));
            string upload = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + Path.GetExtension(file.FileName));
            using (FileStream copy = File.Create(upload)) file.Data.CopyTo(copy);
            history.Attachment = fw.SupplementalFileManager.CreateAttachment(AttachmentMate.History, upload, Path.GetFileName(file.FileName), false);
            history.Update();
            File.Delete(upload);
            return Task.FromResult(new ApiResponse(HttpStatusCode.Created));
        }
    }
}
