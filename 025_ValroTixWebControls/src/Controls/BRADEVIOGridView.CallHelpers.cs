/*
 * Wraps single calls into the Act email, contact and history framework, the merge helper,
 * DevExpress grid and editor controls, ASP.NET responses, System.Data tables and file streams
 * behind static methods that take loosely typed object arguments, cast them to the concrete type
 * and forward to one member. The methods hold no fields and share no state, so each call depends
 * only on its arguments. Callers form chains by passing one helper's result into the next. One
 * chain goes from session manager to email system, then to account manager, then to the current
 * account, whose fields are copied into an EmailEngine. Other chains build a DataTable row by row,
 * or stream bytes into a cleared HTTP response. A wrong argument type surfaces as
 * InvalidCastException at the cast. A null argument passes the cast and fails at the member
 * access.
 */
using System;
using System.Data;
using System.Web.UI;
using ValroTix.Core;
using System.Web.UI.WebControls;
using System.Collections.Generic;

using System.ComponentModel;
using System.Dynamic;
using DevExpress.Utils;
using System.Linq.Expressions;
using System.Web.UI.HtmlControls;
using ValroTix.MailMerge;
using Newtonsoft.Json;
using System.Collections.Concurrent;
using DevExpress.Web.ASPxHtmlEditor;
using System.Net.Mail;
using Act.Web.Framework;
using Act.Web.Framework.Email;
using Act.Web.Email;
using Act.Framework;
using DevExpress.XtraPrinting;
using ValroTix.Lang;
using DevExpress.Web.Internal;
using ValroTix.Shared;
using System.Web;
using DevExpress.XtraRichEdit;
using ValroTix.Utilities;
using System.IO;
using System.Data.SqlClient;
using System.Web.UI.WebControls.WebParts;
using Newtonsoft.Json.Linq;
using Act.Framework.Histories;
using Act.Framework.Activities;
using Act.Framework.Contacts;
using Act.Framework.SupplementalFiles;

namespace ValroTix.Web.Controls.Controls
{
    public partial class BRADEVIOGridView : WebUserControl
    {
        /// <summary>
        /// NoInlining keeps this helper, like every helper in the class, as its own call frame that
        /// the JIT never folds into its caller, so it appears by name in stack traces. The session
        /// manager must really be an ACTSessionManager, otherwise the cast throws before
        /// EmailSystemManager is consulted.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ResolveEmailSystem(object sessionManager)
        {
            return Act.Web.Framework.Email.EmailSystemManager.GetConfiguredEmailSystem((Act.Web.Framework.ACTSessionManager)sessionManager);
        }

        /// <summary>
        /// Second link of the account chain: it takes the object returned by ResolveEmailSystem. A
        /// null passes the cast and then throws NullReferenceException on the property read.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetAccountManager(object emailSystem)
        {
            return ((Act.Web.Framework.Email.EmailSystem)emailSystem).AccountManager;
        }

        /// <summary>
        /// The result is handed to the Read helpers below. They cast it to the InternetDriver
        /// Account type, so an account from another driver fails there with InvalidCastException,
        /// not here.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ReadCurrentAccount(object accountManager)
        {
            return ((Act.Web.Framework.Email.AccountManager)accountManager).GetCurrentAccount();
        }

        /// <summary>
        /// The password comes back typed as object. DecodeText casts its text argument to string,
        /// so this result can be passed to it directly.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ReadAccountPassword(object account)
        {
            return ((Act.Web.Framework.Email.Drivers.InternetDriver.Account)account).Password;
        }

        /// <summary>
        /// Both arguments are cast before Decode runs. A null text becomes a null string reference,
        /// and what happens then is up to EncoderDecoder.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object DecodeText(object encoderDecoder, object text)
        {
            return ((Act.Web.Email.EncoderDecoder)encoderDecoder).Decode((string)text);
        }

        /// <summary>
        /// Reads the address from the same Account object the SMTP readers below use, so all engine
        /// settings come from one account.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ReadAccountEmailAddress(object account)
        {
            return ((Act.Web.Framework.Email.Drivers.InternetDriver.Account)account).EmailAddress;
        }

        /// <summary>
        /// The value is cast to string, so a non-string throws InvalidCastException and a null
        /// clears the property. Every engine setter takes object so that results of the Read
        /// helpers can be passed straight in.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetEngineEmailAddress(object engine, object value)
        {
            ((ValroTix.Core.EmailEngine)engine).EmailAddress = (string)value;
        }

        /// <summary>
        /// Same cast rule as SetEngineEmailAddress, but the value lands in EmailFrom instead, so
        /// the two properties can hold different strings.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetEngineEmailFrom(object engine, object value)
        {
            ((ValroTix.Core.EmailEngine)engine).EmailFrom = (string)value;
        }

        /// <summary>
        /// The account calls this value SMTPServer while the engine calls it SMTPHost;
        /// SetEngineSmtpHost is the matching setter.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ReadAccountSmtpServer(object account)
        {
            return ((Act.Web.Framework.Email.Drivers.InternetDriver.Account)account).SMTPServer;
        }

        /// <summary>
        /// Assigns the host only; no connection is made here.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetEngineSmtpHost(object engine, object value)
        {
            ((ValroTix.Core.EmailEngine)engine).SMTPHost = (string)value;
        }

        /// <summary>
        /// Takes the string as given. The account password read by ReadAccountPassword is typed
        /// object and can first go through DecodeText, whose result is also object.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetEngineSmtpPassword(object engine, object value)
        {
            ((ValroTix.Core.EmailEngine)engine).SMTPPassword = (string)value;
        }

        /// <summary>
        /// The port is returned as int, matching SetEngineSmtpPort's int parameter, so no boxing or
        /// cast sits between the two.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int ReadAccountPort(object account)
        {
            return ((Act.Web.Framework.Email.Drivers.InternetDriver.Account)account).Port;
        }

        /// <summary>
        /// No range check happens here, so a value such as 0 or 70000 is assigned unchanged.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetEngineSmtpPort(object engine, int value)
        {
            ((ValroTix.Core.EmailEngine)engine).SMTPPort = value;
        }

        /// <summary>
        /// AccountName is the account's field that feeds SetEngineSmtpUsername below.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ReadAccountName(object account)
        {
            return ((Act.Web.Framework.Email.Drivers.InternetDriver.Account)account).AccountName;
        }

        /// <summary>
        /// Same string cast rule as the other engine setters.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetEngineSmtpUsername(object engine, object value)
        {
            ((ValroTix.Core.EmailEngine)engine).SMTPUsername = (string)value;
        }

        /// <summary>
        /// The setters above only assign properties and reload nothing themselves. Reloading is
        /// this separate call, which takes no value of its own.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ReloadEngineSmtpSettings(object engine)
        {
            ((ValroTix.Core.EmailEngine)engine).ReloadSMTPSettings();
        }

        /// <summary>
        /// The cast needs exactly DataList&lt;IData&gt;. Generic classes are invariant, so a
        /// DataList of a more specific element type throws InvalidCastException even though its
        /// items are IData.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int GetDataListCount2(object list)
        {
            return ((Act.Shared.Collections.DataList<Act.Shared.Collections.IData>)list).Count;
        }

        /// <summary>
        /// Hands the ActFramework instance to the merge helper, with both arguments cast first.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetMailMergeFramework(object helper, object framework)
        {
            ((ValroTix.MailMerge.MailMergeHelper)helper).SetActFWK((Act.Framework.ActFramework)framework);
        }

        /// <summary>
        /// Returns the descriptor's Name boxed as object, for callers such as ToUpperText.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetEntityDescriptorName(object descriptor)
        {
            return ((Act.Framework.CustomEntities.CustomEntityDescriptor)descriptor).Name;
        }

        /// <summary>
        /// ToUpper uses the current culture, so "abc" gives "ABC", but a letter like 'i' can map
        /// differently under some cultures. A null text throws NullReferenceException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ToUpperText(object text)
        {
            return ((string)text).ToUpper();
        }

        /// <summary>
        /// Both names are plain strings, so swapping them compiles and casts without error; only
        /// InsertChildTableData's own handling reveals the mix-up.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InsertMailMergeChildData(object helper, object firstName, object secondName, object dataSet)
        {
            ((ValroTix.MailMerge.MailMergeHelper)helper).InsertChildTableData((string)firstName, (string)secondName, (System.Data.DataSet)dataSet);
        }

        /// <summary>
        /// Returns the contact record attached to the user, typed as object for later helpers such
        /// as GetContactValidEmail.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetUserContact(object user)
        {
            return ((Act.Framework.Users.User)user).Contact;
        }

        /// <summary>
        /// The template goes in as a string and the data as a DataTable. The two DocumentFormat
        /// values are typed parameters and pass through without a cast.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object PerformMailMergeWithFormat2(object helper, object template, object table, DevExpress.XtraRichEdit.DocumentFormat inputFormat, DevExpress.XtraRichEdit.DocumentFormat outputFormat, object firstText, object secondText)
        {
            return ((ValroTix.MailMerge.MailMergeHelper)helper).PerformMailMergeWithFormat((string)template, (System.Data.DataTable)table, inputFormat, outputFormat, (string)firstText, (string)secondText);
        }

        /// <summary>
        /// Reads ValidEmailAddress from a Contact; other entity types fail the cast.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetContactValidEmail(object contact)
        {
            return ((Act.Framework.Contacts.Contact)contact).ValidEmailAddress;
        }

        /// <summary>
        /// Reads whatever LastError the engine currently holds, as object.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetEmailEngineLastError(object engine)
        {
            return ((ValroTix.Core.EmailEngine)engine).LastError;
        }

        /// <summary>
        /// File.Delete does not throw when the file is absent, so deleting twice is harmless.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void DeleteFile(object path)
        {
            System.IO.File.Delete((string)path);
        }

        /// <summary>
        /// On .NET Framework, File.Move throws IOException if the target already exists; it never
        /// overwrites.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void MoveFile(object sourcePath, object targetPath)
        {
            System.IO.File.Move((string)sourcePath, (string)targetPath);
        }

        /// <summary>
        /// Assigning Html replaces the editor's whole content rather than appending to it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetHtmlEditorHtml(object editor, object html)
        {
            ((DevExpress.Web.ASPxHtmlEditor.ASPxHtmlEditor)editor).Html = (string)html;
        }

        /// <summary>
        /// Export writes at the stream's current position and leaves the position after the written
        /// data. A reader must rewind with SetStreamPosition before reading the export back.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ExportHtmlEditor(object editor, DevExpress.Web.ASPxHtmlEditor.HtmlEditorExportFormat format, object stream)
        {
            ((DevExpress.Web.ASPxHtmlEditor.ASPxHtmlEditor)editor).Export(format, (System.IO.Stream)stream);
        }

        /// <summary>
        /// After an export of 5000 bytes the position is 5000. Setting it to 0 lets ReadTextToEnd
        /// or ReadStream start at the first byte.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetStreamPosition(object stream, long position)
        {
            ((System.IO.Stream)stream).Position = position;
        }

        /// <summary>
        /// ReadToEnd reads from the reader's current position, so a stream left at its end yields
        /// an empty string.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ReadTextToEnd(object reader)
        {
            return ((System.IO.TextReader)reader).ReadToEnd();
        }

        /// <summary>
        /// Returns the framework's SupplementalFileManager, the object CreateAttachment2 expects.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetSupplementalFileManager(object framework)
        {
            return ((Act.Framework.ActFramework)framework).SupplementalFileManager;
        }

        /// <summary>
        /// The AttachmentMate and bool are typed and pass straight through; only the manager and
        /// the two strings are cast.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object CreateAttachment2(object manager, Act.Framework.SupplementalFiles.AttachmentMate mate, object firstText, object secondText, bool option)
        {
            return ((Act.Framework.SupplementalFiles.SupplementalFileManager)manager).CreateAttachment(mate, (string)firstText, (string)secondText, option);
        }

        /// <summary>
        /// Returns the HistoryManager that CreateHistory2 and CreateHistoryRecord cast their first
        /// argument to.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetHistories(object framework)
        {
            return ((Act.Framework.ActFramework)framework).Histories;
        }

        /// <summary>
        /// This is the parameterless CreateHistory overload; CreateHistoryRecord uses the
        /// fifteen-argument one.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object CreateHistory2(object historyManager)
        {
            return ((Act.Framework.Histories.HistoryManager)historyManager).CreateHistory();
        }

        /// <summary>
        /// Wraps a single contact in a ContactList, the list type CreateHistoryRecord's contactList
        /// argument is cast to.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetContactAsContactList2(object contactManager, object contact)
        {
            return ((Act.Framework.Contacts.ContactManager)contactManager).GetContactAsContactList((Act.Framework.Contacts.Contact)contact);
        }

        /// <summary>
        /// DateTime.Now is local server time, so history start and end times built from it follow
        /// the server's time zone.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static System.DateTime GetNow()
        {
            return System.DateTime.Now;
        }

        /// <summary>
        /// The fifteen arguments are cast and forwarded in the same order. The contact, group,
        /// company and opportunity lists and the attachment may each be null, since a null
        /// reference passes the cast.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object CreateHistoryRecord(object historyManager, object contactList, object groupList, object companyList, object opportunityList, System.Guid firstId, object historyType, bool flag, System.DateTime startTime, System.DateTime endTime, object firstText, object secondText, object attachment, System.Guid secondId, System.Guid thirdId)
        {
            return ((Act.Framework.Histories.HistoryManager)historyManager).CreateHistory((Act.Framework.Contacts.ContactList)contactList, (Act.Framework.Groups.GroupList)groupList, (Act.Framework.Companies.CompanyList)companyList, (Act.Framework.Opportunities.OpportunityList)opportunityList, firstId, (Act.Framework.Histories.HistoryType)historyType, flag, startTime, endTime, (string)firstText, (string)secondText, (Act.Framework.SupplementalFiles.Attachment)attachment, secondId, thirdId);
        }

        /// <summary>
        /// Update is a separate step from creation, so changes made to a History object after it is
        /// built are only passed on by this call.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void UpdateHistory(object history)
        {
            ((Act.Framework.Histories.History)history).Update();
        }

        /// <summary>
        /// DataTable and DataSet both derive from MarshalByValueComponent, so either can be
        /// disposed through this helper.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void DisposeComponent(object component)
        {
            ((System.ComponentModel.MarshalByValueComponent)component).Dispose();
        }

        /// <summary>
        /// Calls InitializeForMerge2Word on the helper; the append and save helpers below act on
        /// the same helper object.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InitializeMergeToWord(object helper)
        {
            ((ValroTix.MailMerge.MailMergeHelper)helper).InitializeForMerge2Word();
        }

        /// <summary>
        /// Forwards to the two-argument PerformMailMerge, which, unlike
        /// PerformMailMergeWithFormat2, passes no formats or extra strings.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object PerformMailMerge2(object helper, object template, object table)
        {
            return ((ValroTix.MailMerge.MailMergeHelper)helper).PerformMailMerge((string)template, (System.Data.DataTable)table);
        }

        /// <summary>
        /// The path is cast to string and the int index passed through as given.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void AppendDocumentForMergeToWord(object helper, object path, int index)
        {
            ((ValroTix.MailMerge.MailMergeHelper)helper).AppendDocumentForMerge2Word((string)path, index);
        }

        /// <summary>
        /// Saves to the given path through SaveDocumentForMerge2Word.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SaveDocumentForMergeToWord(object helper, object path)
        {
            ((ValroTix.MailMerge.MailMergeHelper)helper).SaveDocumentForMerge2Word((string)path);
        }

        /// <summary>
        /// HttpContext.Session is null when session state is not enabled for the request, and this
        /// helper returns that null unchanged.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetHttpSession(object context)
        {
            return ((System.Web.HttpContext)context).Session;
        }

        /// <summary>
        /// Needs the GridView-specific event args type, while GetDisplayTextValue and
        /// SetDisplayText cast to the base grid args type.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetDisplayTextColumn(object args)
        {
            return ((DevExpress.Web.ASPxGridViewColumnDisplayTextEventArgs)args).Column;
        }

        /// <summary>
        /// Returns the raw cell value, which can be null or DBNull depending on the data.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetDisplayTextValue(object args)
        {
            return ((DevExpress.Web.ASPxGridColumnDisplayTextEventArgs)args).Value;
        }

        /// <summary>
        /// Converts a RuntimeTypeHandle into its Type object, which can then be compared with
        /// TypesEqual.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static System.Type GetTypeFromHandle(System.RuntimeTypeHandle handle)
        {
            return System.Type.GetTypeFromHandle(handle);
        }

        /// <summary>
        /// Type's == operator compares runtime types, so typeof(int) and typeof(System.Int32)
        /// compare equal.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool TypesEqual(System.Type left, System.Type right)
        {
            return left == right;
        }

        /// <summary>
        /// Only DisplayText is assigned; the args' Value is left as it was.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetDisplayText(object args, object text)
        {
            ((DevExpress.Web.ASPxGridColumnDisplayTextEventArgs)args).DisplayText = (string)text;
        }

        /// <summary>
        /// Reads Session through the user control instead of through an HttpContext, as
        /// GetHttpSession does.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetUserControlSession(object control)
        {
            return ((System.Web.UI.UserControl)control).Session;
        }

        /// <summary>
        /// Delegates to ActHelper.GetValue with the field descriptor and entity cast to their Act
        /// types.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetActHelperValue(object field, object entity)
        {
            return ValroTix.Shared.ActHelper.GetValue((Act.Framework.MutableEntities.MutableEntityFieldDescriptor)field, (Act.Framework.Entities.Entity)entity);
        }

        /// <summary>
        /// The id is forwarded uncast, so the accepted id type is whatever
        /// ActHelper.GetActivityByID takes.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetActivityById(object id)
        {
            return ValroTix.Shared.ActHelper.GetActivityByID(id);
        }

        /// <summary>
        /// The activity must derive from ActivityBase; a null from GetActivityById throws
        /// NullReferenceException here.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static System.DateTime GetActivityOccurTime(object activity)
        {
            return ((Act.Framework.Activities.ActivityBase)activity).OccurTime;
        }

        /// <summary>
        /// HttpResponse.Clear drops buffered headers as well as content, so it has to run before
        /// AddResponseHeader or the added headers are lost.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ClearResponse(object response)
        {
            ((System.Web.HttpResponse)response).Clear();
        }

        /// <summary>
        /// AddHeader appends a header and does not replace an existing one with the same name.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void AddResponseHeader(object response, object name, object value)
        {
            ((System.Web.HttpResponse)response).AddHeader((string)name, (string)value);
        }

        /// <summary>
        /// Length throws NotSupportedException on streams that cannot seek.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static long GetStreamLength(object stream)
        {
            return ((System.IO.Stream)stream).Length;
        }

        /// <summary>
        /// Returns the response body stream that WriteStream can write into.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetResponseOutputStream(object response)
        {
            return ((System.Web.HttpResponse)response).OutputStream;
        }

        /// <summary>
        /// Writes exactly count bytes from buffer starting at offset. The count should be the value
        /// ReadStream returned, not the buffer size.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void WriteStream(object stream, object buffer, int offset, int count)
        {
            ((System.IO.Stream)stream).Write((byte[])buffer, offset, count);
        }

        /// <summary>
        /// Read can return fewer bytes than requested and returns 0 at the end. With a 4096-byte
        /// buffer and a 10000-byte stream the returns are 4096, 4096, 1808, then 0.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int ReadStream(object stream, object buffer, int offset, int count)
        {
            return ((System.IO.Stream)stream).Read((byte[])buffer, offset, count);
        }

        /// <summary>
        /// Flush sends buffered output to the client; after that, headers can no longer be changed.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void FlushResponse(object response)
        {
            ((System.Web.HttpResponse)response).Flush();
        }

        /// <summary>
        /// In ASP.NET, Response.End throws ThreadAbortException to stop the request, so caller code
        /// after this call does not run.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void EndResponse(object response)
        {
            ((System.Web.HttpResponse)response).End();
        }

        /// <summary>
        /// Replaces every occurrence: "a-b-c" with "-" to "/" gives "a/b/c". An empty oldValue
        /// throws ArgumentException, and a null newValue removes the matches.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ReplaceText(object text, object oldValue, object newValue)
        {
            return ((string)text).Replace((string)oldValue, (string)newValue);
        }

        /// <summary>
        /// Caption is the header text shown to users; SetColumnName sets the separate identifier.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetColumnCaption(object column, object caption)
        {
            ((DevExpress.Web.WebColumnBase)column).Caption = (string)caption;
        }

        /// <summary>
        /// Name identifies the column in code and is independent of both Caption and FieldName.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetColumnName(object column, object name)
        {
            ((DevExpress.Web.WebColumnBase)column).Name = (string)name;
        }

        /// <summary>
        /// FieldName names the data source field the column binds to, and requires a data column.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetColumnFieldName2(object column, object fieldName)
        {
            ((DevExpress.Web.GridViewDataColumn)column).FieldName = (string)fieldName;
        }

        /// <summary>
        /// A hidden column stays in the collection; only its rendering is switched off.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetColumnVisible(object column, bool visible)
        {
            ((DevExpress.Web.WebColumnBase)column).Visible = visible;
        }

        /// <summary>
        /// UnboundType sets the data type used for a column whose values are not read from the data
        /// source.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetColumnUnboundType(object column, DevExpress.Data.UnboundColumnType unboundType)
        {
            ((DevExpress.Web.GridViewDataColumn)column).UnboundType = unboundType;
        }

        /// <summary>
        /// Adds the column to the given collection; the column must be a GridViewColumn or the cast
        /// throws.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void AddGridViewColumn(object columns, object column)
        {
            ((DevExpress.Web.GridViewColumnCollection)columns).Add((DevExpress.Web.GridViewColumn)column);
        }

        /// <summary>
        /// Returns the descriptor's Alias, the key GetParentSettingsByAlias looks up.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetFieldAlias(object field)
        {
            return ((Act.Framework.MutableEntities.MutableEntityFieldDescriptor)field).Alias;
        }

        /// <summary>
        /// Reads ColumnName through the DBFieldDescriptor base type rather than the mutable
        /// descriptor type.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetFieldColumnName(object field)
        {
            return ((Act.Framework.ComponentModel.DBFieldDescriptor)field).ColumnName;
        }

        /// <summary>
        /// Looks up parent settings in TableSchemaSettings by field alias and returns the result as
        /// object.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetParentSettingsByAlias(object settings, object alias)
        {
            return ((ValroTix.Core.TableSchemaSettings)settings).GetParentSettingsByFieldAlias((string)alias);
        }

        /// <summary>
        /// Returns the field's Act data type as a typed enum value, so callers can switch on it
        /// without a cast.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Act.Framework.Database.FieldDataType GetFieldType(object field)
        {
            return ((Act.Framework.ComponentModel.DBFieldDescriptor)field).ACTFieldType;
        }

        /// <summary>
        /// Returns the RightDecimals count stored in the extended field properties.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int GetRightDecimals(object properties)
        {
            return ((ValroTix.Core.ExtendedFieldProperties)properties).RightDecimals;
        }

        /// <summary>
        /// Marks the column as not editable, or editable again when passed false.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetColumnReadOnly(object column, bool readOnly)
        {
            ((DevExpress.Web.GridViewDataColumn)column).ReadOnly = readOnly;
        }

        /// <summary>
        /// Returns the column's general edit properties, which SetDisplayFormatString then casts to
        /// EditPropertiesBase.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetColumnPropertiesEdit(object column)
        {
            return ((DevExpress.Web.GridViewDataColumn)column).PropertiesEdit;
        }

        /// <summary>
        /// A format of "{0:N2}" shows 1234.5 as 1,234.50 under an en-US culture.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetDisplayFormatString(object properties, object format)
        {
            ((DevExpress.Web.EditPropertiesBase)properties).DisplayFormatString = (string)format;
        }

        /// <summary>
        /// Only a GridViewDataDateColumn has PropertiesDateEdit; a plain data column throws
        /// InvalidCastException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetDateColumnPropertiesEdit(object column)
        {
            return ((DevExpress.Web.GridViewDataDateColumn)column).PropertiesDateEdit;
        }

        /// <summary>
        /// Returns the database table name behind the field.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetFieldTableName(object field)
        {
            return ((Act.Framework.ComponentModel.DBFieldDescriptor)field).TableName;
        }

        /// <summary>
        /// Returns the framework's currency object, which GetCurrencySymbol reads from.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetCurrency(object framework)
        {
            return ((Act.Framework.ActFramework)framework).Currency;
        }

        /// <summary>
        /// Returns the currency's Symbol as object.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetCurrencySymbol(object currency)
        {
            return ((Act.Framework.Multilanguage.Currency)currency).Symbol;
        }

        /// <summary>
        /// Clear empties the list but keeps its capacity; the same list instance stays in use.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ClearPropertyDescriptors(object descriptors)
        {
            ((System.Collections.Generic.List<System.ComponentModel.PropertyDescriptor>)descriptors).Clear();
        }

        /// <summary>
        /// ComponentType is the type the property belongs to, while GetPropertyType returns the
        /// type of its value.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static System.Type GetComponentType(object descriptor)
        {
            return ((System.ComponentModel.PropertyDescriptor)descriptor).ComponentType;
        }

        /// <summary>
        /// Can be compared with a handle-derived Type through TypesEqual.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static System.Type GetPropertyType(object descriptor)
        {
            return ((System.ComponentModel.PropertyDescriptor)descriptor).PropertyType;
        }

        /// <summary>
        /// For a control inside a grid row template, the naming container is that row's container,
        /// which GetRowKeyValue expects.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetNamingContainer(object control)
        {
            return ((System.Web.UI.Control)control).NamingContainer;
        }

        /// <summary>
        /// KeyValue is the row's key field value, so the template control can identify its row.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetRowKeyValue(object container)
        {
            return ((DevExpress.Web.GridViewBaseRowTemplateContainer)container).KeyValue;
        }

        /// <summary>
        /// The filter uses DataTable expression syntax such as "ID = 5". No match returns an empty
        /// array, and bad syntax throws.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object SelectTableRows(object table, object filter)
        {
            return ((System.Data.DataTable)table).Select((string)filter);
        }

        /// <summary>
        /// A table that already belongs to another DataSet makes Add throw ArgumentException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void AddDataTable(object tables, object table)
        {
            ((System.Data.DataTableCollection)tables).Add((System.Data.DataTable)table);
        }

        /// <summary>
        /// InternalDataCollectionBase is the base of the table, column and row collections, so any
        /// of them can be enumerated here.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetCollectionEnumerator2(object collection)
        {
            return ((System.Data.InternalDataCollectionBase)collection).GetEnumerator();
        }

        /// <summary>
        /// A name already used in the same table throws DuplicateNameException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetDataColumnName(object column, object name)
        {
            ((System.Data.DataColumn)column).ColumnName = (string)name;
        }

        /// <summary>
        /// Returns the column's current data type, typed as Type.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static System.Type GetDataColumnType(object column)
        {
            return ((System.Data.DataColumn)column).DataType;
        }

        /// <summary>
        /// DataType cannot change once the table holds data; the setter then throws
        /// ArgumentException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetDataColumnType(object column, System.Type dataType)
        {
            ((System.Data.DataColumn)column).DataType = dataType;
        }

        /// <summary>
        /// Adding a column whose name already exists in the table throws DuplicateNameException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void AddDataColumn(object columns, object column)
        {
            ((System.Data.DataColumnCollection)columns).Add((System.Data.DataColumn)column);
        }

        /// <summary>
        /// NewRow gives a row with the table's schema but does not add it. SetRowItem fills it and
        /// AddDataRow attaches it, in that order.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object NewDataRow(object table)
        {
            return ((System.Data.DataTable)table).NewRow();
        }

        /// <summary>
        /// Indices are zero-based; an index at or past the column count throws, and a value that
        /// cannot convert to the column type throws ArgumentException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetRowItem(object row, int index, object value)
        {
            ((System.Data.DataRow)row)[index] = value;
        }

        /// <summary>
        /// Works on any of the System.Data collections, because they share this base type.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int GetCollectionCount(object collection)
        {
            return ((System.Data.InternalDataCollectionBase)collection).Count;
        }

        /// <summary>
        /// Returns the table's row collection, the target for AddDataRow.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetTableRows(object table)
        {
            return ((System.Data.DataTable)table).Rows;
        }

        /// <summary>
        /// The row must come from the same table's NewRow; a row from another table throws
        /// ArgumentException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void AddDataRow(object rows, object row)
        {
            ((System.Data.DataRowCollection)rows).Add((System.Data.DataRow)row);
        }

        /// <summary>
        /// Sets a flag in the PDF export options; ExportGridToPdf takes the same options object.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetShowPrintDialogOnOpen(object options, bool show)
        {
            ((DevExpress.XtraPrinting.PdfExportOptions)options).ShowPrintDialogOnOpen = show;
        }

        /// <summary>
        /// Writes the PDF at the stream's current position, as with ExportHtmlEditor.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ExportGridToPdf(object grid, object stream, object options)
        {
            ((DevExpress.Web.ASPxGridBase)grid).ExportToPdf((System.IO.Stream)stream, (DevExpress.XtraPrinting.PdfExportOptions)options);
        }

        /// <summary>
        /// ToArray copies the whole buffer regardless of Position, so no rewind is needed before
        /// it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ToByteArray(object stream)
        {
            return ((System.IO.MemoryStream)stream).ToArray();
        }

        /// <summary>
        /// Length counts UTF-16 code units, so a character outside the Basic Multilingual Plane
        /// counts as 2.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int GetStringLength(object text)
        {
            return ((string)text).Length;
        }

        /// <summary>
        /// "abc" with index 2 gives 'c'; an index equal to or above the length throws
        /// IndexOutOfRangeException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static char GetStringChar(object text, int index)
        {
            return ((string)text)[index];
        }

        /// <summary>
        /// Sets the MIME type of the response body, such as "application/pdf".
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetResponseContentType(object response, object contentType)
        {
            ((System.Web.HttpResponse)response).ContentType = (string)contentType;
        }

        /// <summary>
        /// FormatString("{0}.{1}", "report", "pdf") gives "report.pdf"; a placeholder such as {2}
        /// throws FormatException because only two values are supplied.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object FormatString(object format, object first, object second)
        {
            return string.Format((string)format, first, second);
        }

        /// <summary>
        /// BinaryWrite writes the whole array into the response buffer.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void WriteBinaryResponse(object response, object buffer)
        {
            ((System.Web.HttpResponse)response).BinaryWrite((byte[])buffer);
        }

        /// <summary>
        /// Returns the client-supplied callback parameter string as object.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetCallbackParameter(object args)
        {
            return ((DevExpress.Web.CallbackEventArgsBase)args).Parameter;
        }

        /// <summary>
        /// With separators ',' and RemoveEmptyEntries, "1,,2" gives ["1","2"]; with None it gives
        /// ["1","","2"].
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object SplitString(object text, object separators, System.StringSplitOptions options)
        {
            return ((string)text).Split((char[])separators, options);
        }

        /// <summary>
        /// Result is the string sent back to the client for this callback.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetCallbackResult(object args, object result)
        {
            ((DevExpress.Web.CallbackEventArgs)args).Result = (string)result;
        }

        /// <summary>
        /// Reads the deletion confirmation from the ValroTix.Lang.Strings resource class.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetSelectedRowsDeletedMessage()
        {
            return ValroTix.Lang.Strings.BRADEVIOGridView_BatchActionCallback_Callback_Selected_rows_have_been_deleted_successfully_;
        }

        /// <summary>
        /// Reads the sent-emails confirmation from the same resource class.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetEmailsSentMessage()
        {
            return ValroTix.Lang.Strings.BRADEVIOGridView_BatchActionCallback_Callback_Emails_sent_successfully;
        }

        /// <summary>
        /// Returns the shared logger instance through Logger.GetInstance.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetLoggerInstance()
        {
            return ValroTix.Utilities.Logger.GetInstance;
        }

        /// <summary>
        /// Message is read from the exception passed in; a null exception throws
        /// NullReferenceException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetExceptionMessage(object exception)
        {
            return ((System.Exception)exception).Message;
        }
    }
}
