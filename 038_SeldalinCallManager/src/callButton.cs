/*
 * A PictureBox-based control for Act! layouts that shows a phone icon and, when clicked, passes
 * the value of a named field of the current company or contact to API.placeCall. The constructor
 * picks a dark or white icon from the buttonTheme setting and nests an inner PictureBox. Outside
 * design mode, it also hooks the Act! application so that changing the current contact or company
 * re-runs updatevisibility. Both visibility and the call read the field through GetValueC or
 * GetValue: company fields in the company detail view, contact fields otherwise. Mouse enter and
 * leave swap idle and hover images, and UseFieldGlyphs switches these to field-decoration images.
 */
namespace Seldalin.CallManager
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    using Act.Framework;
    using Act.Framework.Companies;
    using Act.Framework.Contacts;
    using Act.Shared.ComponentModel;
    using Act.UI;
    using Act.UI.Core;
    using Act.UI.Widgets;

    using Microsoft.VisualBasic.CompilerServices;

    /// <summary>
    /// Custom control that places a call to the phone number stored in an Act! field
    /// </summary>
    [CustomControl(true)]
    [LayoutToolboxItemFriendlyName]
    [ToolboxBitmap(typeof(callButton), "CompanyTickBox.CheckBox.bmp")]
    public class callButton : PictureBox
    {
        /// <summary>
        /// Display name of the Act! field holding the number; the lookups match it
        /// case-insensitively against field display names, not internal names.
        /// </summary>
        public string ActField { get; set; }

        private ActApplication _actapp;

        /// <summary>
        /// Assigning a non-null application attaches handlers so that a change of current contact
        /// or current company runs updatevisibility. The constructor assigns it only outside design
        /// mode, so otherwise it stays null.
        /// </summary>
        private ActApplication actapp
        {
            get
            {
                return _actapp;
            }
            set
            {
                EventHandler ev_0 = delegate (object sender, EventArgs e)
                {
                    changingContacts();
                };

                EventHandler ev_1 = delegate (object sender, EventArgs e)
                {
                    changingCompanies();
                };

                if (_actapp != null)
                {
                    _actapp.CurrentContactChanged -= ev_0;
                    _actapp.CurrentCompanyChanged -= ev_1;
                }

                _actapp = value;

                if (_actapp != null)
                {
                    _actapp.CurrentContactChanged += ev_0;
                    _actapp.CurrentCompanyChanged += ev_1;
                }
            }
        }

        private PictureBox _phonePicture;

        /// <summary>
        /// The setter moves the click, enter and leave handlers from the old inner picture to the
        /// new one. Method-group delegates for the same method and target compare equal, so the
        /// removals match the earlier additions.
        /// </summary>
        private PictureBox phonePicture
        {
            get
            {
                return _phonePicture;
            }
            set
            {
                EventHandler ev_0 = phonePicture_Click;

                EventHandler ev_1 = phonePicture_Over;

                EventHandler ev_2 = phonePicture_Leave;

                if (_phonePicture != null)
                {
                    _phonePicture.Click -= ev_0;
                    _phonePicture.MouseEnter -= ev_1;
                    _phonePicture.MouseLeave -= ev_2;
                }

                _phonePicture = value;

                if (_phonePicture != null)
                {
                    _phonePicture.Click += ev_0;
                    _phonePicture.MouseEnter += ev_1;
                    _phonePicture.MouseLeave += ev_2;
                }
            }
        }

        /// <summary>
        /// insideField starts false, so IdleImage and HoverImage use the dark, white or green theme
        /// images, and the field glyphs are used only once UseFieldGlyphs sets insideField to true.
        /// </summary>
        private bool useDark = true;
        private bool insideField = false;

        /// <summary>
        /// Image shown when the pointer is not over the button: the field glyph after
        /// UseFieldGlyphs, otherwise black for the dark theme and white for any other theme.
        /// </summary>
        private Image IdleImage
        {
            get
            {
                if (insideField)
                {
                    return My.Resources.Resources.phone_field;
                }
                else
                {
                    return (useDark) ? My.Resources.Resources.phone_black : My.Resources.Resources.phone_white;
                }
            }
        }

        /// <summary>
        /// The hover image ignores the theme: green outside a field, the field hover glyph inside
        /// one.
        /// </summary>
        private Image HoverImage
        {
            get
            {
                if (insideField)
                {
                    return My.Resources.Resources.phone_field_hover;
                }
                else
                {
                    return My.Resources.Resources.phone_green;
                }
            }
        }

        public static string LayoutToolboxFriendlyName
        {
            get
            {
                return "Call Button";
            }
        }

        /// <summary>
        /// The field name is stored as given and is not checked here; a name matching no field only
        /// shows up later, when WillShow returns false.
        /// </summary>
        public callButton(string actfield)
        {
            phonePicture = new PictureBox();
            ActField = actfield;

            // CompareString with false does a binary, case-sensitive comparison, so only the exact
            // setting value Dark selects black icons; for example, dark or Light both give white.
            useDark = Operators.CompareString(My.MySettings.Default.buttonTheme, "Dark", false) == 0;
            phonePicture.Image = (useDark) ? My.Resources.Resources.phone_black : My.Resources.Resources.phone_white;
            // The click handler places a call only while Tag equals Black, and the hover handlers
            // skip image changes while Tag equals Red.
            phonePicture.Tag = "Black";

            // In design mode the inner picture is disabled and no application is hooked, so actapp
            // stays null and no record events reach updatevisibility.
            if (DesignMode)
            {
                phonePicture.Enabled = false;
            }
            else
            {
                phonePicture.Enabled = true;
                actapp = ActApplication.Instance;
            }

            Controls.Add(phonePicture);
        }
        /// <summary>
        /// Switches to the field-decoration images: the inner picture gets a transparent background
        /// and phone_field now, and later enter and leave events use the field glyph pair.
        /// </summary>
        public void UseFieldGlyphs()
        {
            insideField = true;
            phonePicture.BackColor = Color.Transparent;
            phonePicture.Image = IdleImage;
        }

        /// <summary>
        /// Gets the image to use to decorate the field
        /// </summary>
        public Image Glyph
        {
            // Returns whatever the inner picture currently shows, so while the pointer is over the
            // button this is the hover image rather than the idle one.
            get
            {
                return phonePicture.Image;
            }
        }

        /// <summary>
        /// Both record-change handlers do the same thing, since the field is re-read from whichever
        /// record type the current view shows.
        /// </summary>
        public void changingContacts()
        {
            updatevisibility();
        }

        public void changingCompanies()
        {
            updatevisibility();
        }

        /// <summary>
        /// Determines whether the field of the current company or contact holds a value
        /// </summary>
        /// <returns>True when the field is not empty</returns>
        public bool WillShow()
        {
            // The view name decides the record type: the company detail view reads the current
            // company, and any other view reads the current contact. A field name that matches no
            // descriptor yields string.Empty, so WillShow returns false and the button hides.
            if (Operators.CompareString(actapp.CurrentViewName, "Act.UI.ICompanyDetailView", false) == 0)
            {
                return Operators.ConditionalCompareObjectNotEqual(GetValueC(actapp.ApplicationState.CurrentCompany, ActField), string.Empty, false);
            }
            else
            {
                return Operators.ConditionalCompareObjectNotEqual(GetValue(actapp.ApplicationState.CurrentContact, ActField), string.Empty, false);
            }
        }

        public bool TakesASlot()
        {
            // Returns true in every case, independent of the field value or visibility.
            return true;
        }

        public void updatevisibility()
        {
            // Any exception from WillShow, such as one raised while actapp is null, is swallowed
            // and leaves Visible and the z-order as they were.
            try
            {
                // A hidden button is also sent behind its siblings, and a shown one is brought in
                // front of them, so a shown button is not covered.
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
            catch (Exception)
            {
            }
        }

        private void phonePicture_Click(object sender, EventArgs e)
        {
            if (Operators.ConditionalCompareObjectEqual(phonePicture.Tag, "Black", false))
            {
                // Uses the same company-or-contact choice as WillShow; Conversions.ToString turns
                // the field's object value into the string passed to API.placeCall.
                if (Operators.CompareString(actapp.CurrentViewName, "Act.UI.ICompanyDetailView", false) == 0)
                {
                    API.placeCall(Conversions.ToString(GetValueC(actapp.ApplicationState.CurrentCompany, ActField)));
                }
                else
                {
                    API.placeCall(Conversions.ToString(GetValue(actapp.ApplicationState.CurrentContact, ActField)));
                }
            }
        }

        private void phonePicture_Over(object sender, EventArgs e)
        {
            // The cursor is set on the outer control: hand on enter, arrow again on leave.
            Cursor = Cursors.Hand;
            if (!Operators.ConditionalCompareObjectEqual(phonePicture.Tag, "Red", false))
            {
                phonePicture.Image = HoverImage;
            }
        }

        private void phonePicture_Leave(object sender, EventArgs e)
        {
            Cursor = Cursors.Arrow;
            if (!Operators.ConditionalCompareObjectEqual(phonePicture.Tag, "Red", false))
            {
                phonePicture.Image = IdleImage;
            }
        }

        /// <summary>
        /// Retrieves the value of a company field
        /// </summary>
        /// <param name="table">Currently selected company</param>
        /// <param name="fieldname">Field name</param>
        /// <returns>Value stored in the company field, or string.Empty</returns>
        public object GetValueC(object table, string fieldname)
        {
            // Looks the descriptor up again on every call by scanning all company field
            // descriptors. When none matches, string.Empty is returned instead of a field value.
            CompanyFieldDescriptor fieldDescriptor = GetCompanyFieldDescriptorByDisplayName(actapp.ActFramework, fieldname);
            return fieldDescriptor != null
                ? fieldDescriptor.GetValue(table)
                : string.Empty;
        }

        /// <summary>
        /// Retrieves the value of a contact field
        /// </summary>
        /// <param name="table">Currently selected contact</param>
        /// <param name="fieldname">Field name</param>
        /// <returns>Value stored in the contact field, or string.Empty</returns>
        public object GetValue(object table, string fieldname)
        {
            // Same per-call lookup as GetValueC, over contact field descriptors, with string.Empty
            // returned when the display name is unknown.
            ContactFieldDescriptor fieldDescriptor = GetContactFieldDescriptorByDisplayName(actapp.ActFramework, fieldname);
            return fieldDescriptor != null
                ? fieldDescriptor.GetValue(table)
                : string.Empty;
        }

        public void SetValue(object table, string fieldname, object newValue)
        {
            // Expects fieldname to match a contact field display name, because the looked-up
            // descriptor is used without a null check. Company fields cannot be set through this
            // method.
            GetContactFieldDescriptorByDisplayName(actapp.ActFramework, fieldname).SetValue(table, newValue);
        }

        /// <summary>
        /// Retrieves a ComapnyFieldDescriptor by its screen name
        /// </summary>
        /// <param name="HostFramework">Current framework object</param>
        /// <param name="sDisplayName">The display name of the field</param>
        /// <returns></returns>
        public static CompanyFieldDescriptor GetCompanyFieldDescriptorByDisplayName(ActFramework HostFramework, string sDisplayName)
        {
            CompanyFieldDescriptor[] fieldDescriptors = HostFramework.Companies.GetCompanyFieldDescriptors();
            foreach (var descriptor in fieldDescriptors)
            {
                // Both sides are upper-cased before a case-sensitive compare, so Mobile Phone
                // matches mobile phone. The first match in descriptor order wins, and no match
                // returns null.
                if (Operators.CompareString(sDisplayName.ToUpper(), descriptor.DisplayName.ToUpper(), false) == 0)
                {
                    return descriptor;
                }
            }
            return default;
        }

        /// <summary>
        /// Retrieves a ContactFieldDescriptor by its screen name
        /// </summary>
        /// <param name="HostFramework">Current framework object</param>
        /// <param name="sDisplayName">The display name of the field</param>
        /// <returns></returns>
        public static ContactFieldDescriptor GetContactFieldDescriptorByDisplayName(ActFramework HostFramework, string sDisplayName)
        {
            ContactFieldDescriptor[] fieldDescriptors = HostFramework.Contacts.GetContactFieldDescriptors();
            foreach (var descriptor in fieldDescriptors)
            {
                // Same case-insensitive, first-match rule as the company lookup, applied to
                // contact descriptors.
                if (Operators.CompareString(sDisplayName.ToUpper(), descriptor.DisplayName.ToUpper(), false) == 0)
                {
                    return descriptor;
                }
            }

            return default;
        }

        /// <summary>
        /// Retrieves the display name for a given internal field name
        /// </summary>
        /// <param name="HostFramework">Current framework object</param>
        /// <param name="sRealName">The real underlying field name</param>
        /// <returns></returns>
        public static string GetContactFieldDescriptorByRealName(ActFramework HostFramework, string sRealName)
        {
            ContactFieldDescriptor[] array = HostFramework.Contacts.GetContactFieldDescriptors();
            foreach (var descriptor in array)
            {
                // Matches on the internal Name rather than DisplayName and returns the DisplayName
                // string, not a descriptor; returns null when nothing matches.
                if (Operators.CompareString(sRealName.ToUpper(), descriptor.Name.ToUpper(), false) == 0)
                {
                    return descriptor.DisplayName;
                }
            }
            return default;
        }
    }
}
