using System;
using System.IO;
using ActMailmerge.AWS;
using Tests;
using Xunit;

// AwsManager in an application domain whose configuration file points AWSEndpoint at the local DynamoDB stand-in.
public sealed class Aws : MarshalByRefObject
{
    public static Aws In(string endpoint)
    {
        string config = Path.Combine(Path.GetTempPath(), "aws-" + Guid.NewGuid().ToString("N") + ".config");
        File.WriteAllText(config, "<configuration><appSettings><add key=\"AWSEndpoint\" value=\"" + endpoint + "\"/></appSettings></configuration>");
        var domain = AppDomain.CreateDomain("aws", null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = config });
        return (Aws)domain.CreateInstanceAndUnwrap(typeof(Aws).Assembly.FullName, typeof(Aws).FullName);
    }

    // Saves the preference and returns the error text, if any (exceptions do not cross application domains).
    public string Save(string id, string preference)
    {
        using (var manager = new AwsManager("AKIDEXAMPLE", "secret", "eu-west-1"))
            try { manager.SaveDataAsync(new MailmergePreference { Id = id, Preference = preference }).Wait(); return null; }
            catch (Exception e) { return e.GetBaseException().Message; }
    }

    public string Load(string id)
    {
        using (var manager = new AwsManager("AKIDEXAMPLE", "secret", "eu-west-1")) return manager.LoadData(id)?.Preference;
    }
}

public class AwsManagerTests
{
    [Fact]
    public void SavesAndLoadsAPreference()
    {
        using (var dynamo = new DynamoDb("secret"))
        {
            var aws = Aws.In(dynamo.Http.Url);
            Assert.Null(aws.Save("Demo/1", "{\"Port\":25}"));
            Assert.Equal("{\"Port\":25}", aws.Load("Demo/1"));
            Assert.Null(aws.Load("Demo/2"));
            Assert.Equal(new[] { "DynamoDB_20120810.PutItem DynamoDB_20120810.", "DynamoDB_20120810.GetItem DynamoDB_20120810.", "DynamoDB_20120810.GetItem DynamoDB_20120810." }, dynamo.Calls);
        }
    }

    [Fact]
    public void ARejectedRequestFails()
    {
        using (var dynamo = new DynamoDb("another secret"))
            Assert.Contains("400", Aws.In(dynamo.Http.Url).Save("Demo/1", "{}"));
    }
}
