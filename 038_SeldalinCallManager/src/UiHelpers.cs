/*
 * Shared WinForms styling helpers: two flat button styles that share one colour, and a one-pixel
 * grey border drawn through a control's Paint event.
 */
using System.Drawing;
using System.Windows.Forms;
using Microsoft.VisualBasic.CompilerServices;

namespace Seldalin.CallManager;

[StandardModule]
internal sealed class UiHelpers
{
    public static readonly Color DialogBorderColor = Color.FromArgb(200, 206, 212);

    public static readonly Color DialogTextColor = Color.FromArgb(42, 53, 61);

    /// <summary>
    /// Each call adds another Paint handler, so attaching twice draws the border twice. Invalidate
    /// makes the border appear without waiting for the next repaint.
    /// </summary>
    public static void AttachGreyBorder(Control c)
    {
        if (c != null)
        {
            c.Paint += PaintGreyBorder;
            c.Invalidate();
        }
    }

    public static void StylePrimaryButton(Button b)
    {
        b.FlatStyle = FlatStyle.Flat;
        b.FlatAppearance.BorderSize = 0;
        b.BackColor = Color.FromArgb(0, 85, 143);
        b.ForeColor = Color.White;
        // Every call creates a new Font object for the button.
        b.Font = new Font("Segoe UI", 9f, FontStyle.Bold);
        b.UseVisualStyleBackColor = false;
    }

    public static void StyleOutlineButton(Button b)
    {
        b.FlatStyle = FlatStyle.Flat;
        b.FlatAppearance.BorderSize = 1;
        b.FlatAppearance.BorderColor = Color.FromArgb(0, 85, 143);
        b.BackColor = Color.White;
        b.ForeColor = Color.FromArgb(0, 85, 143);
        b.Font = new Font("Segoe UI", 9f, FontStyle.Bold);
        b.UseVisualStyleBackColor = false;
    }

    private static void PaintGreyBorder(object sender, PaintEventArgs e)
    {
        if (sender is Control control)
        {
            Rectangle clientRectangle = control.ClientRectangle;
            // DrawRectangle covers Width+1 by Height+1 pixels, so shrinking by one keeps the right
            // and bottom edges inside the client area. A zero-size control becomes -1 without
            // overflowing.
            clientRectangle.Width = checked(clientRectangle.Width - 1);
            clientRectangle.Height = checked(clientRectangle.Height - 1);
            using Pen pen = new Pen(DialogBorderColor);
            e.Graphics.DrawRectangle(pen, clientRectangle);
        }
    }
}
