// The sign-in card shown while the plug-in waits for RingCentral's sign-in page to send the browser back to the
// redirect address: it says what to do and opens the sign-in page (the caller's action) at once and on "Open again".
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Seldalin.CallManager
{
    public class RingCentralSignInView : CardWindow
    {
        private const int CardWidth = 360;
        private const int CardHeight = 200;

        private RingCentralSignInView(Action openSignInPage)
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(CardWidth, CardHeight);
            BackColor = Color.White;
            Font = new Font("Segoe UI", 9f);
            BuildHeader(CardWidth, 40, Language.T("SignInTitle", "Connect to RingCentral"));
            Controls.Add(headerPanel);
            Controls.Add(new Label
            {
                Text = Language.T("SignInBody", "Sign in to RingCentral in the browser window that has opened."),
                Location = new Point(19, 56),
                Size = new Size(CardWidth - 38, 60),
                ForeColor = CardPalette.TextColor
            });
            var again = new RoundedButton
            {
                Text = Language.T("SignInOpenAgain", "Open again"),
                Location = new Point(CardWidth - 19 - 110, CardHeight - 50),
                Size = new Size(110, 32),
                Radius = 4,
                FillTint = CardPalette.ActBlue,
                ForeColor = Color.White
            };
            again.Click += (s, e) => openSignInPage();
            var close = new RoundedButton
            {
                Text = Language.T("ButtonClose", "Close"),
                Location = new Point(CardWidth - 19 - 110 - 8 - 84, CardHeight - 50),
                Size = new Size(84, 32),
                Radius = 4,
                FillTint = Color.White,
                ForeColor = CardPalette.ActBlue,
                BorderTint = CardPalette.ActBlue
            };
            close.Click += (s, e) => Close();
            Controls.Add(again);
            Controls.Add(close);
        }

        private static RingCentralSignInView current;

        /// <summary>Shows the card (one at a time) and opens the sign-in page (url) through the caller's action.</summary>
        public static void ShowSignIn(string url, Action openSignInPage)
        {
            if (current != null && !current.IsDisposed) current.Close();
            current = new RingCentralSignInView(openSignInPage);
            current.Show();
            openSignInPage();
        }
    }
}
