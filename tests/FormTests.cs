using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using IKC_Activator;
using NUnit.Framework;
using static Harness;

/// <summary>The form's jobs (shared/JOBS.md 1 to 6), through the form as Program.Main makes it.</summary>
public class FormTests
{
    ActivatorForm form;
    int eventsBefore;
    readonly List<string> installs = new List<string>();

    [SetUp]
    public void CountEvents() => eventsBefore = Recorded("events").Count;

    [TearDown]
    public void CloseAndUninstall()
    {
        if (form != null && !form.IsDisposed) form.Dispose();
        foreach (string folder in installs) Directory.Delete(folder, true);
        installs.Clear();
    }

    void Open()
    {
        form = new ActivatorForm();
        form.Show();
        PumpUntil(() => form.ContainsFocus, 2000);
    }

    List<Dictionary<string, object>> Events() => Recorded("events").Skip(eventsBefore).ToList();

    List<string> Messages() => Events().Select(e => (string)e["Message"]).ToList();

    string Text(string name) => Get<Control>(form, name).Text;

    string Joined(params string[] names) => string.Concat(names.Select(Text));

    static readonly string[] InstallKeyBoxes = { "IKCtextBox1", "IKCtextBox2", "IKCtextBox3", "IKCtextBox4", "IKCtextBox5", "IKCtextBox6" };
    static readonly string[] ComputerKeyBoxes = { "computerKeyBox1", "computerKeyBox2", "computerKeyBox3", "computerKeyBox4" };

    /// <summary>Writes TTConfig.ini where an installed product keeps it, e.g. folder "tt2016".</summary>
    string Install(string folder, params string[] lines)
    {
        string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Intuit Canada", folder);
        Directory.CreateDirectory(dir);
        installs.Add(dir);
        string path = Path.Combine(dir, "TTConfig.ini");
        File.WriteAllLines(path, lines);
        return path;
    }

    int ChooseYear(string year) => ClosingMessageBoxes(() => Get<ComboBox>(form, "TaxYearComboBox").SelectedItem = year);

    [Test]
    public void Start_OpensTheFormInEnglishAndLogsIt()
    {
        bool english = false;
        string[] texts = null;
        EventHandler look = null;
        look = (s, e) =>
        {
            Application.Idle -= look;
            form = Application.OpenForms.OfType<ActivatorForm>().Single();
            english = Get<RadioButton>(form, "radioEnglishBtn").Checked;
            texts = new[] { "TaxYear", "IKCLabel", "computerKey", "activateBtn", "closeBtn", "TaxYearComboBox" }.Select(Text).ToArray();
            form.Close();
        };
        Application.Idle += look;
        typeof(ActivatorForm).Assembly.EntryPoint.Invoke(null, null);

        Assert.That(english);
        Assert.That(texts, Is.EqualTo(new[] { "Tax year:", "The installation Key:", "Your Computer key:", "Activate", "Close", "Select" }));
        Assert.That(Messages(), Does.Contain("Initialized activation tool"));
    }

    [Test]
    public void Activate_StopsAtTheFirstMissingInputAndSendsNothing()
    {
        Open();
        int activations = Recorded("activations").Count;
        Button activate = Get<Button>(form, "activateBtn");
        Assert.That(ClosingMessageBoxes(activate.PerformClick), Is.EqualTo(1));
        Install("tt2017");
        ChooseYear("2017");
        Get<TextBox>(form, "IKCtextBox1").Text = "ABC";
        Assert.That(ClosingMessageBoxes(activate.PerformClick), Is.EqualTo(1));
        foreach (string box in InstallKeyBoxes) Get<TextBox>(form, box).Text = "WXYZ".Substring(0, Get<TextBox>(form, box).MaxLength);
        Get<TextBox>(form, "computerKeyBox4").Text = "1234";
        Assert.That(ClosingMessageBoxes(activate.PerformClick), Is.EqualTo(1));

        Assert.That(Messages().Where(m => m.StartsWith("Error")), Is.EqualTo(new[] {
            "Error: tax year missing/incomplete", "Error: ikc missing/incomplete", "Error: computer key missing/incomplete" }));
        Assert.That(Recorded("activations").Count, Is.EqualTo(activations));
    }

    [Test]
    public void Activate_CompleteKeysAreRefusedByTheServiceAndTheConfigStays()
    {
        string config = Install("tt2018", "InstCode0=AAA1111BBB2222CCC3333", "ActCode0=");
        Open();
        ChooseYear("2018");
        string[] computerKey = { "ABC", "DEF", "GHI", "1234" };
        for (int i = 0; i < 4; i++) Get<TextBox>(form, ComputerKeyBoxes[i]).Text = computerKey[i];
        Button activate = Get<Button>(form, "activateBtn"), close = Get<Button>(form, "closeBtn");
        int activations = Recorded("activations").Count;

        var buttonsEnabled = new List<bool>();
        close.EnabledChanged += (s, e) => buttonsEnabled.Add(activate.Enabled || close.Enabled);

        int boxes = ClosingMessageBoxes(() =>
        {
            activate.PerformClick();
            PumpUntil(() => buttonsEnabled.Count == 2);
        });

        var sent = Recorded("activations").Skip(activations).Single();
        var fields = (Dictionary<string, object>)sent["fields"];
        Assert.That(sent["year"], Is.EqualTo("18"));
        Assert.That(fields["MediaCode"], Is.EqualTo("AAA1111BBB2222CCC3333"));
        Assert.That(fields["MachineID"], Is.EqualTo("ABCDEFGHI1234"));
        Assert.That(fields["Service"], Is.EqualTo("QuickTaxTY18"));
        Assert.That(boxes, Is.EqualTo(1));
        Assert.That(Messages().Last(), Is.EqualTo("Error: Forbidden"));
        Assert.That(buttonsEnabled, Is.EqualTo(new[] { false, true }));
        Assert.That(File.ReadAllLines(config), Is.EqualTo(new[] { "InstCode0=AAA1111BBB2222CCC3333", "ActCode0=" }));
    }
}
