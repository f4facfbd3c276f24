/*
 * Hosts one inner PictureBox that shows a text-message glyph for the field named by ActField, and
 * hides or shows the host for the Act record on screen. The constructor wires the inner picture's
 * click and hover handlers through the textPicture setter. Outside design mode it also hooks the
 * application's contact and company change events through the actapp setter, and each change runs
 * updatevisibility. WillShow decides visibility from the stored access token and from the field's
 * value on the current company (in the company detail view) or current contact. Field values are
 * found by matching display names against the framework's field descriptors, and a click passes
 * ActField to Module1.sendText.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Act.Framework;
using Act.Framework.Companies;
using Act.Framework.Contacts;
using Act.Framework.MutableEntities;
using Act.Shared.ComponentModel;
using Act.UI;
using Seldalin.CallManager.My;
using Seldalin.CallManager.My.Resources;
using Microsoft.VisualBasic.CompilerServices;

namespace Seldalin.CallManager
{
    /// <summary>
    ///     The message glyph that opens the text message card for the number
    ///     in its field. It is visible once there is a number to text and a
    ///     signed-in session, refreshed on every contact/company change, shows
    ///     a hand cursor and hover image on hover, and a click sends a text to
    ///     that field's number.
    /// </summary>
    [CustomControl(true)]
    [LayoutToolboxItemFriendlyName]
    [ToolboxBitmap(typeof(callButton), "CompanyTickBox.CheckBox.bmp")]
    public class textButton : PictureBox
    {
        /// <summary>
        ///     The display name of the field holding the number to text.
        /// </summary>
        public string ActField { get; set; }

        private ActApplication _actapp;
        private ActApplication actapp
        {
            get
            {
                return _actapp;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Both lambdas forward to the public change methods, so every contact or company
                // switch ends in updatevisibility.
                EventHandler contactHandler = (sender, e) => changingContacts();
                EventHandler companyHandler = (sender, e) => changingCompanies();
                if (_actapp != null)
                {
                    _actapp.CurrentContactChanged -= contactHandler;
                    _actapp.CurrentCompanyChanged -= companyHandler;
                }
                // Storing the new instance between the detach and attach steps means only the
                // current application instance gets new handlers attached.
                _actapp = value;
                if (_actapp != null)
                {
                    _actapp.CurrentContactChanged += contactHandler;
                    _actapp.CurrentCompanyChanged += companyHandler;
                }
            }
        }

        private PictureBox _textPicture;
        private PictureBox textPicture
        {
            get
            {
                return _textPicture;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // The events belong to the inner picture, not to the host, because the inner
                // picture is the child that receives the mouse.
                EventHandler clickHandler = textPicture_Click;
                EventHandler overHandler = textPicture_Over;
                EventHandler leaveHandler = phonePicture_Leave;
                if (_textPicture != null)
                {
                    _textPicture.Click -= clickHandler;
                    _textPicture.MouseEnter -= overHandler;
                    _textPicture.MouseLeave -= leaveHandler;
                }
                _textPicture = value;
                if (_textPicture != null)
                {
                    _textPicture.Click += clickHandler;
                    _textPicture.MouseEnter += overHandler;
                    _textPicture.MouseLeave += leaveHandler;
                }
            }
        }

        /// <summary>
        /// Set from the buttonTheme setting in the constructor; it chooses black over white idle
        /// art outside a field.
        /// </summary>
        private bool useDark;

        /// <summary>
        /// Once true, both idle and hover images switch to the field artwork, and the theme is
        /// ignored.
        /// </summary>
        private bool insideField;

        private Image IdleImage
        {
            get
            {
                // Outside a field with the dark theme this yields text_black, and with any other
                // theme text_white; inside a field it always yields text_field.
                return (!insideField) ? (useDark ? Resources.text_black : Resources.text_white) : Resources.text_field;
            }
        }

        private Image HoverImage
        {
            get
            {
                return (!insideField) ? Resources.text_green : Resources.text_field_hover;
            }
        }

        /// <summary>
        ///     Creates the message glyph for a field (dark or white per
        ///     My.Settings buttonTheme) and subscribes to record changes.
        /// </summary>
        /// <param name="actfield">The field the glyph stands in.</param>
        public textButton(string actfield)
        {
            // Assigned first so the setter attaches the click and hover handlers before any image
            // or enabled state is set on the picture.
            textPicture = new PictureBox();
            useDark = true;
            ActField = actfield;
            // CompareString with false is a case-sensitive compare, so only the exact value "Dark"
            // gives the black glyph; "dark" gives white.
            useDark = Operators.CompareString(MySettingsProperty.Settings.buttonTheme, "Dark", false) == 0;
            textPicture.Image = useDark ? Resources.text_black : Resources.text_white;
            if (DesignMode)
            {
                // In the designer the picture stays inert and no application instance is attached,
                // so no record-change events arrive.
                textPicture.Enabled = false;
            }
            else
            {
                textPicture.Enabled = true;
                actapp = ActApplication.Instance;
            }
            // The inner picture becomes a child of this PictureBox, and the host's Visible and
            // z-order then govern it.
            Controls.Add(textPicture);
        }

        /// <summary>
        ///     Switches the glyph to its field form.
        /// </summary>
        public void UseFieldGlyphs()
        {
            // Later hover and leave events keep using field images because IdleImage and
            // HoverImage read this flag.
            insideField = true;
            textPicture.BackColor = Color.Transparent;
            textPicture.Image = IdleImage;
        }

        /// <summary>
        ///     The glyph's current image.
        /// </summary>
        public Image Glyph
        {
            get
            {
                // Reflects whichever image is currently set, so it changes with hover and leave.
                return textPicture.Image;
            }
        }

        public void changingContacts()
        {
            updatevisibility();
        }

        public void changingCompanies()
        {
            updatevisibility();
        }

        public static string LayoutToolboxFriendlyName
        {
            get
            {
                return "Text Button";
            }
        }

        /// <summary>
        ///     True when the glyph should currently show for the displayed card: a
        ///     signed-in session and a number on the displayed record.
        /// </summary>
        /// <returns>True when the glyph would display.</returns>
        public bool WillShow()
        {
            bool result;
            // An empty token means no signed-in session, and the glyph is hidden whatever the
            // record holds.
            if (Operators.CompareString(TokenStore.AccessToken, "", false) == 0)
            {
                result = false;
            }
            else if (Operators.CompareString(actapp.CurrentViewName, "Act.UI.ICompanyDetailView", false) == 0)
            {
                // If no company field has this display name, GetValueC returns "" and the result
                // is false, so the glyph hides. For example, a field named "Mobile" that exists
                // only for contacts hides the glyph on a company card.
                result = Operators.ConditionalCompareObjectNotEqual(GetValueC(actapp.ApplicationState.CurrentCompany, ActField), "", false);
            }
            else
            {
                result = Operators.ConditionalCompareObjectNotEqual(GetValue(actapp.ApplicationState.CurrentContact, ActField), "", false);
            }
            return result;
        }

        /// <summary>
        ///     True when a session is signed in.
        /// </summary>
        public bool TakesASlot()
        {
            // Unlike WillShow, this ignores the record and checks only the token.
            return Operators.CompareString(TokenStore.AccessToken, "", false) != 0;
        }

        public void updatevisibility()
        {
            // Both branches run the same show/hide; WillShow itself picks the company or contact
            // source.
            if (Operators.CompareString(actapp.CurrentViewName, "Act.UI.ICompanyDetailView", false) == 0)
            {
                try
                {
                    if (!WillShow())
                    {
                        // SendToBack with a hidden state and BringToFront with a shown state keep
                        // the glyph above sibling controls only while it is displayed.
                        Visible = false;
                        SendToBack();
                    }
                    else
                    {
                        Visible = true;
                        BringToFront();
                    }
                }
                catch (Exception ex)
                {
                    // Any failure, such as one raised while reading the current record, is
                    // swallowed and leaves Visible unchanged.
                    ProjectData.SetProjectError(ex);
                    ProjectData.ClearProjectError();
                }
            }
            else
            {
                try
                {
                    if (!WillShow())
                    {
                        Visible = false;
                        SendToBack();
                    }
                    else
                    {
                        Visible = true;
                        BringToFront();
                    }
                }
                catch (Exception ex2)
                {
                    ProjectData.SetProjectError(ex2);
                    ProjectData.ClearProjectError();
                }
            }
        }

        private void textPicture_Click(object sender, EventArgs e)
        {
            // The field's display name, not its value, is what gets passed on.
            Module1.sendText(ActField);
        }

        private void textPicture_Over(object sender, EventArgs e)
        {
            // The cursor is set on the host control while the image is swapped on the inner
            // picture.
            Cursor = Cursors.Hand;
            textPicture.Image = (HoverImage);
        }

        private void phonePicture_Leave(object sender, EventArgs e)
        {
            Cursor = Cursors.Arrow;
            // IdleImage is read again on leave, so a UseFieldGlyphs call made during hover takes
            // effect here.
            textPicture.Image = (IdleImage);
        }

        public object GetValueC(object table, string fieldname)
        {
            object result;
            // The lookup reruns on every call, scanning all company field descriptors each time.
            CompanyFieldDescriptor companyFieldDescriptorByDisplayName = GetCompanyFieldDescriptorByDisplayName(actapp.ActFramework, fieldname);
            if (companyFieldDescriptorByDisplayName is null)
            {
                result = "";
            }
            else
            {
                // The table argument is passed straight to the descriptor, which reads that field
                // from the given record.
                result = ((MutableEntityFieldDescriptor)companyFieldDescriptorByDisplayName).GetValue(table);
            }
            return result;
        }

        public object GetValue(object table, string fieldname)
        {
            object result;
            ContactFieldDescriptor contactFieldDescriptorByDisplayName = GetContactFieldDescriptorByDisplayName(actapp.ActFramework, fieldname);
            if (contactFieldDescriptorByDisplayName is null)
            {
                // A missing descriptor becomes "" rather than null, so WillShow's comparison
                // treats it as "no number".
                result = "";
            }
            else
            {
                result = ((MutableEntityFieldDescriptor)contactFieldDescriptorByDisplayName).GetValue(table);
            }
            return result;
        }

        public void SetValue(object table, string fieldname, object newValue)
        {
            ((MutableEntityFieldDescriptor)GetContactFieldDescriptorByDisplayName(actapp.ActFramework, fieldname)).SetValue(table, newValue);
        }

        /// <summary>
        /// This is a linear scan in which the first descriptor whose display name matches after
        /// ToUpper on both sides wins, so "mobile phone" matches "Mobile Phone". It returns null
        /// when none match.
        /// </summary>
        public static CompanyFieldDescriptor GetCompanyFieldDescriptorByDisplayName(ActFramework HostFramework, string sDisplayName)
        {
            CompanyFieldDescriptor[] companyFieldDescriptors = HostFramework.Companies.GetCompanyFieldDescriptors();
            // The checked increment throws on overflow rather than wrapping, which the array
            // length bounds in practice.
            for (int i = 0; i < companyFieldDescriptors.Length; i = checked(i + 1))
            {
                CompanyFieldDescriptor companyFieldDescriptor = companyFieldDescriptors[i];
                if (Operators.CompareString(sDisplayName.ToUpper(), companyFieldDescriptor.DisplayName.ToUpper(), false) == 0)
                {
                    return companyFieldDescriptor;
                }
            }
            return null;
        }

        /// <summary>
        /// This follows the same case-insensitive, first-match scan as the company version, but
        /// over contact field descriptors.
        /// </summary>
        public static ContactFieldDescriptor GetContactFieldDescriptorByDisplayName(ActFramework HostFramework, string sDisplayName)
        {
            ContactFieldDescriptor[] contactFieldDescriptors = HostFramework.Contacts.GetContactFieldDescriptors();
            for (int i = 0; i < contactFieldDescriptors.Length; i = checked(i + 1))
            {
                ContactFieldDescriptor contactFieldDescriptor = contactFieldDescriptors[i];
                if (Operators.CompareString(sDisplayName.ToUpper(), contactFieldDescriptor.DisplayName.ToUpper(), false) == 0)
                {
                    return contactFieldDescriptor;
                }
            }
            return null;
        }

        /// <summary>
        /// This matches on the descriptor's Name rather than its display name and returns that
        /// descriptor's DisplayName, or null when none matches.
        /// </summary>
        public static string GetContactFieldDescriptorByRealName(ActFramework HostFramework, string sRealName)
        {
            ContactFieldDescriptor[] contactFieldDescriptors = HostFramework.Contacts.GetContactFieldDescriptors();
            for (int i = 0; i < contactFieldDescriptors.Length; i = checked(i + 1))
            {
                ContactFieldDescriptor contactFieldDescriptor = contactFieldDescriptors[i];
                if (Operators.CompareString(sRealName.ToUpper(), ((MemberDescriptor)contactFieldDescriptor).Name.ToUpper(), false) == 0)
                {
                    return contactFieldDescriptor.DisplayName;
                }
            }
            return null;
        }
    }
}
