/*
 * Collects a license key and starts its manual activation. Activate turns the typed key into an
 * activation code through the shared license set in Program, then opens the manual activation
 * dialog on that code, and this dialog ends with whatever that dialog returned. Cancel, Esc and
 * Enter work only through the designer's button settings.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Lleap.Ui.Base.Bases.Forms;
using Lleap.EventHub.Handler.Services.LleapEventHubHandler;

namespace LicenseManager
{
    /// <summary>
    /// Takes a license key and activates it through the manual activation dialog.
    /// </summary>
    public class EnterLicenseKey : LleapBaseForm
    {
        public EnterLicenseKey(LleapEventHubHandlerService lleapEventHubHandlerService) : base(lleapEventHubHandlerService)
        {
            InitializeComponent();
            this.BackColor = CommonStyles.SAPSBlack;

            // This must follow InitializeComponent, which creates the buttons; after it, each
            // click also sends a usage event.
            base.GenericEventRegister(activateButton, cancelButton);
        }

        private void activateButton_Click(object sender, EventArgs e)
        {
            var licenses = Program.licenses;
            // Program.licenses must already be set, as Main and the tests do, or this line throws.
            var dialog = new ManualActivationForm(licenses, licenses.getActivationCode(licenseKeyTextBox.Text), _lleapEventHubHandlerService);
            // Closes with the manual activation's result, so its Cancel returns to the main window.
            this.DialogResult = dialog.ShowDialog();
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

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(EnterLicenseKey));
            this.keyLabel = new Label();
            this.licenseKeyTextBox = new TextBox();
            this.activateButton = new Button();
            this.cancelButton = new Button();
            this.SuspendLayout();
            // 
            // keyLabel
            // 
            resources.ApplyResources(this.keyLabel, "keyLabel");
            this.keyLabel.ForeColor = Color.WhiteSmoke;
            this.keyLabel.Name = "keyLabel";
            // 
            // licenseKeyTextBox
            // 
            resources.ApplyResources(this.licenseKeyTextBox, "licenseKeyTextBox");
            this.licenseKeyTextBox.Name = "licenseKeyTextBox";
            this.licenseKeyTextBox.TabIndex = 0;
            // 
            // activateButton
            // 
            resources.ApplyResources(this.activateButton, "activateButton");
            this.activateButton.Name = "activateButton";
            this.activateButton.TabIndex = 1;
            this.activateButton.UseVisualStyleBackColor = true;
            this.activateButton.Click += new EventHandler(this.activateButton_Click);
            // 
            // cancelButton
            // 
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.TabIndex = 2;
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // EnterLicenseKey
            // 
            this.AcceptButton = this.activateButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(51, 51, 51);
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.activateButton);
            this.Controls.Add(this.licenseKeyTextBox);
            this.Controls.Add(this.keyLabel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EnterLicenseKey";
            this.ShowIcon = false;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Label keyLabel;
        private TextBox licenseKeyTextBox;
        private Button activateButton;
        private Button cancelButton;
    }
}
