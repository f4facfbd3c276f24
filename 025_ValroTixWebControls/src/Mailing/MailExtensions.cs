using System;
using System.IO;
using System.Net.Mail;
using System.Reflection;
using System.Text;

namespace Mailing
{
    internal static class MailExtensions
    {
        /// <summary>
        /// Saves the message to fileName, replacing any existing file, through the internal writer
        /// that SmtpClient's assembly uses.
        /// </summary>
        public static void WriteAndSendMail(this MailMessage message, string fileName, bool addUnsentHeader = true)
        {
            using (FileStream fileStream = File.Open(fileName, FileMode.Create))
            {
                // The header line must come before the message content, so it is written first.
                if (addUnsentHeader)
                {
                    BinaryWriter writer = new BinaryWriter(fileStream);
                    writer.Write(Encoding.UTF8.GetBytes(GetText(20576) + Environment.NewLine));
                }

                // The type, method and member names come from resource ids. If any lookup returns
                // null, the next reflection call throws.
                Type mailWriterType = typeof(SmtpClient).Assembly.GetType(GetText(20602));
                ConstructorInfo mailWriterConstructor = mailWriterType.GetConstructor(
                    BindingFlags.Instance | BindingFlags.NonPublic,
                    null,
                    new Type[] { typeof(Stream) },
                    null);
                object mailWriter = mailWriterConstructor.Invoke(new object[] { fileStream });

                MethodInfo sendMethod = typeof(MailMessage).GetMethod(GetText(20658), BindingFlags.Instance | BindingFlags.NonPublic);
                // Writes the message content into the file stream.
                sendMethod.Invoke(message, BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { mailWriter, true, true }, null);

                // The writer must be closed before the stream is disposed, or its final output may
                // be lost.
                MethodInfo closeMethod = mailWriter.GetType().GetMethod(GetText(20670), BindingFlags.Instance | BindingFlags.NonPublic);
                closeMethod.Invoke(mailWriter, BindingFlags.Instance | BindingFlags.NonPublic, null, new object[0], null);
            }
        }

        private static string GetText(int id)
        {
            return (string)ResourceLookup.ResourceStrings.idw(id);
        }
    }
}
