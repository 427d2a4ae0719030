/*
 * Checks that CloudLogger.SendMsgToSplunk posts events with their fields and one shared session
 * id, and that it returns an empty reply when the collector refuses or cannot be reached.
 */
using System.Collections.Generic;
using System.Linq;
using IKC_Activator;
using NUnit.Framework;
using static Harness;

/// <summary>Event logging: CloudLogger.SendMsgToSplunk.</summary>
public class CloudLoggerTests
{
    [Test]
    public void AnEventReachesTheCollectorWithItsFieldsAndTheRunsSessionId()
    {
        CloudLogger.taxYear = "2015";
        // The message holds quotes, backslashes and a newline, so comparing Message exactly shows
        // they come through serialization unchanged.
        string reply = CloudLogger.SendMsgToSplunk("first \"C:\\tt2015\"\nline");
        CloudLogger.SendMsgToSplunk("second");

        var recorded = Recorded("events");
        // Other tests also record events, so only the last two entries belong to this test.
        var events = recorded.Skip(recorded.Count - 2).ToList();
        Assert.That(reply, Does.Contain("Success"));
        // SessionId is compared with itself here because its value is generated at run time.
        Assert.That(events[0], Is.EquivalentTo(new Dictionary<string, object> {
            ["ApplicationName"] = "TTDCA Activation Tool TY18 and prior", ["Message"] = "first \"C:\\tt2015\"\nline",
            ["SessionId"] = events[0]["SessionId"], ["TaxYear"] = "2015", ["Product"] = CloudLogger.prodName }));
        Assert.That(events[1]["SessionId"], Is.EqualTo(events[0]["SessionId"]).And.Not.Empty);
    }

    [TestCase("http://127.0.0.1:8088/services/collector/nowhere")]
    [TestCase("http://127.0.0.1:9/services/collector/event")]
    public void ACollectorThatRefusesOrCannotBeReachedGivesAnEmptyReply(string url)
    {
        // The original URL is restored in finally so that later tests still post to the working
        // collector.
        object collector = Settings["EventCollectorUrl"];
        Settings["EventCollectorUrl"] = url;
        try { Assert.That(CloudLogger.SendMsgToSplunk("lost"), Is.Empty); }
        finally { Settings["EventCollectorUrl"] = collector; }
    }
}
