/*
 * Collects a tax year, a 21-character installation key split over six boxes and a 13-character
 * computer key split over four boxes, posts them to the activation service, and writes the key and
 * the returned code into the product's TTConfig.ini. Choosing a tax year reads any stored
 * InstCode0 from that ini and prefills the six key boxes. The language radio buttons set the
 * visible text, the messages and the folder prefix that both ini paths depend on. All key boxes
 * share OnKeyDown for splitting a pasted key and OnKeyUp for moving focus when a box fills, and
 * each step is reported through CloudLogger.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Net.Http;
using System.Text;


namespace IKC_Activator
{
    public partial class ActivatorForm : Form
    {
        /// <summary>
        /// Stays empty until a year is picked, and activateBtn_Click refuses to proceed while it is
        /// empty.
        /// </summary>
        string taxYearStr = String.Empty;
        /// <summary>
        /// These fields are assigned only by the two CheckedChanged handlers and are null until one
        /// of them runs.
        /// </summary>
        string iniNotFoundMessage;
        string ikcIncompleteMessage;
        string umidIncompleteMessage;
        string successMessage;
        string taxYearSelectMessage;
        /// <summary>
        /// Joined directly to the tax year to name the product folder, so prefix "tt" with a year
        /// such as "2017" gives a folder named "tt2017" under the common application data
        /// directory.
        /// </summary>
        string appNamePrefix;

        public ActivatorForm()
        {
            InitializeComponent();
            this.radioEnglishBtn.Select();
            // This first logger call also creates the session id that every later event reuses.
            CloudLogger.SendMsgToSplunk("Initialized activation tool");
        }

        /// <summary>
        /// Returns the text after the first line starting with key followed by "=", so
        /// "InstCode0=ABC" yields "ABC". Matching is case-sensitive and ignores ini sections, and a
        /// line with leading spaces does not match. A missing file shows the not-installed message
        /// and returns null; a missing key also returns null.
        /// </summary>
        private string ReadValueFromIniFile(string filePath, string key)
        {
            if (!File.Exists(filePath))
            {
                MessageBox.Show(iniNotFoundMessage);
                return null;
            }

            string[] lines = File.ReadAllLines(filePath);

            foreach (string line in lines)
            {
                if (line.StartsWith(key + "="))
                {
                    return line.Substring(key.Length + 1);
                }
            }

            return null;
        }

        private void TaxYearComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {           
            taxYearStr = TaxYearComboBox.SelectedItem.ToString();

            // Built from the current prefix and year, so changing language after choosing a year
            // points later reads at a different folder.
            string filePath = String.Format(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\Intuit Canada\\{0}{1}\\TTConfig.ini", appNamePrefix, taxYearStr);
            string instCode0Value = ReadValueFromIniFile(filePath, "InstCode0");

            if(!string.IsNullOrWhiteSpace(instCode0Value))
            {
                // The stored key is cut at offsets 0, 3, 7, 10, 14 and 17 into widths 3, 4, 3, 4,
                // 3 and 4, so it needs at least 21 characters.
                IKCtextBox1.Text = instCode0Value.Substring(0, 3);
                IKCtextBox2.Text = instCode0Value.Substring(3, 4);
                IKCtextBox3.Text = instCode0Value.Substring(7, 3);
                IKCtextBox4.Text = instCode0Value.Substring(10, 4);
                IKCtextBox5.Text = instCode0Value.Substring(14, 3);
                IKCtextBox6.Text = instCode0Value.Substring(17, 4);
            }

            // Setting the logger's static tax year makes every later event carry it.
            CloudLogger.taxYear = taxYearStr;
            CloudLogger.SendMsgToSplunk("Tax year selected - " + taxYearStr);
        }
        /// <summary>
        /// Checks the year and key lengths, posts the activation request, and on success stores the
        /// installation key and the response body in TTConfig.ini. The two buttons are disabled
        /// while the request is awaited and re-enabled on the failure and retry paths.
        /// </summary>
        private async void activateBtn_Click(object sender, EventArgs e)
        {         
            CloudLogger.SendMsgToSplunk("Activation button clicked");
            string ikcString = IKCtextBox1.Text + IKCtextBox2.Text + IKCtextBox3.Text + IKCtextBox4.Text + IKCtextBox5.Text + IKCtextBox6.Text;
            string umidString = computerKeyBox1.Text + computerKeyBox2.Text + computerKeyBox3.Text + computerKeyBox4.Text;

            if (string.IsNullOrWhiteSpace(taxYearStr))
            {
                MessageBox.Show(taxYearSelectMessage);
                CloudLogger.SendMsgToSplunk("Error: tax year missing/incomplete");
                return;
            }

            // Only character counts are checked: the six boxes together must reach 21 and the four
            // computer-key boxes 13, whatever the characters are.
            if (ikcString.Length < 21)
            {
                MessageBox.Show(ikcIncompleteMessage);
                CloudLogger.SendMsgToSplunk("Error: ikc missing/incomplete");
                return;
            }
            if (umidString.Length < 13)
            {
                MessageBox.Show(umidIncompleteMessage);
                CloudLogger.SendMsgToSplunk("Error: computer key missing/incomplete");
                return;
            }

            // Dropping the first two characters turns a year such as "2017" into "17", which fills
            // {0} in the settings URL and in the Service and Version fields of the body.
            string tyVersion = taxYearStr.Substring(2);

            string apiUrl = String.Format(Properties.Settings.Default.ActivationServiceUrl, tyVersion);
                     
            using (HttpClient client = new HttpClient())
            {

                client.DefaultRequestHeaders.Accept.Clear();
                client.DefaultRequestHeaders.Add("Accept", "*/*");
                client.DefaultRequestHeaders.Add("Authorization", "Intuit_APIKey intuit_apikey=<API_KEY>");
                client.DefaultRequestHeaders.Add("User-Agent", "Qurly 1.0.5");
                client.DefaultRequestHeaders.Add("Accept-Encoding", "gzip, deflate");
                client.DefaultRequestHeaders.Add("Host", "activation.example");
                client.DefaultRequestHeaders.Add("Connection", "Keep-Alive");
                client.DefaultRequestHeaders.Add("Cache-Control", "no-cache");

                // The installation key is sent as MediaCode and the computer key as MachineID in a
                // form-encoded body.
                var content = new StringContent(String.Format("Option=Activation&Service=QuickTaxTY{0}&MediaCode={1}&MachineID={2}&Version={0}.00.01.94&Build=09016", tyVersion, ikcString, umidString), Encoding.UTF8, "application/x-www-form-urlencoded");
                activateBtn.Enabled = false;
                closeBtn.Enabled = false;
                HttpResponseMessage response = await client.PostAsync(apiUrl, content);
                if (response.IsSuccessStatusCode)
                {
                    // The whole response body is used as the activation code written to ActCode0.
                    string responseContent = await response.Content.ReadAsStringAsync();
                    Console.WriteLine("Response: " + responseContent);
                    CloudLogger.SendMsgToSplunk("Error: activation service api call succeeded");

                    string filePath = String.Format(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\Intuit Canada\\{0}{1}\\TTConfig.ini", appNamePrefix, taxYearStr);
                    if(!File.Exists(filePath))
                    {
                        MessageBox.Show(iniNotFoundMessage);
                        CloudLogger.SendMsgToSplunk("Error: TTConfig.ini is missing");
                        activateBtn.Enabled = true;
                        closeBtn.Enabled = true;
                        return;
                    }

                    string[] lines = File.ReadAllLines(filePath);
                    // Both entries must be present for in-place replacement; otherwise new
                    // InstCode0 and ActCode0 lines are appended to the end of the file.
                    int instCode0Index = Array.FindIndex(lines, line => line.StartsWith("InstCode0="));
                    int actCode0Index = Array.FindIndex(lines, line => line.StartsWith("ActCode0="));

                    if (instCode0Index >= 0 && actCode0Index >= 0)
                    {
                        lines[instCode0Index] = String.Format("InstCode0={0}", ikcString);
                        lines[actCode0Index] = String.Format("ActCode0={0}", responseContent);

                        File.WriteAllLines(filePath, lines);

                        Console.WriteLine("InstCode0 updated successfully.");
                        CloudLogger.SendMsgToSplunk("InstCode0 updated successfully.");
                    }
                    else
                    {
                        Console.WriteLine("InstCode0 entry not found in the file.");
                        lines = lines.Append(String.Format("InstCode0={0}", ikcString)).ToArray();
                        lines = lines.Append(String.Format("ActCode0={0}", responseContent)).ToArray();
                        File.WriteAllLines(filePath, lines);
                    }

                    MessageBox.Show(successMessage);
                    CloudLogger.SendMsgToSplunk("Activation succeded");
                    // This form is the one passed to Application.Run, so closing it ends the
                    // application.
                    this.Close();
                }
                else
                {
                    Console.WriteLine("Error: " + response.StatusCode);
                    // A non-success status is shown and logged, and the buttons are re-enabled
                    // below so the user can retry.
                    MessageBox.Show("Error: " + response.StatusCode);
                    CloudLogger.SendMsgToSplunk("Error: " + response.StatusCode);
                }
                activateBtn.Enabled = true;
                closeBtn.Enabled = true;
            }
        }

        private void closeBtn_Click(object sender, EventArgs e)
        {
            CloudLogger.SendMsgToSplunk("Close button clicked");
            this.Close();
        }
        /// <summary>
        /// Moves focus to the next control in tab order once the focused box holds MaxLength
        /// characters. IKCtextBox6 and computerKeyBox4 do not subscribe, so focus stays in the last
        /// box of each group. The cast assumes the active control is a TextBox.
        /// </summary>
        private void OnKeyUp(object sender, EventArgs e)
        {
            TextBox activeBox = (TextBox)this.GetContainerControl().ActiveControl;
            if (activeBox.Text.Length == activeBox.MaxLength)
                this.SelectNextControl(this.GetContainerControl().ActiveControl, true, true, true, true);
        }

        /// <summary>
        /// On Ctrl+V in a key box, splits the upper-cased clipboard text by position across every
        /// box of that group. Pieces are inserted before any text already in the boxes, extra
        /// clipboard characters are ignored, and a key copied with separators between groups lands
        /// shifted.
        /// </summary>
        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            TextBox activeBox = (TextBox)this.GetContainerControl().ActiveControl;
            string text = "";

            if (e.Control && e.KeyCode == Keys.V)
            {
                e.Handled = true;

                text = Clipboard.GetText().ToUpper();
                if (activeBox == this.IKCtextBox1 || activeBox == this.IKCtextBox2 || activeBox == this.IKCtextBox3 || activeBox == this.IKCtextBox4 || activeBox == this.IKCtextBox5 || activeBox == this.IKCtextBox6)
                {

                    // A clipboard shorter than the full key returns here with the key already
                    // marked handled.
                    if (text.Length < 21) return;

                    this.IKCtextBox1.Text = this.IKCtextBox1.Text.Insert(0, text.Substring(0, 3));
                    this.IKCtextBox2.Text = this.IKCtextBox2.Text.Insert(0, text.Substring(3, 4));
                    this.IKCtextBox3.Text = this.IKCtextBox3.Text.Insert(0, text.Substring(7, 3));
                    this.IKCtextBox4.Text = this.IKCtextBox4.Text.Insert(0, text.Substring(10, 4));
                    this.IKCtextBox5.Text = this.IKCtextBox5.Text.Insert(0, text.Substring(14, 3));
                    this.IKCtextBox6.Text = this.IKCtextBox6.Text.Insert(0, text.Substring(17, 4));
                    // Places the caret after the fourth character of the last box.
                    this.IKCtextBox6.SelectionStart = 4;
                }
                if (activeBox == this.computerKeyBox1 || activeBox == this.computerKeyBox2 || activeBox == this.computerKeyBox3 || activeBox == this.computerKeyBox4)
                {

                    if (text.Length < 13) return;

                    // Computer-key pieces come from offsets 0, 3, 6 and 9 with widths 3, 3, 3 and
                    // 4, totalling 13.
                    this.computerKeyBox1.Text = this.computerKeyBox1.Text.Insert(0, text.Substring(0, 3));
                    this.computerKeyBox2.Text = this.computerKeyBox2.Text.Insert(0, text.Substring(3, 3));
                    this.computerKeyBox3.Text = this.computerKeyBox3.Text.Insert(0, text.Substring(6, 3));
                    this.computerKeyBox4.Text = this.computerKeyBox4.Text.Insert(0, text.Substring(9, 4));
                    this.computerKeyBox4.SelectionStart=4;
                }
            }
        }

        /// <summary>
        /// Neither language handler reads the Checked value, so each reapplies its language
        /// whenever its own button's checked state changes.
        /// </summary>
        private void radioEnglishBtn_CheckedChanged(object sender, EventArgs e)
        {
            IKCLabel.Text = "The installation Key:";
            computerKey.Text = "Your Computer key:";
            activateBtn.Text = "Activate";
            closeBtn.Text = "Close";
            TaxYear.Text = "Tax year:";
            TaxYearComboBox.Text = "Select";
            iniNotFoundMessage = "Application of selected tax year is not installed.";
            ikcIncompleteMessage = "Enter the 21 digits installation key (License) code.";
            umidIncompleteMessage = "Enter the 13 digits computer key.";
            successMessage = "TurboTax is activated successfully. Please restart the application.";
            taxYearSelectMessage = "Please select the tax year.";
            // Prefix "tt" selects the product folder used for TTConfig.ini, and the product name
            // tags later log events.
            appNamePrefix = "tt";
            CloudLogger.prodName = "TurboTax Canada";
        }

        private void radioFrenchBtn_CheckedChanged(object sender, EventArgs e)
        {
            IKCLabel.Text = "Le code d'installation que:";
            computerKey.Text = "Votre code interne:";
            activateBtn.Text = "Activer";
            closeBtn.Text = "Fermer";
            TaxYear.Text = "Année d'imposition:";
            TaxYearComboBox.Text = "Sélectionner";
            iniNotFoundMessage = "L'application de l'année fiscale sélectionnée n'est pas installée.";
            ikcIncompleteMessage = "Entrez le code de clé d'installation (Licence) à 21 chiffres.";
            umidIncompleteMessage = "Entrez la clé de l'ordinateur à 13 chiffres.";
            successMessage = "TurboTax est activé avec succès. Veuillez redémarrer l'application.";
            taxYearSelectMessage = "Veuillez sélectionner l'année d'imposition.";
            // Prefix "ti" points both ini paths at a different product folder than the English
            // choice.
            appNamePrefix = "ti";
            CloudLogger.prodName = "TurboImpot";
        }
    }
}
