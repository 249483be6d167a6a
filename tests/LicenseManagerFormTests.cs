/*
 * Drives the license manager's main window under xUnit. Each test writes a temporary license
 * store, opens the window as Program does, and scripts every modal dialog through answer, whose
 * timer hands each new dialog the next answer and fails the test on an extra or missing one.
 * Results come back as grid rows joined with bars, or from the store file. Parallel runs are off
 * because the tests share Program.licenses, the Scenario Cloud singleton and an environment
 * variable.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Lleap.EventHub.Handler.Services.LleapEventHubHandler;
using LLEAP.ScenarioCloud;
using LicenseManager.Properties;
using NetLicenses;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LicenseManager.Tests
{
    public class LicenseManagerFormTests : IDisposable
    {
        /// <summary>
        /// KEY-A is not activated, KEY-B ended in the past, KEY-C is activated for machine 42 with
        /// no end date, and KEY-D is deleted. Stub machine IDs lie between 10000000 and 99999999,
        /// so 42 never matches. KEY-C is the only activated, undeleted entry, so it gains SAM and
        /// LUNG from its ADVANCED payload, making three KEY-C entries in all.
        /// </summary>
        const string entries =
            "<LicenseInfo><key>KEY-A</key><programCode>SIMSUITE</programCode><payloadMacro>ESSENTIALS</payloadMacro><packageId>APP</packageId></LicenseInfo>" +
            "<LicenseInfo><key>KEY-B</key><programCode>SIMSUITE</programCode><payloadMacro>ESSENTIALS</payloadMacro><packageId>SAM</packageId><endDate>2020-01-31</endDate></LicenseInfo>" +
            "<LicenseInfo><key>KEY-C</key><programCode>SIMSUITE</programCode><payloadMacro>ADVANCED</payloadMacro><packageId>FDN</packageId><activated>true</activated><machineId>42</machineId></LicenseInfo>" +
            "<LicenseInfo><key>KEY-D</key><programCode>SIMSUITE</programCode><payloadMacro>ADVANCED</payloadMacro><packageId>LUNG</packageId><endDate>2099-01-01</endDate><deleted>true</deleted></LicenseInfo>";

        /// <summary>
        /// A fresh empty file for each test; its name also prefixes the help test's script and log,
        /// which Dispose deletes along with it.
        /// </summary>
        string storeFile = Path.GetTempFileName();
        Licenses licenses;
        LicenseManagerForm form;

        public void Dispose()
        {
            form?.Dispose();
            // The cloud manager is one static instance, so a sign-in left here would add its row
            // to later tests.
            ScenarioCloudManager.Get().IsLoggedIn = false;
            foreach (var file in Directory.GetFiles(Path.GetDirectoryName(storeFile), Path.GetFileName(storeFile) + "*"))
                File.Delete(file);
        }

        [Fact]
        public void ListsTheLicensesFiltersThemAndExits()
        {
            open();
            Assert.Empty(rows());
            Assert.Equal(licenses.getMachineId().ToString(), find<Label>(form, "machineIdLabel").Text);
            Assert.Equal(Resources.NotLicensedToRunAManikin, find<Label>(form, "licenseLabel").Text);

            filter(false);
            var expired = new DateTime(2020, 1, 31).ToShortDateString();
            // The columns are product, package with payload, status, end date and key; the deleted
            // KEY-D has no row.
            Assert.Equal(new[]
            {
                "Simulation Suite|Patient simulator app (essentials)|" + Resources.NotActivated + "||KEY-A",
                "Simulation Suite|Adult skills manikin (essentials)|" + Resources.Expired + "|" + Resources.Expired + " " + expired + "|KEY-B",
                "Simulation Suite|Foundation manikin (advanced)|" + string.Format(Resources.ComputerIDError1, 42) + "|" + Resources.Unlimited + "|KEY-C",
                // The merge at load gives the activated key the other packages of its payload.
                "Simulation Suite|Adult skills manikin (advanced)|" + string.Format(Resources.ComputerIDError1, 42) + "|" + Resources.Unlimited + "|KEY-C",
                "Simulation Suite|Lung module (advanced)|" + string.Format(Resources.ComputerIDError1, 42) + "|" + Resources.Unlimited + "|KEY-C",
                "Simulation Suite|Ventilation trainer (essentials)|" + Resources.NotActive + "||",
            }, rows());

            filter(true);
            Assert.Empty(rows());

            // The window was opened with Show, not as a dialog, so closing it disposes it.
            find<Button>(form, "exitButton").PerformClick();
            Assert.True(form.IsDisposed);
        }

        [Fact]
        public void ActivationShowsTheCodeRefusesAndStores()
        {
            open();
            // Deleted after opening, so the existence check at the end shows that activation wrote
            // the store again.
            File.Delete(storeFile);
            // The second answer goes to the manual activation dialog, which the key dialog's
            // Activate opens while its click is still running.
            answer(find<Button>(form, "activateButton").PerformClick, keyDialog =>
            {
                find<TextBox>(keyDialog, "licenseKeyTextBox").Text = "KEY-NEW";
                find<Button>(keyDialog, "activateButton").PerformClick();
            }, manual =>
            {
                Assert.Equal(licenses.getActivationCode("KEY-NEW"), find<TextBox>(manual, "activationCode").Text);
                // Each response is refused, since the stub's activate accepts no code; the cases
                // check the error text shown for each.
                foreach (var (response, message) in new[] { ("", Resources.WrongCodeTryAgain), ("123", Resources.WrongCodeTryAgain), ("2123", Resources.UnknownCodeFormat) })
                {
                    find<TextBox>(manual, "digitInput").Text = response;
                    find<Button>(manual, "activateButton").PerformClick();
                    Assert.Equal(message, find<Label>(manual, "errorMessage").Text);
                }
                find<Button>(manual, "cancelButton").PerformClick();
            });
            Assert.True(File.Exists(storeFile));
            Assert.False(form.IsDisposed);
        }

        [Fact]
        public void ActivationTellsWhenTheStoreCannotBeWritten()
        {
            open();
            File.Delete(storeFile);
            // A directory at the store path makes the stub's store fail and return false; even a
            // cancelled key dialog leads to that write and to the admin-rights message.
            Directory.CreateDirectory(storeFile);
            answer(find<Button>(form, "activateButton").PerformClick,
                keyDialog => find<Button>(keyDialog, "cancelButton").PerformClick(),
                messageBox(Resources.UnableToStoreLicenseDueToMissingAdminRights, DialogResult.OK));
            // Removed here because Dispose uses File.Delete, which fails on a directory.
            Directory.Delete(storeFile);
        }

        [Fact]
        public void DeactivateDeletesTheSelectedKey()
        {
            open();
            filter(false);
            var grid = find<DataGridView>(form, "licenseDataGridView");
            var before = File.ReadAllText(storeFile);
            // Unfiltered, the rows keep the first test's order: row 1 is KEY-B and row 2 is the
            // first KEY-C row.
            grid.Rows[1].Selected = true;
            answer(find<Button>(form, "deleteButton").PerformClick, messageBox(string.Format(Resources.AreYouSureYouWantToDeactivateLicenseKey1, "KEY-B"), DialogResult.Cancel));
            Assert.Equal(before, File.ReadAllText(storeFile));

            grid.Rows[2].Selected = true;
            answer(find<Button>(form, "deleteButton").PerformClick, messageBox(string.Format(Resources.AreYouSureYouWantToDeactivateLicenseKey1, "KEY-C"), DialogResult.OK));
            Assert.DoesNotContain(rows(), row => row.EndsWith("KEY-C"));
            var saved = new Licenses(storeFile);
            saved.load();
            // Reloaded from disk: only KEY-C and the already deleted KEY-D are flagged, and the
            // count of three shows that the merged entries were saved and deleted too.
            Assert.All(saved.allPackages(), li => Assert.Equal(li.key == "KEY-C" || li.key == "KEY-D", li.deleted));
            Assert.Equal(3, saved.allPackages().Count(li => li.key == "KEY-C"));
        }

        [Fact]
        public void AsksToRecreateAMissingHardwareIdOnlyWhenNeeded()
        {
            // Version 8.2 is past the installation's first SimStore-based hardware ID version,
            // 8.0, and the device is a random name. So the question comes three times on opening
            // and once on refreshing. The later opens, below 8.0 or with no device name, pass no
            // answers, so any question there fails.
            var no = messageBox(Resources.DoYouWantToRecreateHardwareId, DialogResult.No);
            open("8.2", Guid.NewGuid().ToString(), no, no, no);
            filter(false, no);
            Assert.NotEmpty(rows());
            form.Dispose();

            open("7.9", Guid.NewGuid().ToString());
            form.Dispose();
            open("8.2", "");
        }

        [Fact]
        public void ScenarioCloudRowFollowsTheSubscription()
        {
            var cloud = ScenarioCloudManager.Get();
            cloud.IsLoggedIn = true;
            // Thirty days ahead shows 30 remaining days; a day in the past shows Not activated
            // with 0, not -1.
            cloud.SubscriptionEnd = DateTime.Today.AddDays(30);
            open();
            Assert.Equal(new[] { "Zalrevel Scenario Cloud|" + Resources.SimStore2020SubscriptionTitle + "|" + Resources.Activated + "|30|" }, rows());

            cloud.SubscriptionEnd = DateTime.Today.AddDays(-1);
            filter(false);
            Assert.Equal("Zalrevel Scenario Cloud|" + Resources.SimStore2020SubscriptionTitle + "|" + Resources.NotActivated + "|0|", rows()[0]);

            cloud.IsLoggedIn = false;
            filter(true);
            Assert.Empty(rows());
        }

        [Fact]
        public void HelpOpensThePageAndTheManualActivationTopic()
        {
            var viewer = storeFile + ".sh";
            var shown = storeFile + ".log";
            // The script appends the arguments of each run as one line of the log, and the
            // variable below names it as the help viewer.
            File.WriteAllText(viewer, "#!/bin/sh\necho \"$@\" >> " + shown + "\n");
            System.Diagnostics.Process.Start("chmod", "+x " + viewer).WaitForExit();
            Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", viewer);
            open();
            click(find<PictureBox>(form, "helpPictureBox"));
            // F1 as the grid receives it: the form previews the key.
            var grid = find<DataGridView>(form, "licenseDataGridView");
            // Reflection reaches the protected ProcessKeyMessage with a WM_KEYDOWN (0x100)
            // message, so F1 takes the path of a real key press through the form's preview.
            typeof(Control).GetMethod("ProcessKeyMessage", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(grid, new object[] { Message.Create(grid.Handle, 0x100, (IntPtr)Keys.F1, IntPtr.Zero) });
            var manual = new ManualActivationForm(licenses, "1-2-3", new LleapEventHubHandlerService());
            click(find<PictureBox>(manual, "helpPictureBox"));
            manual.Dispose();

            var page = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "Help", "licenseManagerHelp.html");
            // The viewer runs as separate processes, so this polls up to 100 times at 50 ms for
            // all three lines and then sorts them, since their order is not fixed.
            for (int i = 0; i < 100 && !(File.Exists(shown) && File.ReadAllLines(shown).Length == 3); i++)
                Thread.Sleep(50);
            Assert.Equal(new[] { page, page, page + "::/ManualActivation" }, File.ReadAllLines(shown).OrderBy(line => line));
        }

        /// <summary>
        /// Writes the store, then opens the main window as Program does, answering the dialogs that
        /// open meanwhile.
        /// </summary>
        void open(string version = "1.0", string device = "", params Action<Form>[] answers)
        {
            // Only the installation's version and alternative Simbox device vary; the first
            // version with SimStore-based hardware IDs stays 8.0.
            File.WriteAllText(storeFile, "<Store><licenses>" + entries + "</licenses><installations><LicensedInstallationInformation><Product>SIMSUITE</Product>" +
                    $"<version>{version}</version><firstVersionWithSimStoreBasedHardwareId>8.0</firstVersionWithSimStoreBasedHardwareId><UseAlternativeSimboxDevice>{device}</UseAlternativeSimboxDevice>" +
                    "</LicensedInstallationInformation></installations></Store>");
            // Set on Program too, because EnterLicenseKey reads the license set from there.
            Program.licenses = licenses = new Licenses(storeFile);
            form = new LicenseManagerForm(licenses, new LleapEventHubHandlerService());
            // Show returns once the form has loaded, so dialogs opened while loading get these
            // answers.
            answer(form.Show, answers);
        }

        /// <summary>
        /// Runs the action; each modal dialog that it opens gets the next answer, and one beyond
        /// the answers fails the test.
        /// </summary>
        static void answer(Action action, params Action<Form>[] answers)
        {
            var left = new Queue<Action<Form>>(answers);
            // Keeps a dialog that is still open at the next 50 ms tick from being answered or
            // counted twice.
            var seen = new List<Form>();
            Exception failure = null;
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                // The last open, visible modal form is the innermost dialog, the one waiting for
                // input.
                var dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                if (dialog == null || seen.Contains(dialog))
                    return;
                seen.Add(dialog);
                // With no answers left, next is null and calling it throws in the try below. The
                // extra dialog is then aborted and the failure recorded, instead of the test
                // hanging.
                var next = left.Count > 0 ? left.Dequeue() : null;
                // Answered from the message queue, so that the timer goes on ticking in the
                // dialogs that the answer opens.
                dialog.BeginInvoke((Action)(() =>
                {
                    try
                    {
                        next(dialog);
                    }
                    catch (Exception exception)
                    {
                        failure = exception;
                        // Abort closes the dialog, so action can return and the failure can be
                        // reported.
                        dialog.DialogResult = DialogResult.Abort;
                    }
                }));
            };
            timer.Start();
            action();
            // Stopped before the checks so that it does not tick on into later tests.
            timer.Dispose();
            Assert.Equal(answers.Length, seen.Count);
            Assert.Null(failure);
        }

        static Action<Form> messageBox(string text, DialogResult result) => box =>
        {
            // The text comes from the message box form's private msgbox_text field. If that field
            // is absent, GetField gives null and GetValue throws, which answer records as a
            // failure.
            Assert.Equal(text, box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
            box.DialogResult = result;
        };

        static T find<T>(Control parent, string name) where T : Control => (T)parent.Controls.Find(name, true).Single();

        /// <summary>
        /// OnClick is protected and a PictureBox has no PerformClick, hence the reflection.
        /// </summary>
        static void click(Control control) => typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });

        /// <summary>
        /// Null cell values join as empty text, which gives the double bars where a row has no end
        /// date or key.
        /// </summary>
        List<string> rows() => find<DataGridView>(form, "licenseDataGridView").Rows.Cast<DataGridViewRow>()
            .Select(row => string.Join("|", row.Cells.Cast<DataGridViewCell>().Select(cell => cell.Value))).ToList();

        /// <summary>
        /// Run through answer so that dialogs raised by the refresh after the change get these
        /// answers.
        /// </summary>
        void filter(bool on, params Action<Form>[] answers) => answer(() => find<CheckBox>(form, "showOnlyActivatedLicenses").Checked = on, answers);
    }
}
