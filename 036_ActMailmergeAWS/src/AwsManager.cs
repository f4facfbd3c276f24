/*
 * Stores and reads MailmergePreference records, each an Id string and a Preference string, in
 * DynamoDB through its JSON-over-HTTP API, signing every request with AWS Signature Version 4.
 * SaveDataAsync and LoadDataAsync build PutItem and GetItem bodies and pass them to
 * SendRequestAsync, which sends them with the operation named in the X-Amz-Target header.
 * GetAuthHeader builds the signature from a canonical request with the Hash, Hmac, GetSignatureKey
 * and HexEncode helpers. The endpoint, host and HttpClient are fixed in the constructor and shared
 * by all calls. The host is both sent and signed, so the two always agree.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using ActMailmerge.Logging;
using Newtonsoft.Json;

namespace ActMailmerge.AWS
{
    public sealed class AwsManager : IDisposable
    {
        private readonly string accessKey;
        private readonly string secretKey;
        private readonly string regionName;
        /// <summary>
        /// Used in the default host name, the credential scope and the signing key, so these three
        /// stay consistent.
        /// </summary>
        private readonly string serviceName = "dynamodb";
        private readonly string endpoint;
        private readonly string host;
        private readonly HttpClient httpClient;
        /// <summary>
        /// Sent as TableName in both the PutItem and GetItem bodies.
        /// </summary>
        private readonly string tableName = "DynamoDB_20120810.";
        /// <summary>
        /// Lets Dispose run more than once while disposing the client only on the first call.
        /// </summary>
        private bool disposed;

        public AwsManager(string accessKey, string secretKey, string regionName)
        {
            this.accessKey = accessKey;
            this.secretKey = secretKey;
            this.regionName = regionName;
            this.host = $"{serviceName}.{regionName}.amazonaws.com";
            this.endpoint = $"https://{host}/";
            // The appSetting AWSEndpoint (a URL) sends the requests to another host, such as a local listener in runs,
            // and they are signed for that host.
            string setting = ConfigurationManager.AppSettings["AWSEndpoint"];
            if (!string.IsNullOrEmpty(setting))
            {
                this.endpoint = setting;
                this.host = new Uri(setting).Authority;
            }
            // A single client serves every request for the life of this instance and is released
            // in Dispose.
            this.httpClient = new HttpClient();
        }

        public async Task SaveDataAsync(MailmergePreference data)
        {
            // Each attribute uses DynamoDB's typed form, a map from the type "S" (string) to the
            // value.
            var request = new
            {
                TableName = tableName,
                Item = new Dictionary<string, object>
                {
                    ["Id"] = new Dictionary<string, object>
                    {
                        ["S"] = data.Id
                    },
                    ["Preference"] = new Dictionary<string, object>
                    {
                        ["S"] = data.Preference
                    }
                }
            };

            var json = JsonConvert.SerializeObject(request);
            // The response body is discarded. A non-success status still throws from
            // SendRequestAsync.
            await SendRequestAsync(json, "DynamoDB_20120810.PutItem");
        }

        public void SaveData(MailmergePreference data)
        {
            // Starts the save on the thread pool and returns at once, so the caller neither waits
            // for the save nor sees its exceptions.
            Task.Run(() => SaveDataAsync(data));
        }

        public async Task<MailmergePreference> LoadDataAsync(string id)
        {
            var item = new
            {
                TableName = tableName,
                Key = new Dictionary<string, object>
                {
                    ["Id"] = new Dictionary<string, object>
                    {
                        ["S"] = id
                    }
                }
            };

            var json = JsonConvert.SerializeObject(item);

            var data = await SendRequestAsync(json, "DynamoDB_20120810.GetItem");

            // An empty or whitespace body yields null instead of a parse attempt.
            if (string.IsNullOrWhiteSpace(data))
            {
                return null;
            }

            var jsonObject = JsonConvert.DeserializeObject<Dictionary<string, object>>(data);

            if (jsonObject == null)
            {
                return null;
            }

            // GetItem answers a key with no stored record by leaving out Item, which yields null
            // here.
            if (!jsonObject.TryGetValue("Item", out object itemObject))
            {
                return null;
            }

            // Round-trips the untyped Item through JSON to reshape it into attribute name, then
            // type, then value.
            var itemDictionary = JsonConvert.DeserializeObject<Dictionary<string, Dictionary<string, string>>>(JsonConvert.SerializeObject(itemObject));
            if (itemDictionary == null)
            {
                return null;
            }

            // A record is returned only when Id and Preference are both present as "S" strings.
            // Any missing piece gives null.
            if (itemDictionary.TryGetValue("Id", out var idObject))
            {
                if (idObject.TryGetValue("S", out var storedId))
                {
                    if (itemDictionary.TryGetValue("Preference", out var preferenceObject))
                    {
                        if (preferenceObject.TryGetValue("S", out var preference))
                        {
                            var result = new MailmergePreference();
                            result.Id = storedId;
                            result.Preference = preference;

                            return result;
                        }
                    }
                }
            }

            return null;
        }

        public MailmergePreference LoadData(string id)
        {
            // Runs the async load on the thread pool and blocks on Result, so failures arrive
            // wrapped in an AggregateException.
            return Task.Run(async () => await LoadDataAsync(id)).Result;
        }

        private async Task<string> SendRequestAsync(string json, string target)
        {
            Logger.Instance.Log($"Requested {target}");

            // One instant feeds both the X-Amz-Date header and the date in the credential scope,
            // so they cannot disagree across midnight.
            var now = DateTime.UtcNow;
            var amzDate = now.ToString("yyyyMMddTHHmmssZ", CultureInfo.InvariantCulture);
            var dateStamp = now.ToString("yyyyMMdd", CultureInfo.InvariantCulture);

            var content = new StringContent(json, Encoding.UTF8, "application/x-amz-json-1.0");
            // Sent as signed: StringContent adds "; charset=utf-8", which the signature does not cover.
            content.Headers.ContentType = new MediaTypeHeaderValue("application/x-amz-json-1.0");

            using (var request = new HttpRequestMessage(HttpMethod.Post, endpoint))
            {
                request.Content = content;

                // Every DynamoDB operation posts to "/" with no query string. The target header
                // chooses the operation.
                var authHeader = GetAuthHeader("POST", "/", "", json, amzDate, dateStamp, target);

                request.Headers.Authorization = new AuthenticationHeaderValue("AWS4-HMAC-SHA256", authHeader);
                request.Headers.Host = host;
                request.Headers.Add("X-Amz-Date", amzDate);
                request.Headers.Add("X-Amz-Target", target);
                request.Headers.Add("X-Amz-Content-Sha256", "UNSIGNED-PAYLOAD");

                using (var response = await httpClient.SendAsync(request))
                {
                    // The body is read before the status check so an error response's text can be
                    // logged.
                    var data = await response.Content.ReadAsStringAsync();

                    if (!response.IsSuccessStatusCode)
                    {
                        Logger.Instance.Log($"{(int)response.StatusCode}-{response.StatusCode}:{data}", LogLevel.Error);
                    }

                    // Throws HttpRequestException for any non-success status, after the log entry
                    // above.
                    response.EnsureSuccessStatusCode();
                    return data;
                }
            }
        }

        private string GetAuthHeader(string method, string canonicalUri, string canonicalQuery, string payload, string amzDate, string dateStamp, string amzTarget)
        {
            // Header names are lowercase and sorted, and each line ends in "\n". They must match
            // what is actually sent, or the service computes a different signature.
            var canonicalHeaders = $"content-type:application/x-amz-json-1.0\nhost:{host}\nx-amz-date:{amzDate}\nx-amz-target:{amzTarget}\n";
            var signedHeaders = "content-type;host;x-amz-date;x-amz-target";
            // The last part is the hex SHA-256 of the exact JSON string posted as the body.
            var canonicalRequest = $"{method}\n{canonicalUri}\n{canonicalQuery}\n{canonicalHeaders}\n{signedHeaders}\n{Hash(payload)}";
            var credentialScope = $"{dateStamp}/{regionName}/{serviceName}/aws4_request";
            var stringToSign = $"AWS4-HMAC-SHA256\n{amzDate}\n{credentialScope}\n{Hash(canonicalRequest)}";
            var signingKey = GetSignatureKey(secretKey, dateStamp, regionName, serviceName);
            var signature = HexEncode(Hmac(signingKey, stringToSign));
            // Produces "Credential=<key>/<yyyyMMdd>/<region>/dynamodb/aws4_request,
            // SignedHeaders=..., Signature=<64 hex chars>".
            return $"Credential={accessKey}/{credentialScope}, SignedHeaders={signedHeaders}, Signature={signature}";
        }

        private static string HexEncode(byte[] data)
        {
            // Two lowercase hex digits per byte, so 0x0A becomes "0a" and a 32-byte HMAC becomes
            // 64 characters.
            StringBuilder builder = new StringBuilder(data.Length * 2);

            for (int i = 0; i < data.Length; i++)
            {
                builder.AppendFormat("{0:x2}", data[i]);
            }

            return builder.ToString();
        }

        private static byte[] Hmac(byte[] key, string data)
        {
            using (var hmac = new HMACSHA256(key))
            {
                return hmac.ComputeHash(Encoding.UTF8.GetBytes(data));
            }
        }

        private static string Hash(string data)
        {
            using (var sha256 = SHA256.Create())
            {
                return HexEncode(sha256.ComputeHash(Encoding.UTF8.GetBytes(data)));
            }
        }

        private static byte[] GetSignatureKey(string key, string dateStamp, string regionName, string serviceName)
        {
            // Derives the key step by step: the date is keyed by "AWS4" plus the secret, then the
            // region, then the service, then "aws4_request". The result is only valid for that
            // day, region and service.
            return Hmac(Hmac(Hmac(Hmac(Encoding.UTF8.GetBytes("AWS4" + key), dateStamp), regionName), serviceName), "aws4_request");
        }

        public void Dispose()
        {
            if (!this.disposed)
            {
                this.httpClient.Dispose();
                this.disposed = true;
            }
        }
    }
}
