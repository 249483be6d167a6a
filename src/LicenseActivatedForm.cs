/*
 * Shows a fixed notice that the license is active, with its texts and layout taken from the form's
 * resources. The single OK button is both the accept and the cancel button and carries
 * DialogResult.OK, so Enter, Esc and a click all close the dialog with OK, and the base form sends
 * a usage event for the click.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Lleap.Ui.Base.Bases.Forms;
using Lleap.EventHub.Handler.Services.LleapEventHubHandler;

namespace LicenseManager
{
    /// <summary>
    /// Tells that the license is activated.
    /// </summary>
    public class LicenseActivatedForm : LleapBaseForm
    {
        public LicenseActivatedForm(LleapEventHubHandlerService lleapEventHubHandlerService) : base(lleapEventHubHandlerService)
        {
            InitializeComponent();
            this.BackColor = CommonStyles.SAPSBlack;

            base.GenericEventRegister(okButton);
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(LicenseActivatedForm));
            this.messageLabel = new Label();
            this.okButton = new Button();
            this.SuspendLayout();
            // 
            // messageLabel
            // 
            resources.ApplyResources(this.messageLabel, "messageLabel");
            this.messageLabel.ForeColor = Color.WhiteSmoke;
            this.messageLabel.Name = "messageLabel";
            // 
            // okButton
            // 
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.Name = "okButton";
            this.okButton.UseVisualStyleBackColor = true;
            // 
            // LicenseActivatedForm
            // 
            this.AcceptButton = this.okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(51, 51, 51);
            this.CancelButton = this.okButton;
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.messageLabel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LicenseActivatedForm";
            this.ShowIcon = false;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Label messageLabel;
        private Button okButton;
    }
}
