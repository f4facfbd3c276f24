// Stand-in for QlmControls.QlmWebBasicActivationControl: the activation panel (logo, activation and computer keys, Activate and Close); there is no licence server here, so every activation is refused.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace QlmControls
{
    public class QlmWebBasicActivationControl : QlmBaseControl
    {
        public delegate void QlmCloseHandler();

        public event QlmCloseHandler QlmClose;

        private readonly Panel header = new Panel { Dock = DockStyle.Top, Height = 64 };
        private readonly PictureBox logo = new PictureBox { Location = new Point(12, 8), Size = new Size(48, 48), SizeMode = PictureBoxSizeMode.Zoom };
        private readonly Label logoText = new Label { Location = new Point(68, 8), Size = new Size(440, 48), TextAlign = ContentAlignment.MiddleLeft };
        private readonly TextBox activationKey = new TextBox { Name = "activationKey", Location = new Point(130, 84), Width = 360 };
        private readonly TextBox computerKey = new TextBox { Name = "computerKey", Location = new Point(130, 116), Width = 360, ReadOnly = true };
        private readonly Button activate = new Button { Name = "activate", Text = "Activate", Location = new Point(130, 150), Width = 100 };
        private readonly Button close = new Button { Name = "close", Text = "Close", Location = new Point(240, 150), Width = 100 };
        private readonly Label status = new Label { Name = "status", Location = new Point(20, 190), Size = new Size(480, 60) };

        public QlmWebBasicActivationControl()
        {
            header.Controls.Add(logo);
            header.Controls.Add(logoText);
            Controls.Add(new Label { Text = "Activation Key:", Location = new Point(20, 87), AutoSize = true });
            Controls.Add(activationKey);
            Controls.Add(new Label { Text = "Computer Key:", Location = new Point(20, 119), AutoSize = true });
            Controls.Add(computerKey);
            Controls.Add(activate);
            Controls.Add(close);
            Controls.Add(status);
            Controls.Add(header);
            activate.Click += (sender, e) => Activate();
            close.Click += (sender, e) => QlmClose?.Invoke();
        }

        public string QlmActivationKey { get => activationKey.Text; set => activationKey.Text = value; }
        public string QlmComputerKey { get => computerKey.Text; set => computerKey.Text = value; }
        public bool QlmCloseButtonVisible { get => close.Visible; set => close.Visible = value; }
        public bool QlmProxyButtonVisible { get; set; }
        public string QlmEvaluationHaveKeyRadioButtonText { get; set; }
        public bool QlmEvaluationTrialChecked { get; set; }
        public string QlmEvaluationTrialHelpText { get; set; }
        public string QlmEvaluationTrialRadioButtonText { get; set; }
        public bool QlmEvaluationVisible { get; set; }
        public Color QlmFormBackColor { get; set; }
        public Color QlmFormBackColor2 { get; set; }
        public Color QlmHeaderBackColor { get => header.BackColor; set => header.BackColor = value; }
        public Color QlmHeaderBackColor2 { get; set; }
        public Font QlmLogoFont { get => logoText.Font; set => logoText.Font = value; }
        public Image QlmLogoImage { get => logo.Image; set => logo.Image = value; }
        public string QlmLogoText { get => logoText.Text; set => logoText.Text = value; }

        // The licence server is not here: the key is refused and nothing is stored.
        private void Activate()
        {
            computerKey.Text = "";
            status.Text = "Activation failed: the license server refused the activation key"
                + (string.IsNullOrEmpty(QlmWebServiceUrl) ? " (no license server is configured)." : ".");
        }
    }
}
