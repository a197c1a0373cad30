/*
 * Admin panel page for printer-status e-mail settings: two on/off switches, a device name and a
 * list of recipient addresses, all kept in LocalSettings under the "PrinterStatusEmail" section.
 * PrinterStatusEmail_OnShown copies the stored values into the controls, and
 * PrinterStatusEmail_OnSave writes the controls back. The Add, Remove and Test buttons work only
 * on the list box, so recipient changes are stored only when OnSave runs. The public static
 * getters let other code read the stored settings without an instance.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using SeltaTro.Controls;
using SeltaTro.Forms;
using SeltaTro.Utility;
using EMail.Client;
using EMail.Configuration;

namespace SeltaTro.Serial
{
    public partial class PrinterStatusEmail : AdminPanel
    {
        public PrinterStatusEmail()
        {
            InitializeComponent();

            // The E-Mail "Server" entry is registered only on the device, not on the Windows
            // desktop.
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                // The registered callback, diade_ExecuteAction, opens the e-mail configuration
                // form.
                AdminDialog.RegisterCallback("E-Mail", "Server", AdminGroup.Both, null, diade_ExecuteAction);

            }
        }

        /// <summary>
        /// Each read goes to LocalSettings and returns true when nothing is stored; only this class
        /// can write it, from OnSave.
        /// </summary>
        static public bool EmailPaperLow
        {
            get
            {
                return LocalSettings.ReadBool("PrinterStatusEmail", "EmailPaperLow", true);
            }
            private set
            {
                LocalSettings.WriteBool("PrinterStatusEmail", "EmailPaperLow", value);
            }
        }

        static public bool EmailPaperOut
        {
            get
            {
                return LocalSettings.ReadBool("PrinterStatusEmail", "EmailPaperOut", true);
            }
            private set
            {
                LocalSettings.WriteBool("PrinterStatusEmail", "EmailPaperOut", value);
            }
        }

        /// <summary>
        /// Recipients are stored as one string joined with '|', so "a@x|b@y" reads back as two
        /// entries. Each get re-reads and re-splits the setting into a new list.
        /// </summary>
        static public List<string> EmailList
        {

            get
            {

                List<string> tmpList = new List<string>();

                string list = LocalSettings.ReadString("PrinterStatusEmail", "SendTo", String.Empty);
                // An empty or missing setting gives an empty list rather than a list holding one
                // empty string.
                if (!String.IsNullOrEmpty(list))
                {
                    string[] all = list.Split('|');
                    foreach (string s in all)
                    {
                        tmpList.Add(s);
                    }
                }
                return tmpList;
            }
            private set
            {
                string tmp = String.Empty;
                // An empty list writes an empty string, which the getter turns back into an empty
                // list.
                if (value.Count > 0)
                {
                    foreach (string email in value)
                    {
                        tmp += "|" + email;
                    }

                    // The loop builds "|a|b"; dropping the first character leaves "a|b".
                    tmp = tmp.Substring(1, tmp.Length - 1);
                }

                LocalSettings.WriteString("PrinterStatusEmail", "SendTo", tmp);
            }
        }

        static public string DeviceName
        {
            get
            {
                // When no name is stored, this default is returned.
                return LocalSettings.ReadString("PrinterStatusEmail", "DeviceName", "2050");
            }
            private set
            {
                LocalSettings.WriteString("PrinterStatusEmail", "DeviceName", value);
            }
        }

        private void diade_ExecuteAction(AdminPageItem item)
        {
            EmailForm.ShowEmailConfigurationForm();
        }

        private void btnTest_Click(object sender, EventArgs e)
        {
            try
            {
                List<string> tmp = new List<string>();
                // Sends to what the list box holds now, including additions not yet saved.
                foreach (string sorce in listBoxEmailTo.Items)
                {
                    tmp.Add(sorce);
                }
                Manager.SendEmail(tmp.ToArray(), new string[] { }, new string[] { }, "Test", "This is a Test");
                MessageDialog.ShowMessage("Email Sent", "The test e-mail has been sent to the listed recipients.", 10);
            }
            catch (Exception)
            {
                // Any exception from sending is reported with this generic message only.
                MessageDialog.ShowMessage("Unable to Send Email", "There has been an issue sending an email", 10);
            }
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            try
            {
                if (MessageDialog.ShowMessage("Confirm", "Are You Sure You Want To Remove Selected From Getting Emails?", new string[] { "YES", "NO" }).Caption == "YES")
                {
                    // If nothing is selected, SelectedIndex is -1, RemoveAt throws, and the catch
                    // only traces the message.
                    listBoxEmailTo.Items.RemoveAt(listBoxEmailTo.SelectedIndex);
                    MessageDialog.ShowMessage("Deleted...", "Email(s) Successfully Deleted");
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
            }
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            try
            {
                string email = string.Empty;
                // Cancel leaves the list untouched; an empty entry confirmed with OK is also
                // ignored below.
                if (KeyboardDialog.GetStringValue("Enter Email Address", ref email) == DialogResult.Cancel)
                {
                    return;
                }

                if (!String.IsNullOrEmpty(email))
                {
                    // The address is held only in the list box until OnSave stores it.
                    listBoxEmailTo.Items.Add(email);
                    MessageDialog.ShowMessage("Added...", "Email Successfully Added To Database", 10);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
            }
        }

        private void PrinterStatusEmail_OnShown()
        {
            try
            {
                if (EmailPaperLow)
                {
                    // State is set before ButtonColor because the State setter may apply OnColor
                    // or OffColor; setting ButtonColor afterwards makes green or red the final
                    // color.
                    switchPaperLow.State = SlideSwitch.SwitchState.ON;

                    switchPaperLow.ButtonColor = Color.Green;
                }
                else
                {
                    switchPaperLow.State = SlideSwitch.SwitchState.OFF;
                    switchPaperLow.ButtonColor = Color.Red;
                }

                if (EmailPaperOut)
                {
                    SwitchPaperOut.State = SlideSwitch.SwitchState.ON;
                    SwitchPaperOut.ButtonColor = Color.Green;
                }
                else
                {
                    SwitchPaperOut.State = SlideSwitch.SwitchState.OFF;
                    SwitchPaperOut.ButtonColor = Color.Red;
                }

                // The list box is cleared only when stored addresses exist; with an empty stored
                // list, any items already in the box stay.
                if (EmailList.Count != 0)
                {
                    listBoxEmailTo.Items.Clear();
                    foreach (string email in EmailList)
                    {
                        listBoxEmailTo.Items.Add(email);
                    }
                }

                editBoxname.Text = DeviceName;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
            }
        }

        private void PrinterStatusEmail_OnSave()
        {

            // Each value is written straight from its control, so the saved settings match the
            // panel exactly.
            DeviceName = editBoxname.Text;


            EmailPaperLow = switchPaperLow.State == SlideSwitch.SwitchState.ON;
            EmailPaperOut = SwitchPaperOut.State == SlideSwitch.SwitchState.ON;

            List<string> list = new List<string>();

            foreach (string s in listBoxEmailTo.Items)
            {
                list.Add(s);
            }

            // The setter joins the addresses with '|' and replaces the whole stored list.
            EmailList = list;

        }
    }
}
