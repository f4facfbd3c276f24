using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json.Linq;

namespace Tests
{
    // A local stand-in for DynamoDB's JSON API in tests: PutItem and GetItem on items kept by table and Id, each request's
    // target and AWS4-HMAC-SHA256 signature checked as the service does; errors answer 400 with the service's error type.
    sealed class DynamoDb : IDisposable
    {
        public readonly Listener Http;
        public readonly List<string> Calls = new List<string>();
        readonly Dictionary<string, JToken> items = new Dictionary<string, JToken>();

        public DynamoDb(string secretKey)
        {
            Http = new Listener(ctx =>
            {
                string body = new StreamReader(ctx.Request.InputStream).ReadToEnd(), target = ctx.Request.Headers["X-Amz-Target"];
                var request = JObject.Parse(body);
                lock (Calls) Calls.Add(target + " " + request["TableName"]);
                string error = Signed(ctx.Request.Headers, body, secretKey) ? null : "InvalidSignatureException";
                string key = request["TableName"] + "/" + (request["Item"] ?? request["Key"])?["Id"]?["S"];
                if (error == null && target == "DynamoDB_20120810.PutItem") lock (items) items[key] = request["Item"];
                else if (error == null && target == "DynamoDB_20120810.GetItem") lock (items) { Listener.Reply(ctx, items.ContainsKey(key) ? new JObject { ["Item"] = items[key] }.ToString() : "{}"); return; }
                else error = error ?? "UnknownOperationException";
                if (error != null) { ctx.Response.StatusCode = 400; lock (Calls) Calls.Add(error); }
                Listener.Reply(ctx, error == null ? "{}" : "{\"__type\":\"com.amazon.coral.service#" + error + "\"}", "application/x-amz-json-1.0");
            });
        }

        // Recomputes the signature from the headers the request names as signed, with the values it arrived with.
        static bool Signed(System.Collections.Specialized.NameValueCollection headers, string body, string secretKey)
        {
            string[] auth = (headers["Authorization"] ?? "").Replace("AWS4-HMAC-SHA256 ", "").Split(new[] { ", " }, StringSplitOptions.None);
            string Part(string name) => auth.FirstOrDefault(a => a.StartsWith(name + "="))?.Substring(name.Length + 1) ?? "";
            string[] scope = Part("Credential").Split('/'), signed = Part("SignedHeaders").Split(';');
            if (scope.Length != 5) return false;
            string canonical = "POST\n/\n\n" + string.Concat(signed.Select(h => h + ":" + headers[h]?.Trim() + "\n")) + "\n" + Part("SignedHeaders") + "\n" + Hex(SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes(body)));
            string toSign = "AWS4-HMAC-SHA256\n" + headers["X-Amz-Date"] + "\n" + string.Join("/", scope.Skip(1)) + "\n" + Hex(SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes(canonical)));
            byte[] key = Encoding.UTF8.GetBytes("AWS4" + secretKey);
            foreach (string step in scope.Skip(1).Concat(new[] { toSign })) key = new HMACSHA256(key).ComputeHash(Encoding.UTF8.GetBytes(step));
            return Hex(key) == Part("Signature");
        }

        static string Hex(byte[] data) => string.Concat(data.Select(b => b.ToString("x2")));

        public void Dispose() => Http.Dispose();
    }
}
