using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Threading;
using System.Web.Script.Serialization;
using System.Windows.Forms;
using IKC_Activator;
using NUnit.Framework;

[assembly: Apartment(ApartmentState.STA)]

/// <summary>
/// Drives the form on the test's thread and reads what stubs/services.py recorded.
/// </summary>
[SetUpFixture]
public class Harness
{
    const string Stubs = "http://127.0.0.1:8088/";

    public static ApplicationSettingsBase Settings =>
        (ApplicationSettingsBase)typeof(ActivatorForm).Assembly.GetType("IKC_Activator.Properties.Settings").GetProperty("Default").GetValue(null);

    /// <summary>
    /// Mono's settings provider reads the entry assembly's config, and a test domain has none, so
    /// this copies the test's config (stubs/IKC_Activator.exe.config) into the program's settings.
    /// </summary>
    [OneTimeSetUp]
    public void UseStubConfig()
    {
        var section = (ClientSettingsSection)ConfigurationManager.GetSection("applicationSettings/IKC_Activator.Properties.Settings");
        foreach (SettingElement setting in section.Settings)
            Settings[setting.Name] = setting.Value.ValueXml.InnerText;
    }

    public static T Get<T>(Form form, string name) where T : Control => (T)form.Controls.Find(name, true).Single();

    public static void PumpUntil(Func<bool> done, int milliseconds = 10000)
    {
        var clock = Stopwatch.StartNew();
        while (!done() && clock.ElapsedMilliseconds < milliseconds)
        {
            Application.DoEvents();
            Thread.Sleep(10);
        }
    }

    /// <summary>Runs act, closing each message box it shows; returns how many it showed.</summary>
    public static int ClosingMessageBoxes(Action act)
    {
        int shown = 0;
        var timer = new System.Windows.Forms.Timer { Interval = 100 };
        timer.Tick += (s, e) =>
        {
            foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
            {
                shown++;
                box.Close();
            }
        };
        timer.Start();
        try { act(); }
        finally { timer.Dispose(); }
        return shown;
    }

    public static List<Dictionary<string, object>> Recorded(string list)
    {
        using (var client = new WebClient())
            return new JavaScriptSerializer().Deserialize<List<Dictionary<string, object>>>(client.DownloadString(Stubs + list));
    }
}
