/*
 * Drives ActivatorForm through its own controls on the test thread and checks what each action
 * shows, logs and sends. Each test opens a form and then acts through clicks, simulated keys,
 * pasted text or combo selections, counting message boxes with ClosingMessageBoxes, which also
 * closes them. SetUp notes how many events are already recorded, so Events and Messages return
 * only this test's. TearDown disposes the form and deletes the config folders that Install
 * created. Activation requests are counted the same way, before and after the action.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using IKC_Activator;
using NUnit.Framework;
using static Harness;

/// <summary>The form's jobs, through the form as Program.Main makes it.</summary>
public class FormTests
{
    ActivatorForm form;
    /// <summary>
    /// The number of events recorded before this test, set in SetUp and skipped by Events.
    /// </summary>
    int eventsBefore;
    /// <summary>
    /// Folders made by Install; TearDown deletes them recursively so that a config written by one
    /// test cannot affect another.
    /// </summary>
    readonly List<string> installs = new List<string>();

    [SetUp]
    public void CountEvents() => eventsBefore = Recorded("events").Count;

    [TearDown]
    public void CloseAndUninstall()
    {
        // The form may already be disposed, for example after the Close button test.
        if (form != null && !form.IsDisposed) form.Dispose();
        foreach (string folder in installs) Directory.Delete(folder, true);
        installs.Clear();
    }

    void Open()
    {
        form = new ActivatorForm();
        form.Show();
        // Show can return before the window has focus, so this pumps messages until it does, or
        // gives up silently after two seconds.
        PumpUntil(() => form.ContainsFocus, 2000);
    }

    List<Dictionary<string, object>> Events() => Recorded("events").Skip(eventsBefore).ToList();

    List<string> Messages() => Events().Select(e => (string)e["Message"]).ToList();

    /// <summary>
    /// Get throws unless exactly one control with this name exists anywhere in the form.
    /// </summary>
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

    /// <summary>
    /// Setting SelectedItem runs the form's selection handling at once; the result is how many
    /// message boxes it showed, for example 1 for a year with no installed config.
    /// </summary>
    int ChooseYear(string year) => ClosingMessageBoxes(() => Get<ComboBox>(form, "TaxYearComboBox").SelectedItem = year);

    [Test]
    public void Start_OpensTheFormInEnglishAndLogsIt()
    {
        bool english = false;
        string[] texts = null;
        EventHandler look = null;
        // The handler is declared first so that it can unsubscribe itself; it runs at the first
        // idle after the entry point's message loop starts.
        look = (s, e) =>
        {
            Application.Idle -= look;
            form = Application.OpenForms.OfType<ActivatorForm>().Single();
            english = Get<RadioButton>(form, "radioEnglishBtn").Checked;
            texts = new[] { "TaxYear", "IKCLabel", "computerKey", "activateBtn", "closeBtn", "TaxYearComboBox" }.Select(Text).ToArray();
            form.Close();
        };
        Application.Idle += look;
        // This returns only after the Idle handler closes the form, so the assertions below see
        // the values it captured.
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
        // Each click shows one box and stops; with nothing filled in, the first thing missing is
        // the tax year.
        Assert.That(ClosingMessageBoxes(activate.PerformClick), Is.EqualTo(1));
        ChooseYear("2017");
        Get<TextBox>(form, "IKCtextBox1").Text = "ABC";
        Assert.That(ClosingMessageBoxes(activate.PerformClick), Is.EqualTo(1));
        // Each install-key box is filled to its MaxLength, for example "WXY" for a 3-character box
        // or "WXYZ" for a 4-character one.
        foreach (string box in InstallKeyBoxes) Get<TextBox>(form, box).Text = "WXYZ".Substring(0, Get<TextBox>(form, box).MaxLength);
        // Only the last computer-key box is filled, so the third click stops at the computer key.
        Get<TextBox>(form, "computerKeyBox4").Text = "1234";
        Assert.That(ClosingMessageBoxes(activate.PerformClick), Is.EqualTo(1));

        Assert.That(Messages().Where(m => m.StartsWith("Error")), Is.EqualTo(new[] {
            "Error: tax year missing/incomplete", "Error: ikc missing/incomplete", "Error: computer key missing/incomplete" }));
        Assert.That(Recorded("activations").Count, Is.EqualTo(activations));
    }

    [Test]
    public void Activate_CompleteKeysAreRefusedByTheServiceAndTheConfigStays()
    {
        // ActCode0 is left empty so that the end of the test can show the file was not rewritten.
        string config = Install("tt2018", "InstCode0=AAA1111BBB2222CCC3333", "ActCode0=");
        Open();
        ChooseYear("2018");
        string[] computerKey = { "ABC", "DEF", "GHI", "1234" };
        for (int i = 0; i < 4; i++) Get<TextBox>(form, ComputerKeyBoxes[i]).Text = computerKey[i];
        Button activate = Get<Button>(form, "activateBtn"), close = Get<Button>(form, "closeBtn");
        int activations = Recorded("activations").Count;

        var buttonsEnabled = new List<bool>();
        // Each change of the Close button's Enabled state records whether either button is
        // enabled; the expected false then true means both are disabled during the request and
        // enabled again after it.
        close.EnabledChanged += (s, e) => buttonsEnabled.Add(activate.Enabled || close.Enabled);

        int boxes = ClosingMessageBoxes(() =>
        {
            activate.PerformClick();
            // The click can return before the reply arrives, so this pumps messages until the
            // second change, while the timer closes the error box.
            PumpUntil(() => buttonsEnabled.Count == 2);
        });

        var sent = Recorded("activations").Skip(activations).Single();
        var fields = (Dictionary<string, object>)sent["fields"];
        // The year is sent as two digits ("2018" becomes "18"), and MachineID joins the four
        // boxes: "ABC"+"DEF"+"GHI"+"1234".
        Assert.That(sent["year"], Is.EqualTo("18"));
        Assert.That(fields["MediaCode"], Is.EqualTo("AAA1111BBB2222CCC3333"));
        Assert.That(fields["MachineID"], Is.EqualTo("ABCDEFGHI1234"));
        Assert.That(fields["Service"], Is.EqualTo("QuickTaxTY18"));
        Assert.That(boxes, Is.EqualTo(1));
        Assert.That(Messages().Last(), Is.EqualTo("Error: Forbidden"));
        Assert.That(buttonsEnabled, Is.EqualTo(new[] { false, true }));
        Assert.That(File.ReadAllLines(config), Is.EqualTo(new[] { "InstCode0=AAA1111BBB2222CCC3333", "ActCode0=" }));
    }

    [Test]
    public void Language_RelabelsTheFormAndSwitchesTheFolderAndProduct()
    {
        Install("ti2012", "InstCode0=FRA1234FRA5678FRA9012");
        Install("ti2013", "InstCode0=FRA1234FRA5678FRA9013");
        Open();
        string[] labels = { "TaxYear", "IKCLabel", "computerKey", "activateBtn", "closeBtn" };

        Get<RadioButton>(form, "radioFrenchBtn").PerformClick();
        Assert.That(labels.Select(Text), Is.EqualTo(new[] { "Année d'imposition:", "Le code d'installation que:", "Votre code interne:", "Activer", "Fermer" }));
        // In French the key is read from ti2012, with no message box.
        Assert.That(ChooseYear("2012"), Is.EqualTo(0));
        Assert.That(Joined(InstallKeyBoxes), Is.EqualTo("FRA1234FRA5678FRA9012"));
        Assert.That(Events().Last()["Product"], Is.EqualTo("TurboImpot"));

        Get<RadioButton>(form, "radioEnglishBtn").PerformClick();
        Assert.That(labels.Select(Text), Is.EqualTo(new[] { "Tax year:", "The installation Key:", "Your Computer key:", "Activate", "Close" }));
        // In English the form looks in tt2013 rather than ti2013, so this year shows one
        // not-installed box.
        Assert.That(ChooseYear("2013"), Is.EqualTo(1));
        Assert.That(Events().Last()["Product"], Is.EqualTo("TurboTax Canada"));
    }

    [Test]
    public void TaxYear_FillsTheInstallationKeyFromItsConfigOrSaysItIsNotInstalled()
    {
        Install("tt2016", "Version=16", "InstCode0=ABC1234DEF5678GHI9012");
        Open();
        Assert.That(ChooseYear("2010"), Is.EqualTo(1));
        Assert.That(Joined(InstallKeyBoxes), Is.Empty);
        // Version=16 comes before InstCode0, so the key is found by its own line and not by its
        // position.
        Assert.That(ChooseYear("2016"), Is.EqualTo(0));
        // The 21-character key is split 3,4,3,4,3,4 across the six boxes.
        Assert.That(InstallKeyBoxes.Select(Text), Is.EqualTo(new[] { "ABC", "1234", "DEF", "5678", "GHI", "9012" }));
        // Skip(1) drops the "Initialized activation tool" event that opening the form logs.
        Assert.That(Events().Skip(1).Select(e => e["Message"] + " " + e["TaxYear"]), Is.EqualTo(new[] {
            "Tax year selected - 2010 2010", "Tax year selected - 2016 2016" }));
    }

    /// <summary>A key reaching the focused box: its KeyDown, the text it types unless handled, its KeyUp.</summary>
    void Press(Keys keys, string typed = "")
    {
        var box = (TextBox)form.ActiveControl;
        var press = new KeyEventArgs(keys);
        foreach (string raise in new[] { "OnKeyDown", "OnKeyUp" })
        {
            // OnKeyDown and OnKeyUp are protected, so they are called through reflection with the
            // same args object.
            typeof(Control).GetMethod(raise, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new object[] { press });
            // Text is typed only when KeyDown did not set Handled, as with a real key press.
            if (raise == "OnKeyDown" && !press.Handled) box.AppendText(typed);
        }
    }

    [Test]
    public void KeyEntry_AFullSegmentMovesTheFocusToTheNextBox()
    {
        Open();
        Get<TextBox>(form, "IKCtextBox1").Focus();
        // Box 1 takes "ab1" and passes the focus on, box 2 takes "2345" and passes it again, and
        // box 3 receives focus but no text.
        foreach (char c in "ab12345") Press(Keys.A, c.ToString());
        Assert.That(InstallKeyBoxes.Take(3).Select(Text), Is.EqualTo(new[] { "ab1", "2345", "" }));
        Assert.That(form.ActiveControl.Name, Is.EqualTo("IKCtextBox3"));
    }

    void Paste(string box, string text)
    {
        Clipboard.SetText(text);
        Get<TextBox>(form, box).Focus();
        // Nothing is typed with Ctrl+V, so any text in the boxes comes from the form's own paste
        // handling.
        Press(Keys.Control | Keys.V);
    }

    [Test]
    public void KeyEntry_PastingAFullKeySplitsItAcrossTheBoxesAndAShorterTextIsDropped()
    {
        Open();
        // These are 20 and 12 characters, one short of full keys, so both pastes are dropped.
        Paste("IKCtextBox3", "abc1234def5678ghi901");
        Paste("computerKeyBox2", "abcdefghi123");
        Assert.That(Joined(InstallKeyBoxes) + Joined(ComputerKeyBoxes), Is.Empty);

        // Pasting into the third box still fills the boxes from the first, in upper case.
        Paste("IKCtextBox3", "abc1234def5678ghi9012");
        Paste("computerKeyBox2", "abcdefghi1234");
        Assert.That(InstallKeyBoxes.Select(Text), Is.EqualTo(new[] { "ABC", "1234", "DEF", "5678", "GHI", "9012" }));
        Assert.That(ComputerKeyBoxes.Select(Text), Is.EqualTo(new[] { "ABC", "DEF", "GHI", "1234" }));
    }

    [Test]
    public void Close_LogsAndClosesTheForm()
    {
        Open();
        Get<Button>(form, "closeBtn").PerformClick();
        Assert.That(form.IsDisposed);
        Assert.That(Messages(), Is.EqualTo(new[] { "Initialized activation tool", "Close button clicked" }));
    }
}
