// Stand-in for the CRM web API contract of an uploaded file: its content, file name and content type.
using System.IO;

namespace Act.WebAPI.Contracts
{
    public class FileParameter
    {
        public FileParameter(Stream data, string fileName, string contentType)
        {
            Data = data;
            FileName = fileName;
            ContentType = contentType;
        }

        public Stream Data { get; }

        public string FileName { get; }

        public string ContentType { get; }
    }
}
