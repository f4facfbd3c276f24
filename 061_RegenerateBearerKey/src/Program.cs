/*
 * Command-line tool that writes a freshly generated bearer key into the appSettings of a .NET XML
 * config file and can also register a 3scale developer account. Main turns the arguments into
 * CommandOptions, builds the key with CryptoFactory, loads the config into an XmlDocument and
 * hands each change to UpdateOrSetAppSetting, which saves the file after every change. When a
 * rate-limit name is given, three appSettings values are first copied into static properties, and
 * Create3ScaleStuff reads them for its HTTP calls. The account XML that 3scale returns is
 * deserialized into Account and Application, and the first application's id is written back to the
 * config.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Xml;
using System.Xml.Serialization;

namespace RegenerateBearerKey
{
    /// <summary>
    /// XmlRoot binds the root "account" element of the signup response, and each property binds the
    /// child element of the same name, so renaming a property stops that value from deserializing.
    /// </summary>
    [System.Xml.Serialization.XmlRoot("account")]
    public class Account
    {
        public string id { get; set; }
        public DateTime created_at { get; set; }
        public DateTime updated_at { get; set; }
        public string state { get; set; }
        public string org_name { get; set; }
        /// <summary>
        /// The list arrives as an "applications" wrapper holding "application" items, and the code
        /// reads only element 0.
        /// </summary>
        [System.Xml.Serialization.XmlArray("applications")]
        [System.Xml.Serialization.XmlArrayItem("application", typeof(Application))]
        public Application[] applications { get; set; }
    }

    /// <summary>
    /// id goes into the rename URL in Create3ScaleStuff, and application_id is what Main stores as
    /// rateLimitAppID.
    /// </summary>
    public class Application
    {
        public string id { get; set; }
        public string application_id { get; set; }
        [System.Xml.Serialization.XmlArray("keys")]
        [System.Xml.Serialization.XmlArrayItem("key", typeof(string))]
        public string[] keys { get; set; }
    }
    /// <summary>
    /// A utility to reset the bearer key in a web.config to a new value.  This is used to refresh
    /// the key for local dev environments
    /// </summary>
    class Program
    {
        /// <summary>
        /// The entry point for the CLI program :)
        /// </summary>
        static void Main(string[] args)
        {

            // ParseArgs may print help and return invalid options, and when IsValid is false Main
            // does nothing further.
            var options = ParseArgs(args);
            if (options.IsValid)
            {
                // The key is generated even with -nokey or -print. Length counts random bytes, not
                // characters: the default 64 bytes encode to 88 Base64 characters, and dropping
                // the two '=' pads leaves 86.
                var newKey = CryptoFactory.GenerateURLID(options.Length);
                if (!options.NoKey)
                {
                    if (options.PrintDebugInfo)
                    {
                        Console.WriteLine("Generating a new private key");
                    }

                    if (options.PrintDebugInfo || options.PrintKeyInstead)
                    {
                        Console.WriteLine("New private key is : '{0}'", newKey);
                    }
                }

                // ConfigFile is "web.config" unless -sh switched it to the self-hosted config
                // name.
                var pathToFile = Path.Combine(options.FolderToSearch, options.ConfigFile);
                // A missing file ends the run, so a key that was already printed is never written.
                if (!File.Exists(pathToFile))
                {
                    Console.WriteLine("Error: Could not find {0} at {1}", options.ConfigFile, pathToFile);
                    return;
                }

                if (options.PrintDebugInfo)
                {
                    Console.WriteLine("Located web.config at '{0}'", pathToFile);
                }

                var doc = new XmlDocument();
                doc.Load(pathToFile);

                // Print mode skips writing the key but still loads the file, so the rate-limit
                // step below can still run.
                if (!options.PrintKeyInstead)
                {
                    if (!options.NoKey)
                    {
                        // Without -fk an existing non-blank BearerKey is kept as it is.
                        UpdateOrSetAppSetting("BearerKey", newKey, doc, pathToFile, options);
                    }
                }
                if (!string.IsNullOrEmpty(options.RateLimitName))
                {
                    // GetAppSetting prints an error for each missing key, and the account is
                    // created only when all three values are present.
                    ThreeScaleAdminPortalUrl = GetAppSetting("3scaleAdminPortalUrl", doc, options.PrintDebugInfo);
                    ThreeScaleUserEmailDomain = GetAppSetting("3scaleUserEmailDomain", doc, options.PrintDebugInfo);
                    ThreeScaleProviderKey = GetAppSetting("rateLimitProviderKey", doc, options.PrintDebugInfo);
                    if ((ThreeScaleAdminPortalUrl != null) && (ThreeScaleUserEmailDomain != null) && (ThreeScaleProviderKey != null))
                    {
                        // Create3ScaleStuff reads the static properties assigned just above, so
                        // these assignments must come first.
                        var acount = Create3ScaleStuff(options.RateLimitName);
                        if (acount != null)
                        {
                            // Each call saves the file separately, and without -fk a non-blank
                            // rateLimitAppID or rateLimitURL that is already there is left
                            // unchanged.
                            UpdateOrSetAppSetting("rateLimitAppID", acount.applications[0].application_id, doc, pathToFile, options);
                            UpdateOrSetAppSetting("rateLimitURL", Constants.ThreeScaleReportingURL, doc, pathToFile, options);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Signs up a new account, then renames and describes its first application. count is the
        /// retry number, which becomes a suffix on the account name.
        /// </summary>
        private static Account Create3ScaleStuff(string name, int count = 0)
        {
            using (HttpClient client = new HttpClient())
            {
                // For name "api" on machine HOST, count 0 gives "api.HOST" and count 2 gives
                // "api2.HOST". The admin username and email are built from this same string.
                var accountName = name + ((count > 0) ? (count).ToString() : "") + "." + Environment.MachineName;
                var values = new Dictionary<string, string> { 
                    { "provider_key", ThreeScaleProviderKey },
                    { "org_name", accountName },
                    { "username", accountName + "Admin" },
                    { "email", accountName + ThreeScaleUserEmailDomain },
                    { "password", Constants.ThreeScaleDefaultPassword },
                };
                // The call blocks on Result, so Main waits for each HTTP round trip to finish.
                var response = client.PostAsync(ThreeScaleAdminPortalUrl + "signup.xml",
                        new FormUrlEncodedContent(values)
                    ).Result;
                // The body is kept as text so that the failure branches can print it.
                var phrasesFromResponse = "";
                if (response.Content != null)
                {
                    phrasesFromResponse = response.Content.ReadAsStringAsync().Result;
                }
                if (response.IsSuccessStatusCode)
                {
                    try
                    {
                        XmlSerializer serializer = new XmlSerializer(typeof(Account));
                        // The body is read a second time, as a stream, for the serializer after it
                        // was already read as a string above.
                        var stream = response.Content.ReadAsStreamAsync();
                        // Malformed XML makes Deserialize throw, and the catch below handles it.
                        // The null check covers a result that is not an Account.
                        var account = serializer.Deserialize(stream.Result) as Account;
                        if (account == null)
                        {
                            Console.WriteLine("Error: could not aquire a 3scale Account");
                        }
                        else
                        {
                            // The application takes the plain name, without the retry suffix or
                            // machine name.
                            var values2 = new Dictionary<string, string> { 
                                { "provider_key", ThreeScaleProviderKey },
                                { "name", name },
                                { "description", "Hosted application running in vdir " + name + " on " + Environment.MachineName }
                    };
                            // The PUT goes to accounts/{account id}/applications/{application
                            // id}.xml. Its status is only printed, so the account is returned even
                            // when the rename fails.
                            var renameAppID = client.PutAsync(ThreeScaleAdminPortalUrl + "accounts/" + account.id + "/applications/" + account.applications[0].id + ".xml",
                                new FormUrlEncodedContent(values2)
                                ).Result;
                            if (renameAppID.Content != null)
                            {
                                Console.WriteLine(renameAppID.Content.ReadAsStringAsync().Result);
                            }
                            Console.WriteLine("Rename status code was: " + renameAppID.StatusCode);
                            return account;
                        }



                    }
                    catch
                    {
                        // Any exception from deserializing or from the rename call lands here, and
                        // the method then returns null.
                        Console.WriteLine("Error: could not aquire a 3scale Account ");
                        Console.WriteLine("Response was: " + response.StatusCode);
                        Console.WriteLine("Response Text:" + phrasesFromResponse);
                    }
                }
                else
                {
                    // Only a 422 whose text reports the email as taken is retried. With count < 3
                    // the sign-up is tried with no suffix, then with suffixes 1, 2 and 3, so there
                    // are at most four attempts.
                    if (((int)response.StatusCode == 422) && phrasesFromResponse.Contains("Email has already been taken") && (count < 3))
                    {
                        return Create3ScaleStuff(name, count + 1);
                    }
                    Console.WriteLine("Error: could not aquire a 3scale Account ");
                    Console.WriteLine("Response was: " + response.StatusCode);
                    Console.WriteLine("Response Text:" + phrasesFromResponse);
                }
            }
            // Null tells Main to write nothing to the config.
            return null;
        }

        /// <summary>
        /// Main assigns these from appSettings before it calls Create3ScaleStuff, which reads them.
        /// </summary>
        private static string ThreeScaleAdminPortalUrl { get; set; }
        private static string ThreeScaleProviderKey { get; set; }
        public static string ThreeScaleUserEmailDomain { get; set; }

        /// <summary>
        /// Looks up the value attribute of the appSettings add element whose key matches. It prints
        /// an error whenever the key is absent and returns null, and Main treats that null as "do
        /// not create the account".
        /// </summary>
        private static string GetAppSetting(string setting, XmlDocument doc, bool debug = false)
        {
            var existingNodeAtr = doc.SelectSingleNode("/configuration/appSettings/add[@key = \"" + setting + "\"]/@value") as XmlAttribute;

            if (existingNodeAtr != null)
            {
                if (debug)
                {
                    Console.WriteLine("Locate appSettings entry with key \"{0}\"", setting);
                }
                return existingNodeAtr.Value;
            }
            else
            {
                Console.WriteLine("Error: Could not locate an appSettings entry with key '" + setting + "'");
            }
            return null;
        }
        /// <summary>
        /// Writes one appSettings entry. An existing entry is replaced only under -fk or when its
        /// value is empty or whitespace. A missing entry is added at the end of appSettings. If
        /// there is no appSettings element, nothing is written.
        /// </summary>
        private static void UpdateOrSetAppSetting(string setting, string value, XmlDocument doc, string path, CommandOptions options)
        {
            var existingNodeAtr = doc.SelectSingleNode("/configuration/appSettings/add[@key = \"" + setting + "\"]/@value") as XmlAttribute;

            if (existingNodeAtr != null)
            {
                if (options.ForceNewKey || string.IsNullOrWhiteSpace(existingNodeAtr.Value))
                {
                    existingNodeAtr.Value = value;
                    // The whole document is saved at once, so each setting is kept even if a later
                    // step fails.
                    doc.Save(path);

                    if (options.PrintDebugInfo)
                    {
                        Console.WriteLine("Saved document.");
                    }
                }
                else
                {
                    if (options.PrintDebugInfo)
                    {
                        Console.WriteLine("Warning: BearerKey already exists.  If you want to regenerate a new key, set to empty string");
                    }
                }
            }
            else
            {
                if (options.PrintDebugInfo)
                {
                    Console.WriteLine("Warning: Could not locate an appSettings entry with key '" + setting + "'");
                    Console.WriteLine("A new entry will be added");
                }

                // A missing appSettings element is not created here; the error below is reported
                // instead.
                var appsettings = doc.SelectSingleNode("/configuration/appSettings") as XmlElement;

                if (appsettings != null)
                {
                    // The new element is built as <add key="..." value="..."/>, the same shape the
                    // XPath lookups above search for.
                    var newElement = doc.CreateElement("add");
                    var att = doc.CreateAttribute("key");
                    att.Value = setting;
                    newElement.Attributes.Append(att);

                    var val = doc.CreateAttribute("value");
                    val.Value = value;
                    newElement.Attributes.Append(val);

                    appsettings.AppendChild(newElement);
                    doc.Save(path);

                    if (options.PrintDebugInfo)
                    {
                        Console.WriteLine("Saved document.");
                    }
                }
                else
                {
                    Console.WriteLine("Error: Could not find the appSettings element in web.config");
                }
            }
        }

        /// <summary>
        /// Holds the parsed switches. The constructor sets the defaults that apply when a switch is
        /// absent: 64 bytes, no debug output, key writing enabled and web.config as the file.
        /// </summary>
        private class CommandOptions
        {
            protected bool isValid = true;
            public CommandOptions()
            {
                Length = 64;
                PrintDebugInfo = false;
                NoKey = false;
                ConfigFile = "web.config";
            }
            public bool IsValid
            {
                // isValid only records parse errors and help. Without a folder the options are
                // still invalid, even in print mode.
                get { return isValid && (!string.IsNullOrEmpty(FolderToSearch)); }
                set { this.isValid = value; }
            }
            public string FolderToSearch { get; set; }

            public int Length { get; set; }
            public bool PrintDebugInfo { get; set; }
            public bool PrintKeyInstead { get; set; }
            public string RateLimitName { get; set; }
            public bool NoKey { get; set; }
            public bool ForceNewKey { get; set; }
            public string ConfigFile { get; set; }
            public bool IsSelfHosted { get; set; }
        }

        /// <summary>
        /// Walks the arguments in order. A switch that takes a value records itself in currentArg,
        /// and each following non-switch argument becomes that value. For "-l C:\site -s 32 -v",
        /// FolderToSearch becomes C:\site and Length becomes 32, and debug output is switched on.
        /// </summary>
        private static CommandOptions ParseArgs(string[] args)
        {
            CommandOptions options = new CommandOptions();

            // With no arguments help is printed, and the options stay invalid because
            // FolderToSearch is empty.
            if (args.Length == 0)
            {
                PrintHelp();
                return options;
            }

            string currentArg = null;

            foreach (var arg in args)
            {
                // The argument is lowercased and stripped of leading '-' and '/', so "/L", "-l"
                // and "--location" all match. Only the spellings listed in the cases are
                // recognised.
                switch (arg.ToLower().TrimStart(new[] { '-', '/' }))
                {
                    case "location":
                    case "l":
                        currentArg = "l";

                        // currentArg stays set, so a second bare value after -l replaces the
                        // first.
                        continue;

                    case "selfhosted":
                    case "sh":
                        currentArg = "sh";
                        options.IsSelfHosted = true;
                        options.ConfigFile = "act.web.api.hosting.exe.config";
                        continue;

                    case "forsenewkey":
                    case "fk":
                        currentArg = "fk";
                        options.ForceNewKey = true;
                        continue;

                    case "debug":
                    case "verbose":
                    case "v":
                        // Setting currentArg to "v" means a bare word after -v falls to the final
                        // else and makes the options invalid.
                        currentArg = "v";
                        options.PrintDebugInfo = true;
                        continue;

                    case "print":
                    case "p":
                        // -p and -nokey leave currentArg unchanged, so a value after them still
                        // goes to the previous value-taking switch.
                        options.PrintKeyInstead = true;
                        continue;

                    case "size":
                    case "s":
                        currentArg = "s";
                        continue;

                    case "help":
                    case "?":
                        // Help marks the options invalid, so Main stops after the text is shown.
                        options.IsValid = false;
                        PrintHelp();
                        currentArg = "?";
                        continue;
                    case "ratelimit":
                    case "rl":
                        currentArg = "rl";
                        continue;
                    case "nokey":
                        options.NoKey = true;
                        continue;

                }

                if (currentArg == "l")
                {
                    options.FolderToSearch = arg;
                    // A quoted Windows path with a trailing backslash, such as "C:\site\", arrives
                    // as C:\site" because the backslash escapes the quote. The quote is then
                    // swapped back for a backslash.
                    if (options.FolderToSearch.EndsWith("\""))
                    {
                        options.FolderToSearch = arg.Substring(0, arg.Length - 1) + "\\";
                    }
                }
                else if (currentArg == "s")
                {
                    int i;
                    // A size of 0 produces an empty key, and text that is not a number makes the
                    // options invalid.
                    if (int.TryParse(arg, out i))
                    {
                        options.Length = i;
                    }
                    else
                    {
                        options.IsValid = false;
                        Console.WriteLine("Could not parse {0} as a valid number. [Size] must be a valid integer of bytes", arg);
                    }
                }
                else if (currentArg == "rl")
                {
                    options.RateLimitName = arg;
                }
                else
                {
                    // A bare argument with no pending value-taking switch is rejected.
                    options.IsValid = false;
                }
            }

            // Help runs skip this message, and their options are already invalid anyway.
            if (!options.PrintKeyInstead && string.IsNullOrEmpty(options.FolderToSearch) && currentArg != "?")
            {
                options.IsValid = false;
                Console.WriteLine("Error:  Must provide a folder to search or run RegenerateBearerKey in print key mode (-print)");
            }

            return options;
        }

        private static void PrintHelp()
        {
            Console.Write("Regenerate Bearer Key. Version ");
            // The version comes from the assembly metadata.
            Console.WriteLine(typeof(Program).Assembly.GetName().Version);
            Console.WriteLine();
            Console.WriteLine();
            Console.WriteLine("OPTIONS:");
            Console.WriteLine();
            PrintCommand("-l {location}", "The directory to search the web.config/act.web.api.hosting.exe.config.", "   ");
            PrintCommand("-location {location}", "The same as -l", "   ");
            PrintCommand("-sh {selfhosted}", "Configuring self-hosting API.", "   ");
            PrintCommand("-selfhosted {selfhosted}", "The same as -sh", "   ");
            PrintCommand("-fk {forseNewKey}", "Forces regenerating a new BearerKey.", "   ");
            PrintCommand("-forseNewKey {forseNewKey}", "The same as -fk", "   ");
            PrintCommand("-rl {account name}", "Create a new developer account", "   ");
            PrintCommand("-ratelimit {account name}", "The same as -rl", "   ");
            PrintCommand("-nokey", "prevents regenerating a new BearerKey", "   ");
            PrintCommand("-v", "Prints additional information during execution", "   ");
            PrintCommand("-p", "Prints the key instead of modifying the web.config file", "   ");
            PrintCommand("-print", "The same as -p", "   ");
            PrintCommand("-s {size}", "The size of the key to generate in bytes. Default 64", "   ");
            PrintCommand("-size {size}", "The same as -s", "   ");

            Console.WriteLine();
            Console.WriteLine();
            Console.WriteLine("NOTES:");
            Console.WriteLine("When setup ratelimit's for an api you will need these entries in the appSettings of the web.config");
            Console.WriteLine();
            Console.WriteLine("<add key=\"3scaleAdminPortalUrl\" value=\"https://[organization]-admin.3scale.net/admin/api/\" />");
            Console.WriteLine("<add key=\"3scaleUserEmailDomain\" value=\"@[domain]\" />");
            Console.WriteLine("<add key=\"rateLimitProviderKey\" value=\"[providerkey]\" />");
        }

        /// <summary>
        /// Prints a two-column row. The command is padded to half the console width, and the
        /// description is cut into chunks of that width; later chunks start under a blank column of
        /// the same width. With width 40, a 70-character description prints as 40 characters and
        /// then 30.
        /// </summary>
        private static void PrintCommand(string command, string description, string indent = "   ")
        {
            var width = Console.WindowWidth / 2;

            command = indent + command;

            command += new string(' ', width - command.Length);

            while (description.Length > 0)
            {
                var text = description.Substring(0, Math.Min(width, description.Length));

                Console.Write(command + text);
                // No newline is written between chunks; only the last chunk ends its line.
                command = new string(' ', width);
                if (description.Length > width)
                {
                    description = description.Substring(width, description.Length - width);
                }
                else
                {
                    Console.WriteLine();
                    break;
                }
            }
        }
    }
}
