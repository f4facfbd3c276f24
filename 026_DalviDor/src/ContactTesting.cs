/*
 * Creates, deletes and edits test data through an API client, driven by comma-separated files.
 * Each public method streams one file line by line, turns each line into a contact, a preference
 * or an id, and sends one blocking request per line. RunMethods is the entry point: it runs the
 * four jobs in a fixed order and skips any job whose file is absent. The jobs share only the
 * logger, and each job catches its own exceptions, so one failed file does not stop the next job.
 * Within a job, the first failing line ends that job, and requests already sent stay applied.
 */
namespace DalviDor
{
    using System;
    using System.IO;
    using System.Linq;
    using Act.WebAPI;
    using Act.WebAPI.Contracts;
    using Act.WebAPI.Repository;

    public class ContactTesting
    {
        /// <summary>
        /// Supplied by the caller and shared by every method; it receives begin, per-line and end
        /// entries, and it receives errors instead of their being thrown.
        /// </summary>
        private readonly ILogSupport _logger;

        /// <summary>
        /// Initializes a new instance of the <see cref="ContactTesting"/> class.
        /// </summary>
        /// <param name="logger">The logger.</param>
        public ContactTesting(ILogSupport logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Gets the name of the type.
        /// </summary>
        /// <value>
        /// The name of the type.
        /// </value>
        private string TypeName => GetType().Name;

        #region LoadTestContacts

        /// <summary>
        /// Expects each line to hold a first name, a last name and an email address; only a 201
        /// Created reply counts as a successful load.
        /// </summary>
        public void LoadTestContacts(IApiClient client, string fileName)
        {
            try
            {
                _logger.BeginMethod(TypeName, nameof(LoadTestContacts));

                // ReadLines and Select are lazy, so nothing is read or posted until ToList runs;
                // lines then pass through parsing and posting one at a time, and each request
                // completes before the next line is read.
                var contacts = File.ReadLines(fileName).Select(l =>
                    {
                        _logger.LogDebug($"LoadTestContacts (l = {l})");
                        // RemoveEmptyEntries drops empty fields, so the columns shift: "Ann,,Lee"
                        // yields ["Ann","Lee"], reading lineData[2] throws
                        // IndexOutOfRangeException, and the catch below ends the whole job.
                        var lineData = l.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                        return new Contact { FirstName = lineData[0], LastName = lineData[1], EmailAddress = lineData[2] };
                    }).Select(c =>
                    {
                        _logger.LogDebug($"ContactsPostAsync (c = {c})");
                        // Result blocks until the request completes; a faulted request surfaces as
                        // an AggregateException, which aborts the remaining lines.
                        var response = client.ContactsPostAsync(c, System.Threading.CancellationToken.None).Result;
                        if (response.StatusCode == System.Net.HttpStatusCode.Created)
                        {
                            _logger.LogDebug($"Loaded contact: {c}");
                            return response.Result;
                        }

                        _logger.LogDebug($"Could not load contact: {c}");
                        // A reply other than 201 adds a null entry, and processing moves on to the
                        // next line.
                        return null;
                    }).ToList();

                // This is skipped when anything above throws, so the log then shows a begin entry
                // without an end entry.
                _logger.EndMethod(TypeName, nameof(LoadTestContacts));
            }
            catch (Exception e)
            {
                _logger.LogError(e);
            }
        }

        #endregion LoadTestContacts

        #region LoadTestPreferences

        public void LoadTestPreferences(IApiClient client, string fileName)
        {
            try
            {
                _logger.BeginMethod(TypeName, nameof(LoadTestPreferences));

                // Only the first 500 lines are read, each as a name and value pair.
                var contacts = File.ReadLines(fileName).Take(500).Select(l =>
                {
                    _logger.LogDebug($"LoadTestPreferences (l = {l})");
                    var lineData = l.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    return new Preference { Name = lineData[0], Value = lineData[1] };
                }).Select(p =>
                {
                    _logger.LogDebug($"LoadTestPreferences (p = {p})");
                    var response = client.PreferencesPostAsync(p, System.Threading.CancellationToken.None).Result;
                    // Here success is 200 OK, not Created; any other status gives a null entry and
                    // the next line is sent.
                    if (response.StatusCode == System.Net.HttpStatusCode.OK)
                    {
                        _logger.LogDebug($"Loaded preference: {p}");
                        return response.Result;
                    }

                    _logger.LogDebug($"Could not load preference: {p}");
                    return null;
                }).ToList();

                _logger.EndMethod(TypeName, nameof(LoadTestPreferences));
            }
            catch (Exception e)
            {
                _logger.LogError(e);
            }
        }

        #endregion LoadTestPreferences

        #region DeleteTestContacts

        /// <summary>
        /// Only the first field of each line is used, as the contact id; a 204 No Content reply
        /// counts as a successful delete.
        /// </summary>
        public void DeleteTestContacts(IApiClient client, string fileName)
        {
            try
            {
                _logger.BeginMethod(TypeName, nameof(DeleteTestContacts));

                var contacts = File.ReadLines(fileName).Select(l =>
                    {
                        _logger.LogDebug($"DeleteTestContacts (l = {l})");
                        var lineData = l.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                        return lineData[0];
                    })
                    .Select(cId =>
                    {
                        _logger.LogDebug($"ContactsDeleteAsync (id = {cId}");
                        // The returned task is cast to Task<ApiResponse<object>> before Result is
                        // read, so the client must return that task type or an
                        // InvalidCastException ends the job in the catch.
                        var response = ((System.Threading.Tasks.Task<ApiResponse<object>>)client.ContactsDeleteAsync(cId, System.Threading.CancellationToken.None)).Result;
                        if (response.StatusCode == System.Net.HttpStatusCode.NoContent)
                        {
                            _logger.LogDebug($"Deleted contact: {cId}");
                            return response.Result;
                        }

                        _logger.LogDebug($"Could not delete contact: {cId}");
                        return null;
                    })
                    .ToList();
            }
            catch (Exception e)
            {
                _logger.LogError(e);
            }

            // Because this sits after the catch, the end is logged here even when a line failed.
            _logger.EndMethod(TypeName, nameof(DeleteTestContacts));
        }

        #endregion DeleteTestContacts

        #region EditTestContacts

        /// <summary>
        /// Expects five fields per line: id, first name, last name, company and email; the id in
        /// the first column chooses which contact the patch targets, and 200 OK counts as success.
        /// </summary>
        public void EditTestContacts(IApiClient client, string fileName)
        {
            try
            {
                _logger.BeginMethod(TypeName, nameof(EditTestContacts));

                var contacts = File.ReadLines(fileName).Select(l =>
                {
                    _logger.LogDebug($"EditTestContacts (l = {l})");
                    var lineData = l.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    // A line without a company, such as "7,Ann,Lee,,x", collapses to four fields
                    // once empty entries are removed, so lineData[4] throws and the remaining
                    // lines are not sent.
                    return new Contact { Id = lineData[0], FirstName = lineData[1], LastName = lineData[2], Company = lineData[3], EmailAddress = lineData[4] };
                }).Select(c =>
                {
                    _logger.LogDebug($"ContactsPatchAsync (c = {c})");
                    var response = client.ContactsPatchAsync(c.Id, c, System.Threading.CancellationToken.None).Result;
                    if (response.StatusCode == System.Net.HttpStatusCode.OK)
                    {
                        _logger.LogDebug($"Edited contact: {c}");
                        return response.Result;
                    }

                    _logger.LogDebug($"Could not edit contact: {c}");
                    return null;
                }).ToList();
            }
            catch (Exception e)
            {
                _logger.LogError(e);
            }

            _logger.EndMethod(TypeName, nameof(EditTestContacts));
        }

        #endregion EditTestContacts

        public void RunMethods(IApiClient apiClient)
        {
            // The paths are relative to the process's working directory, one folder up, and the
            // jobs run in this order: load, delete, edit, then preferences.
            RunIfExists(@"..\FakeNames.csv", apiClient, LoadTestContacts);

            RunIfExists(@"..\DeleteTestContacts.csv", apiClient, DeleteTestContacts);

            RunIfExists(@"..\EditTestContacts.csv", apiClient, EditTestContacts);

            RunIfExists(@"..\Preferences.csv", apiClient, LoadTestPreferences);
        }

        /// <summary>
        /// Accepts any method with the job signature, so all four jobs share one existence check; a
        /// missing file is skipped without a log entry.
        /// </summary>
        private void RunIfExists(string path, IApiClient client, Action<IApiClient, string> method)
        {
            if (File.Exists(path))
            {
                method(client, path);
            }
        }
    }
}
