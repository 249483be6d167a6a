/*
 * Shows the licenses held in a Licenses object as rows of a grid and lets the user activate new
 * keys and deactivate existing ones. On load the license store is read and merged, then UpdateAll
 * rebuilds the list of every package the licensed products offer, checks hardware-ID devices, and
 * calls UpdateTable and UpdateLabels to refill the grid and the summary labels. Activating,
 * deleting and toggling the activated-only checkbox each end in UpdateAll, so the grid is rebuilt
 * from scratch each time rather than edited row by row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using NetLicenses;
using Lleap.Ui.Base.Bases.Forms;
using System.IO;
using System.Diagnostics;
using Simbox.Client;
using LLEAP.ScenarioCloud;
using Lleap.EventHub.Handler.Services.LleapEventHubHandler;

namespace LicenseManager
{
    public class LicenseManagerForm : LleapBaseForm
    {
        /// <summary>
        /// Passed in by the caller; every load, store, delete and lookup in this form goes through
        /// this one instance.
        /// </summary>
        private Licenses licenses;

        /// <summary>
        /// InitializeComponent must run first because it creates the controls used below; setting
        /// AllowUserToResizeColumns afterwards overrides the false value set in the designer code.
        /// The activate, exit, checkbox and help controls are then registered with the base form.
        /// </summary>
        public LicenseManagerForm(Licenses _licenses,LleapEventHubHandlerService lleapEventHubHandlerService) : base(lleapEventHubHandlerService)
        {

            licenses = _licenses;
            InitializeComponent();
            this.Text = Properties.Resources.ProgramName;
            licenseDataGridView.AllowUserToResizeColumns = true;
            this.BackColor = CommonStyles.SAPSBlack;
            licenseLabel.Text = Properties.Resources.NotLicensedToRunAManikin;

            Help.EnableHelp(this, "licenseManagerHelp", null);
            
            base.GenericEventRegister(activateButton, exitButton, showOnlyActivatedLicenses, helpPictureBox);
        }


        /// <summary>
        /// One grid line. toArray yields productName, name, status, daysRemaining and key in that
        /// order, matching the columns Product, Available_licenses, Status, Days_remaining and Key;
        /// GetSelectedStatus and GetSelectedKey read cells 2 and 4 by that order, so changing it
        /// breaks them. productId and packageId are kept for the duplicate check in UpdateTable.
        /// </summary>
        public class Row
        {
            public Row(string _productName, string _ProductId, string _PackageId, string _PayloadId, string _name, string _key, string _status, string _machineId, string _daysRemaining)
            {
                productName = _productName;
                productId = _ProductId;
                packageId = _PackageId;
                payloadId = _PayloadId;
                name = _name;
                key = _key;
                status = _status;
                machineId = _machineId;
                daysRemaining = _daysRemaining;
            }
            public string productName;
            public string productId;
            public string packageId;
            public string payloadId;
            public string name;
            public string key;
            public string status;
            public string machineId;
            public string daysRemaining;
            public string[] toArray()
            {
                return new string[] { productName, name, status, daysRemaining, key };
            }
        }

        /// <summary>
        /// Classification UpdateTable gives each license entry; only TimeLimited and Unlimited
        /// entries that are also activated pass the activated-only filter.
        /// </summary>
        private enum LicenseState
        {
            NoLicense,
            Invalid,
            Expired,
            TimeLimited,
            Unlimited
        };
        /// <summary>
        /// One product, payload and package combination the license library offers, whether or not
        /// a key covers it.
        /// </summary>
        class NetLicensesPackageItem
        {
            public NetLicensesPackageItem()
            {
            }

            public NetLicensesPackageItem(string aProduct, PayloadMacro aPayload, Package aPackage)
            {
                Payload = aPayload;
                Package = aPackage;
                Product = aProduct;
            }

            public string Product { get; set; }
            public PayloadMacro Payload { get; set; }
            public Package Package { get; set; }
        }
        /// <summary>
        /// Rebuilt by UpdateAll before UpdateTable reads it; holds every package of every licensed
        /// product.
        /// </summary>
        List<NetLicensesPackageItem> allNetLicensesPackages;

        /// <summary>
        /// Lists every package in every payload of the product, leaving out the MISSING_LICBITS and
        /// CRUISE_CONTROL payloads. Example: payloads A and B with packages {1, 2} and {3} give
        /// three items, (A, 1), (A, 2) and (B, 3).
        /// </summary>
        static IEnumerable<NetLicensesPackageItem> GetAllNetLicensesPackages(Licenses licenses, string product)
        {
            licenses.packageToString(Package.NOT_USED);

            List<PayloadMacro> payloads = licenses.getPayloadsInProduct(product);

            if (payloads.Contains(PayloadMacro.MISSING_LICBITS))
                payloads.Remove(PayloadMacro.MISSING_LICBITS);

            if (payloads.Contains(PayloadMacro.CRUISE_CONTROL))
                payloads.Remove(PayloadMacro.CRUISE_CONTROL);

            List<NetLicensesPackageItem> packages = new List<NetLicensesPackageItem>();
            foreach (var payload in payloads)
            {
                foreach (var package in licenses.getPackagesInPayload(product, payload))
                    packages.Add(new NetLicensesPackageItem(product, payload, package));
            }

            return packages;
        }

        /// <summary>
        /// Selection colours are set equal to the normal colours so the selected row does not look
        /// highlighted. The store is loaded and merged before UpdateAll, which reads it. If Checked
        /// was false, setting it raises CheckedChanged and rebuilds; the explicit handler call
        /// rebuilds once more, so the filter is applied whatever the starting state.
        /// </summary>
        private void LicensesOverviewForm_Load(object sender, EventArgs e)
        {
            licenseDataGridView.DefaultCellStyle.SelectionBackColor = licenseDataGridView.DefaultCellStyle.BackColor;
            licenseDataGridView.DefaultCellStyle.SelectionForeColor = licenseDataGridView.DefaultCellStyle.ForeColor;

            licenses.load();
            if (licenses.needNewPackagesMerge())
            {
                licenses.newPackagesMerge();
            }
            UpdateAll();
            showOnlyActivatedLicenses.Checked = true;
            showOnlyActivatedLicenses_CheckedChanged(ShowOnlyActivatedLicenses, new EventArgs());
        }

        /// <summary>
        /// Column 2 of the selected row is the status text, per Row.toArray; a row must be selected
        /// before calling.
        /// </summary>
        private string GetSelectedStatus()
        {
            return licenseDataGridView.SelectedRows[0].Cells[2].Value.ToString();
        }
        /// <summary>
        /// Column 4 is the license key; the subscription row and the NotActive package rows hold an
        /// empty key.
        /// </summary>
        private string GetSelectedKey()
        {
            return licenseDataGridView.SelectedRows[0].Cells[4].Value.ToString();
        }

        /// <summary>
        /// Storing and refreshing run even when the key dialog is cancelled. A false result from
        /// store and an exception both show the same missing-admin-rights message, and the grid is
        /// rebuilt either way.
        /// </summary>
        private async void activateButton_Click(object sender, EventArgs e)
        {
            var dialog = new EnterLicenseKey(_lleapEventHubHandlerService);
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                var lad = new LicenseActivatedForm(_lleapEventHubHandlerService);
                lad.ShowDialog();
            }
            try
            {
                if (!licenses.store())
                    MessageBox.Show(Properties.Resources.UnableToStoreLicenseDueToMissingAdminRights, Application.ProductName);
            }
            catch
            {

                MessageBox.Show(Properties.Resources.UnableToStoreLicenseDueToMissingAdminRights, Application.ProductName);
            }
            UpdateAll();
        }

        /// <summary>
        /// First collects all packages of each licensed product into allNetLicensesPackages, which
        /// UpdateTable needs. Then, for each product whose licensed version is at least the first
        /// one using the hardware-based ID, checks the configured alternative device; if the device
        /// manager lacks it, offers to run the repair tool. Grid and labels are refreshed last.
        /// </summary>
        private void UpdateAll()
        {
            allNetLicensesPackages = new List<NetLicensesPackageItem>();
            foreach (var productKey in licenses.LicensedInstallationInformationList)
            {
                foreach (var package in GetAllNetLicensesPackages(licenses, productKey.Product))
                {
                    allNetLicensesPackages.Add(package);
                }
            }
            foreach (var productKey in licenses.LicensedInstallationInformationList)
            {
                var hardwareIdVersion = licenses.GetLicensedAppVersion(productKey);
                if (hardwareIdVersion != null && hardwareIdVersion >= productKey.FirstVersionWithSimStoreBasedHardwareId)
                {
                    var alternativeDevice = productKey.UseAlternativeSimboxDevice;
                    if (alternativeDevice != "")
                    {
                        if (!SimboxManager.HasDeviceId(alternativeDevice))
                        {
                            if (MessageBox.Show(Properties.Resources.DoYouWantToRecreateHardwareId, "", MessageBoxButtons.YesNo) == DialogResult.Yes)
                            {
                                // The repair tool is looked up in a tools folder next to the
                                // executable; if the file is not there, a Yes answer has no
                                // effect.
                                string repairTool = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), @"tools\simbox_repair.exe"));
                                if (File.Exists(repairTool))
                                {
                                    Process proc = Process.Start(repairTool, alternativeDevice);
                                    // Blocking here means the table refresh below happens only
                                    // after the tool has exited.
                                    proc.WaitForExit();
                                }
                            }
                        }
                    }
                }
            }
            UpdateTable();
            UpdateLabels();
        }

        /// <summary>
        /// Builds rows in three groups: an optional cloud subscription row, one row per non-deleted
        /// license entry that passes the filter, and, only when all licenses are shown, one
        /// NotActive row for each offered package not already listed. The grid is cleared and
        /// refilled at the end.
        /// </summary>
        private void UpdateTable()
        {
            List<Row> allRows = new List<Row>();

            // packageActivated holds, per package, whether an activated entry has been seen: an
            // entry is written while its key is absent or false, so once true it is not
            // overwritten; packageIdToLicenseState is written in the same step.
            Dictionary<Package, LicenseState> packageIdToLicenseState = new Dictionary<Package, LicenseState>();
            Dictionary<Package, bool> packageActivated = new Dictionary<Package, bool>();

            var scenarioCloud = ScenarioCloudManager.Get();
            if (scenarioCloud.IsLoggedIn)
            {
                var subscriptionText = scenarioCloud.IsSubscriptionValid() ? Properties.Resources.Activated : Properties.Resources.NotActivated;
                // When the subscription is not valid the days column shows 0.
                var daysText = scenarioCloud.IsSubscriptionValid() ? $"{scenarioCloud.GetSubscriptionRemainingDays()}" : "0";

                allRows.Add(new Row("Zalrevel Scenario Cloud", "Zalrevel Scenario Cloud", "", "", Properties.Resources.SimStore2020SubscriptionTitle, "", subscriptionText, SimboxManager.DeviceId(), daysText));
            }

            foreach (LicenseInfo li in licenses.allPackages())
            {
                if (!li.deleted)
                {
                    LicenseState licenseState = LicenseState.NoLicense;
                    string status = Properties.Resources.NotActivated;
                    string daysRemaining;
                    // int.MaxValue marks a license without an end date; any smaller value has one.
                    // Example: daysRemaining -3 gives status Expired and a days text of Expired
                    // followed by the end date; 12 gives 12 with state TimeLimited and a status
                    // taken from activated.
                    if (li.daysRemaining < int.MaxValue)
                    {
                        var date = new DateTime(li.year, li.month, li.day);

                        if (li.daysRemaining < 0)
                        {
                            status = Properties.Resources.Expired;
                            daysRemaining = Properties.Resources.Expired + " " + date.ToShortDateString();
                            licenseState = LicenseState.Expired;
                        }
                        else
                        {
                            status = li.activated ? Properties.Resources.Activated : Properties.Resources.NotActivated;
                            daysRemaining = li.daysRemaining.ToString();
                            licenseState = LicenseState.TimeLimited;
                        }
                    }
                    else
                    {// Unlimited
                        // Unlimited licenses show the Unlimited text only when activated; inactive
                        // ones leave the days column empty, but both are classed Unlimited.
                        if (li.activated)
                        {
                            status = Properties.Resources.Activated;
                            daysRemaining = Properties.Resources.Unlimited;
                        }
                        else
                        {
                            status = Properties.Resources.NotActivated;
                            daysRemaining = "";
                        }

                        licenseState = LicenseState.Unlimited;
                    }

                    // Machine checks apply only to activated entries and override the status text;
                    // validMachine is checked first, so the legacy check runs only when the
                    // machine is valid. Either failure makes the state Invalid, which the
                    // activated-only filter drops.
                    if (li.activated)
                    {
                        if (!li.validMachine)
                        {
                            status = string.Format(Properties.Resources.ComputerIDError1, li.machineId);
                            licenseState = LicenseState.Invalid;

                        }
                        else
                            if (!li.validLegacyMachine)
                        {
                            status = string.Format(Properties.Resources.ComputerLegacyIDError1, li.machineId);
                            licenseState = LicenseState.Invalid;
                        }
                    }


                    // Example: machineId 1234 on a valid machine gives 1234 followed by the Valid
                    // text in parentheses; 0 or less gives a dash.
                    String machineIdAndStatus = "-";
                    if (li.machineId > 0)
                        machineIdAndStatus = li.machineId + " (" + (li.validMachine ? Properties.Resources.Valid : Properties.Resources.Invalid) + ")";

                    // With the checkbox off every entry passes; with it on, only activated
                    // TimeLimited or Unlimited entries, so Expired and Invalid ones are hidden.
                    if ((!ShowOnlyActivatedLicenses) || ((licenseState == LicenseState.TimeLimited || licenseState == LicenseState.Unlimited) && li.activated)
                        )
                    {
                        // keep track up to the best license state for SC
                        if (!packageActivated.ContainsKey(li.packageId) || packageActivated[li.packageId] == false)
                        {
                            packageActivated[li.packageId] = li.activated;
                            packageIdToLicenseState[li.packageId] = licenseState;
                        }

                        var packageName = licenses.packageToString(li.payloadMacro, li.packageId);

                        // The product id is derived from program code and payload and stored as
                        // productId, so the later duplicate check can match it against
                        // item.Product.
                        var p = licenses.getProductFromInfo(li.programCode, li.payloadMacro);
                        var productName = licenses.productToString(p);

                        allRows.Add(new Row(productName, p, li.packageId.ToString(), li.payloadMacro.ToString(), packageName, li.key, status, machineIdAndStatus, daysRemaining));
                    }
                }
            }
            // Fills in offered packages that no row lists yet. Matching compares the package as a
            // string together with the product id, so the same package under another product still
            // gets its own NotActive row.
            if (!ShowOnlyActivatedLicenses)
            {
                foreach (var item in allNetLicensesPackages)
                {
                    var packageName = licenses.packageToString(item.Payload, item.Package);
                    bool found = false;
                    foreach (var row in allRows)
                    { // Filter out av activated packages
                        if (row.packageId == item.Package.ToString() && row.productId == item.Product)
                        {
                            found = true;
                            break;
                        }
                    }
                    if (!found)
                    {
                        allRows.Add(new Row(licenses.productToString(item.Product), item.Product, item.Package.ToString(), item.Payload.ToString(), packageName, "", Properties.Resources.NotActive, "", ""));
                    }
                }
            }

            // Rows.Clear then Add replaces the whole grid; toArray's order must match the column
            // order.
            licenseDataGridView.Rows.Clear();

            foreach (var row in allRows)
                licenseDataGridView.Rows.Add(row.toArray());
        }


        /// <summary>
        /// Shows the machine id and lists display names of the acquirable packages among APP, SAM,
        /// BVM, LUNG and FDN. The Contains check keeps each name once even if two packages render
        /// to the same text; an empty list shows the not-licensed message instead.
        /// </summary>
        private void UpdateLabels()
        {
            machineIdLabel.Text = "" + licenses.getMachineId();

            Package[] acquirablePackages = licenses.acquirablePackages();

            List<string> packageNames = new List<string>();
            foreach (var p in acquirablePackages)
            {
                if (p == Package.APP || p == Package.SAM || p == Package.BVM || p == Package.LUNG || p == Package.FDN)
                {
                    string name = licenses.packageToString(p);
                    if (!packageNames.Contains(name))
                        packageNames.Add(name);
                }
            }

            if (packageNames.Count > 0)
                licenseLabel.Text = Properties.Resources.LicensedToRunTheFollowingManikins + " " + string.Join(", ", packageNames.ToArray());
            else
                licenseLabel.Text = Properties.Resources.NotLicensedToRunAManikin;

        }

        /// <summary>
        /// Acts on the single selected row, since MultiSelect is off: after confirmation it deletes
        /// that row's key, stores the licenses and rebuilds the grid.
        /// </summary>
        private void DeleteButton_Click(object sender, EventArgs e)
        {
            if (licenseDataGridView.SelectedRows.Count > 0)
            {
                string key = GetSelectedKey();

                if (MessageBox.Show(String.Format(Properties.Resources.AreYouSureYouWantToDeactivateLicenseKey1, key), Properties.Resources.DeactivateLicenseKey, MessageBoxButtons.OKCancel) == DialogResult.OK)
                {
                    licenses.deleteKey(key);

                    licenses.store();

                    UpdateAll();
                }
            }
        }

        /// <summary>
        /// exitButton is also set to DialogResult.OK in the designer code, which is the result a
        /// modal caller sees.
        /// </summary>
        private async void ExitButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Reads the checkbox directly, so UpdateTable uses its state at the moment of the rebuild.
        /// </summary>
        private bool ShowOnlyActivatedLicenses
        {
            get
            {
                return showOnlyActivatedLicenses.Checked;
            }
        }

        /// <summary>
        /// Each toggle reruns all of UpdateAll, including the hardware-ID check, so the repair
        /// prompt can appear again.
        /// </summary>
        private async void showOnlyActivatedLicenses_CheckedChanged(object sender, EventArgs e)
        {
            UpdateAll();
        }
        #region Help

        /// <summary>
        /// Uses the same help key that the constructor registers with EnableHelp.
        /// </summary>
        private async void HelpPictureBox_Click(System.Object sender, System.EventArgs e)
        {
            Help.ShowHelp("licenseManagerHelp", null);
        }
        #endregion

        /// <summary>
        /// Maps a product id to its display text through the license store.
        /// </summary>
        protected string GetProductName(string product)
        {
            return licenses.productToString(product);
        }

        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Creates the controls. The grid is read-only with single full-row selection, which
        /// GetSelectedKey relies on; Enter triggers activateButton and Esc triggers exitButton. The
        /// constructor then changes column resizing, colours and label text, so it must run after
        /// this.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(LicenseManagerForm));
            DataGridViewCellStyle rowHeadersCellStyle = new DataGridViewCellStyle();
            this.activateButton = new Button();
            this.exitButton = new Button();
            this.deleteButton = new Button();
            this.licenseDataGridView = new DataGridView();
            this.Product = new DataGridViewTextBoxColumn();
            this.Available_licenses = new DataGridViewTextBoxColumn();
            this.Status = new DataGridViewTextBoxColumn();
            this.Days_remaining = new DataGridViewTextBoxColumn();
            this.Key = new DataGridViewTextBoxColumn();
            this.label2 = new Label();
            this.machineIdLabel = new Label();
            this.licenseLabel = new Label();
            this.showOnlyActivatedLicenses = new CheckBox();
            this.helpPictureBox = new PictureBox();
            ((ISupportInitialize)(this.licenseDataGridView)).BeginInit();
            ((ISupportInitialize)(this.helpPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // activateButton
            // 
            resources.ApplyResources(this.activateButton, "activateButton");
            this.activateButton.Name = "activateButton";
            this.activateButton.UseVisualStyleBackColor = true;
            this.activateButton.Click += new EventHandler(this.activateButton_Click);
            // 
            // exitButton
            // 
            resources.ApplyResources(this.exitButton, "exitButton");
            this.exitButton.DialogResult = DialogResult.OK;
            this.exitButton.Name = "exitButton";
            this.exitButton.UseVisualStyleBackColor = true;
            this.exitButton.Click += new EventHandler(this.ExitButton_Click);
            // 
            // deleteButton
            // 
            resources.ApplyResources(this.deleteButton, "deleteButton");
            this.deleteButton.Name = "deleteButton";
            this.deleteButton.UseVisualStyleBackColor = true;
            this.deleteButton.Click += new EventHandler(this.DeleteButton_Click);
            // 
            // licenseDataGridView
            // 
            this.licenseDataGridView.AllowUserToAddRows = false;
            this.licenseDataGridView.AllowUserToDeleteRows = false;
            this.licenseDataGridView.AllowUserToResizeColumns = false;
            this.licenseDataGridView.AllowUserToResizeRows = false;
            resources.ApplyResources(this.licenseDataGridView, "licenseDataGridView");
            this.licenseDataGridView.BackgroundColor = Color.WhiteSmoke;
            this.licenseDataGridView.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            this.licenseDataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.licenseDataGridView.Columns.AddRange(new DataGridViewColumn[] {
            this.Product,
            this.Available_licenses,
            this.Status,
            this.Days_remaining,
            this.Key});
            this.licenseDataGridView.MultiSelect = false;
            this.licenseDataGridView.Name = "licenseDataGridView";
            this.licenseDataGridView.ReadOnly = true;
            rowHeadersCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            rowHeadersCellStyle.BackColor = Color.WhiteSmoke;
            rowHeadersCellStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            rowHeadersCellStyle.ForeColor = SystemColors.WindowText;
            rowHeadersCellStyle.SelectionBackColor = SystemColors.Highlight;
            rowHeadersCellStyle.SelectionForeColor = SystemColors.HighlightText;
            rowHeadersCellStyle.WrapMode = DataGridViewTriState.True;
            this.licenseDataGridView.RowHeadersDefaultCellStyle = rowHeadersCellStyle;
            this.licenseDataGridView.RowHeadersVisible = false;
            this.licenseDataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            // 
            // Product
            // 
            resources.ApplyResources(this.Product, "Product");
            this.Product.Name = "Product";
            this.Product.ReadOnly = true;
            // 
            // Available_licenses
            // 
            this.Available_licenses.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.Available_licenses.FillWeight = 1F;
            resources.ApplyResources(this.Available_licenses, "Available_licenses");
            this.Available_licenses.Name = "Available_licenses";
            this.Available_licenses.ReadOnly = true;
            // 
            // Status
            // 
            resources.ApplyResources(this.Status, "Status");
            this.Status.Name = "Status";
            this.Status.ReadOnly = true;
            // 
            // Days_remaining
            // 
            resources.ApplyResources(this.Days_remaining, "Days_remaining");
            this.Days_remaining.Name = "Days_remaining";
            this.Days_remaining.ReadOnly = true;
            // 
            // Key
            // 
            resources.ApplyResources(this.Key, "Key");
            this.Key.Name = "Key";
            this.Key.ReadOnly = true;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.ForeColor = Color.WhiteSmoke;
            this.label2.Name = "label2";
            // 
            // machineIdLabel
            // 
            resources.ApplyResources(this.machineIdLabel, "machineIdLabel");
            this.machineIdLabel.ForeColor = Color.WhiteSmoke;
            this.machineIdLabel.Name = "machineIdLabel";
            // 
            // licenseLabel
            // 
            resources.ApplyResources(this.licenseLabel, "licenseLabel");
            this.licenseLabel.ForeColor = Color.WhiteSmoke;
            this.licenseLabel.Name = "licenseLabel";
            // 
            // showOnlyActivatedLicenses
            // 
            resources.ApplyResources(this.showOnlyActivatedLicenses, "showOnlyActivatedLicenses");
            this.showOnlyActivatedLicenses.ForeColor = Color.WhiteSmoke;
            this.showOnlyActivatedLicenses.Name = "showOnlyActivatedLicenses";
            this.showOnlyActivatedLicenses.UseVisualStyleBackColor = true;
            this.showOnlyActivatedLicenses.CheckedChanged += new EventHandler(this.showOnlyActivatedLicenses_CheckedChanged);
            // 
            // helpPictureBox
            // 
            resources.ApplyResources(this.helpPictureBox, "helpPictureBox");
            this.helpPictureBox.BackColor = Color.FromArgb(51, 51, 51);
            this.helpPictureBox.Image = Properties.Resources.Help;
            this.helpPictureBox.Name = "helpPictureBox";
            this.helpPictureBox.TabStop = false;
            this.helpPictureBox.Click += new EventHandler(this.HelpPictureBox_Click);
            // 
            // LicenseManagerForm
            // 
            this.AcceptButton = this.activateButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(51, 51, 51);
            this.CancelButton = this.exitButton;
            this.Controls.Add(this.helpPictureBox);
            this.Controls.Add(this.licenseLabel);
            this.Controls.Add(this.showOnlyActivatedLicenses);
            this.Controls.Add(this.machineIdLabel);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.licenseDataGridView);
            this.Controls.Add(this.exitButton);
            this.Controls.Add(this.deleteButton);
            this.Controls.Add(this.activateButton);
            this.Name = "LicenseManagerForm";
            this.SizeGripStyle = SizeGripStyle.Show;
            this.Load += new EventHandler(this.LicensesOverviewForm_Load);
            ((ISupportInitialize)(this.licenseDataGridView)).EndInit();
            ((ISupportInitialize)(this.helpPictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Button activateButton;
        private Button exitButton;
        private Button deleteButton;
        private DataGridView licenseDataGridView;
        private Label label2;
        private Label machineIdLabel;
        private Label licenseLabel;
        private CheckBox showOnlyActivatedLicenses;
        private PictureBox helpPictureBox;
        /// <summary>
        /// Grid columns in display order; Row.toArray fills them by position.
        /// </summary>
        private DataGridViewTextBoxColumn Product;
        private DataGridViewTextBoxColumn Available_licenses;
        private DataGridViewTextBoxColumn Status;
        private DataGridViewTextBoxColumn Days_remaining;
        private DataGridViewTextBoxColumn Key;
    }
}
