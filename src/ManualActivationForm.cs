/*
 * Lets the user activate without an online connection: it shows an activation code and a link read
 * from the activationURL app setting, the user obtains a response code there and types it in, and
 * Activate passes that code to the license store. A successful activation sets DialogResult to OK,
 * which closes the modal dialog; otherwise an error text stays on the form and the user can retry.
 */
using System;
using System.Configuration;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using NetLicenses;
using Lleap.Ui.Base.Bases.Forms;
using Lleap.EventHub.Handler.Services.LleapEventHubHandler;

namespace LicenseManager
{
    public class ManualActivationForm : LleapBaseForm
    {
        private Licenses licenses;

        /// <summary>
        /// The code is shown read-only so the user can copy it; the error label starts empty.
        /// </summary>
        public ManualActivationForm(Licenses licenses, string code, LleapEventHubHandlerService lleapEventHubHandlerService) : base(lleapEventHubHandlerService)
        {
            InitializeComponent();

            activationLinkLabel.Text = ConfigurationManager.AppSettings.Get("activationURL");

            activationCode.Text = code;
            errorMessage.Text = "";
            this.licenses = licenses;

            this.BackColor = CommonStyles.SAPSBlack;
            digitInstructions.BackColor = CommonStyles.SAPSBlack;
            errorMessage.BackColor = CommonStyles.SAPSBlack;

            base.GenericEventRegister(cancelButton, activateButton, helpPictureBox);
        }

        /// <summary>
        /// Only responses starting with 2 are passed on; others show a retry message without
        /// touching the store. A response that passes goes to activate together with the string
        /// Manual.
        /// </summary>
        private async void activateButton_Click(object sender, EventArgs e)
        {
            string response = digitInput.Text;
            if (!response.StartsWith("2"))
            {
                errorMessage.Text = Properties.Resources.WrongCodeTryAgain;
                return;
            }

            if (licenses.activate(response, "Manual"))
                this.DialogResult = DialogResult.OK;
            else
                errorMessage.Text = Properties.Resources.UnknownCodeFormat;
        }

        /// <summary>
        /// Hands whatever text the label shows, the configured URL, to Process.Start.
        /// </summary>
        private async void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start((sender as LinkLabel).Text);
        }

        private async void helpPictureBox_Click(object sender, EventArgs e)
        {
            Help.ShowHelp("licenseManagerHelp", "ManualActivation");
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ManualActivationForm));
            this.digitInstructions = new Label();
            this.codeInstructions = new Label();
            this.digitInput = new TextBox();
            this.cancelButton = new Button();
            this.activateButton = new Button();
            this.errorMessage = new Label();
            this.label2 = new Label();
            this.pictureBox1 = new PictureBox();
            this.label1 = new Label();
            this.activationCode = new TextBox();
            this.activationLinkLabel = new LinkLabel();
            this.helpPictureBox = new PictureBox();
            ((ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((ISupportInitialize)(this.helpPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // digitInstructions
            // 
            this.digitInstructions.ForeColor = Color.WhiteSmoke;
            resources.ApplyResources(this.digitInstructions, "digitInstructions");
            this.digitInstructions.Name = "digitInstructions";
            // 
            // codeInstructions
            // 
            this.codeInstructions.ForeColor = Color.WhiteSmoke;
            resources.ApplyResources(this.codeInstructions, "codeInstructions");
            this.codeInstructions.Name = "codeInstructions";
            // 
            // digitInput
            // 
            resources.ApplyResources(this.digitInput, "digitInput");
            this.digitInput.Name = "digitInput";
            // 
            // cancelButton
            // 
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // activateButton
            // 
            resources.ApplyResources(this.activateButton, "activateButton");
            this.activateButton.Name = "activateButton";
            this.activateButton.UseVisualStyleBackColor = true;
            this.activateButton.Click += new EventHandler(this.activateButton_Click);
            // 
            // errorMessage
            // 
            this.errorMessage.ForeColor = Color.Red;
            resources.ApplyResources(this.errorMessage, "errorMessage");
            this.errorMessage.Name = "errorMessage";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.ForeColor = Color.WhiteSmoke;
            this.label2.Name = "label2";
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Image = Properties.Resources.zalrevelfooter;
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.BackColor = Color.White;
            this.label1.ForeColor = Color.Black;
            this.label1.Name = "label1";
            // 
            // activationCode
            // 
            resources.ApplyResources(this.activationCode, "activationCode");
            this.activationCode.Name = "activationCode";
            this.activationCode.ReadOnly = true;
            this.activationCode.TabStop = false;
            // 
            // activationLinkLabel
            // 
            this.activationLinkLabel.ActiveLinkColor = Color.WhiteSmoke;
            resources.ApplyResources(this.activationLinkLabel, "activationLinkLabel");
            this.activationLinkLabel.DisabledLinkColor = Color.WhiteSmoke;
            this.activationLinkLabel.LinkBehavior = LinkBehavior.AlwaysUnderline;
            this.activationLinkLabel.LinkColor = Color.WhiteSmoke;
            this.activationLinkLabel.Name = "activationLinkLabel";
            this.activationLinkLabel.TabStop = true;
            this.activationLinkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // helpPictureBox
            // 
            this.helpPictureBox.BackColor = Color.Transparent;
            this.helpPictureBox.Image = Properties.Resources.Help;
            resources.ApplyResources(this.helpPictureBox, "helpPictureBox");
            this.helpPictureBox.Name = "helpPictureBox";
            this.helpPictureBox.TabStop = false;
            this.helpPictureBox.Click += new EventHandler(this.helpPictureBox_Click);
            // 
            // ManualActivationForm
            // 
            this.AcceptButton = this.activateButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(51, 51, 51);
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.helpPictureBox);
            this.Controls.Add(this.activationCode);
            this.Controls.Add(this.activationLinkLabel);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.digitInput);
            this.Controls.Add(this.errorMessage);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.digitInstructions);
            this.Controls.Add(this.codeInstructions);
            this.Controls.Add(this.activateButton);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pictureBox1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ManualActivationForm";
            this.ShowIcon = false;
            this.SizeGripStyle = SizeGripStyle.Hide;
            ((ISupportInitialize)(this.pictureBox1)).EndInit();
            ((ISupportInitialize)(this.helpPictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Label digitInstructions;
        private Label codeInstructions;
        private TextBox digitInput;
        private Button cancelButton;
        private Button activateButton;
        private Label errorMessage;
        private PictureBox pictureBox1;
        private Label label1;
        private Label label2;
        private LinkLabel activationLinkLabel;
        private TextBox activationCode;
        private PictureBox helpPictureBox;
    }
}
