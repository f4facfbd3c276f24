using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
    /// <summary>
    /// Defines the base class for editor owners.
    /// </summary>
    public abstract class EmbeddableEditorOwnerBase
    {
        #region Protected Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="EmbeddableEditorOwnerBase"/> class.
        /// </summary>
        protected EmbeddableEditorOwnerBase() { }

        #endregion //Protected Constructor

        #region Public Virtual Methods

        #region EnterEditModeOnClick
        /// <summary>
        /// When the end user clicks on the owner, the <see cref="EmbeddableEditorBase"/> associated with the owner should enter edit mode. <b>Note:</b> By default the owner does not know about the editor.
        /// </summary>
        /// <param name="ownerContext">Owner's context for which the method should return the information.</param>
        /// <returns>True if the editor should enter edit mode on click.</returns>
        public virtual bool EnterEditModeOnClick(object ownerContext)
        {
            return true;
        }
        #endregion //EnterEditModeOnClick

        #region GetControl
        /// <summary>
        /// Returns the main actvice control used by the owner.
        /// </summary>
        /// <param name="ownerContext">Owner's context for which the method should return the information.</param>
        /// <returns>Active control.</returns>
        public virtual Control GetControl(object ownerContext)
        {
            // The fallback pattern used throughout: ask the editor's default owner first, and only
            // when there is none (or this owner is that default) use the local default below.
            EmbeddableEditorOwnerBase defaultOwner = this.GetDefaultOwner(ownerContext);
            if (defaultOwner != null)
                return defaultOwner.GetControl(ownerContext);
            // With no default owner there is no control to report; callers must handle null.
            return null;
        }
        #endregion //GetControl

        #region GetDataType
        /// <summary>
        /// Returns the type of the data associated with the owner.
        /// </summary>
        /// <param name="ownerContext">Owner's context for which the method should return the information.</param>
        /// <returns>Type of data associated with the owner.</returns>
        public virtual Type GetDataType(object ownerContext)
        {
            // Data type falls back to string, so an owner that supplies nothing is edited as text.
            EmbeddableEditorOwnerBase defaultOwner = this.GetDefaultOwner(ownerContext);
            if (defaultOwner != null)
                return defaultOwner.GetDataType(ownerContext);
            return typeof(string);
        }
        #endregion GetDataType

        #region GetFormatInfo
        /// <summary>
        /// Returns format info to be used typically when an editor is operating in a non normal mode (i.e. Highlighted or read only).
        /// </summary>
        /// <param name="ownerContext">Owner's context for which the method should return the information.</param>
        /// <param name="format">Optional format string.</param>
        /// <param name="provider">Optional format provider.</param>
        public virtual void GetFormatInfo(object ownerContext, out string format, out IFormatProvider provider)
        {
            // Both out parameters must be assigned on every path, so the no-owner branch nulls
            // them, meaning no format and no provider.
            EmbeddableEditorOwnerBase defaultOwner = this.GetDefaultOwner(ownerContext);
            if (defaultOwner != null)
                defaultOwner.GetFormatInfo(ownerContext, out format, out provider);
            else
            {
                format = null;
                provider = null;
            }
        }
        #endregion GetFormatInfo

        #region IsEnabled
        /// <summary>
        /// Indicates whether the owner is currently enabled.
        /// </summary>
        /// <param name="ownerContext">Owner's context for which the method should return the information.</param>
        /// <returns>True if owner is enabled.</returns>
        public virtual bool IsEnabled(object ownerContext)
        {
            // Enabled unless the default owner says otherwise; an owner with no default is treated
            // as enabled.
            EmbeddableEditorOwnerBase defaultOwner = this.GetDefaultOwner(ownerContext);
            return defaultOwner == null || defaultOwner.IsEnabled(ownerContext);
        }
        #endregion IsEnabled

        #region IsNullable
        /// <summary>
        /// Returns if a null value is allowed.
        /// </summary>
        /// <param name="ownerContext">Owner's context for which the method should return the information.</param>
        /// <returns>True is null value is allowed.</returns>
        public virtual bool IsNullable(object ownerContext)
        {
            // Nulls are allowed by default; only a default owner returning false disallows them.
            EmbeddableEditorOwnerBase defaultOwner = this.GetDefaultOwner(ownerContext);
            return defaultOwner == null || defaultOwner.IsNullable(ownerContext);
        }
        #endregion //IsNullable

        #region ResolveAppearance

        /// <summary>
        /// Resolves the appearance.
        /// </summary>
        /// <param name="ownerContext">Owner's context for which the method should return the information.</param>
        /// <param name="appearance">Appearance that should be updated.</param>
        /// <param name="requestedProps">Indicates which <see cref="AppearanceData"/> properties need to be updated.</param>
        /// <returns>True if appearance was changed.</returns>
        public bool ResolveAppearance(object ownerContext, ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            // The overloads below all funnel into the six-argument virtual overload, so derived
            // owners override only that one; this one uses the Default area without hot tracking.
            return this.ResolveAppearance(ownerContext, ref appearance, ref requestedProps, EmbeddableEditorArea.Default);
        }

        /// <summary>
        /// Resolves the appearance.
        /// </summary>
        /// <param name="ownerContext">Owner's context for which the method should return the information.</param>
        /// <param name="appearance">Appearance that should be updated.</param>
        /// <param name="requestedProps">Indicates which <see cref="AppearanceData"/> properties need to be updated.</param>
        /// <param name="hotTracking">Indicates if appearance should reflect hot tracking status.</param>
        /// <returns>True if appearance was changed.</returns>
        public bool ResolveAppearance(object ownerContext, ref AppearanceData appearance, ref AppearancePropFlags requestedProps, bool hotTracking)
        {
            // Uses the Default area and no custom area, passing hot tracking through.
            return this.ResolveAppearance(ownerContext, ref appearance, ref requestedProps, EmbeddableEditorArea.Default, hotTracking);
        }
        /// <summary>
        /// Resolves the appearance.
        /// </summary>
        /// <param name="ownerContext">Owner's context for which the method should return the information.</param>
        /// <param name="appearance">Appearance that should be updated.</param>
        /// <param name="requestedProps">Indicates which <see cref="AppearanceData"/> properties need to be updated.</param>
        /// <param name="area">Indicates area within the <see cref="EmbeddableEditorBase"/> for which the appearance will apply.</param>
        /// <param name="hotTracking">Indicates if appearance should reflect hot tracking status.</param>
        /// <returns>True if appearance was changed.</returns>
        public bool ResolveAppearance(object ownerContext, ref AppearanceData appearance, ref AppearancePropFlags requestedProps, EmbeddableEditorArea area, bool hotTracking)
        {
            return this.ResolveAppearance(ownerContext, ref appearance, ref requestedProps, area, hotTracking, null);
        }

        /// <summary>
        /// Resolves the appearance.
        /// </summary>
        /// <param name="ownerContext">Owner's context for which the method should return the information.</param>
        /// <param name="appearance">Appearance that should be updated.</param>
        /// <param name="requestedProps">Indicates which <see cref="AppearanceData"/> properties need to be updated.</param>
        /// <param name="area">Indicates area within the <see cref="EmbeddableEditorBase"/> for which the appearance will apply.</param>
        /// <returns>True if appearance was changed.</returns>
        public bool ResolveAppearance(object ownerContext, ref AppearanceData appearance, ref AppearancePropFlags requestedProps, EmbeddableEditorArea area)
        {
            // Hot tracking off and no custom area.
            return this.ResolveAppearance(ownerContext, ref appearance, ref requestedProps, area, false, null);
        }

        /// <summary>
        /// Resolves the appearance.
        /// </summary>
        /// <param name="ownerContext">Owner's context for which the method should return the information.</param>
        /// <param name="appearance">Appearance that should be updated.</param>
        /// <param name="requestedProps">Indicates which <see cref="AppearanceData"/> properties need to be updated.</param>
        /// <param name="area">Indicates area within the <see cref="EmbeddableEditorBase"/> for which the appearance will apply.</param>
        /// <param name="hotTracking">Indicates if appearance should reflect hot tracking status.</param>
        /// <param name="customArea">Indicates optional custom area within so the owner can resolve custom appearance.</param>
        /// <returns>True if appearance was changed.</returns>
        public virtual bool ResolveAppearance(object ownerContext, ref AppearanceData appearance, ref AppearancePropFlags requestedProps, EmbeddableEditorArea area, bool hotTracking, string customArea)
        {
            // Returns false, with the appearance and requested flags left as they were, when no
            // default owner exists.
            EmbeddableEditorOwnerBase defaultOwner = this.GetDefaultOwner(ownerContext);
            return defaultOwner != null && defaultOwner.ResolveAppearance(ownerContext, ref appearance, ref requestedProps, area, hotTracking, customArea);
        }
        #endregion //ResolveAppearance

        #region ShouldDrawFocus
        /// <summary>
        /// Indicates if embeddable element should draw its default focus rectangle.
        /// </summary>
        /// <param name="ownerContext">Owner's context for which the method should return the information.</param>
        /// <returns>True if should draw its default focus rectangle.</returns>
        public virtual bool ShouldDrawFocus(object ownerContext)
        {
            // No focus rectangle unless a default owner asks for one.
            EmbeddableEditorOwnerBase defaultOwner = this.GetDefaultOwner(ownerContext);
            return defaultOwner != null && defaultOwner.ShouldDrawFocus(ownerContext);
        }
        #endregion //ShouldDrawFocus

        #region GetCharacterCasing
        /// <summary>
        /// Gets Character casing value specified for the owner.
        /// </summary>
        /// <param name="ownerContext">Owner's context for which the method should return the information.</param>
        /// <returns>Character casing value specified for the owner.</returns>
        public virtual CharacterCasing GetCharacterCasing(object ownerContext)
        {
            // Normal casing, meaning no forced upper or lower case, is the fallback.
            EmbeddableEditorOwnerBase defaultOwner = this.GetDefaultOwner(ownerContext);
            if (defaultOwner != null)
                return defaultOwner.GetCharacterCasing(ownerContext);
            return CharacterCasing.Normal;
        }
        #endregion //GetCharacterCasing

        #region GetMaskInfo
        /// <summary>
        /// Returns the masking specifications.
        /// </summary>
        /// <param name="ownerContext">Owner's context for which the method should return the information.</param>
        /// <param name="mask">Input mask.</param>
        /// <param name="dataMode">Data Mask Mode.</param>
        /// <param name="displayMode">Display Mask Mode.</param>
        /// <param name="clipMode">Clip Mask Mode.</param>
        /// <returns>True if masking specifications where supplied.</returns>
        public virtual bool GetMaskInfo(object ownerContext, out string mask, out Infragistics.Win.UltraWinMaskedEdit.MaskMode dataMode, out Infragistics.Win.UltraWinMaskedEdit.MaskMode displayMode, out Infragistics.Win.UltraWinMaskedEdit.MaskMode clipMode)
        {
            // On the fallback path the mask is null and all three modes are Raw, and the false
            // return tells callers to ignore these values.
            EmbeddableEditorOwnerBase defaultOwner = this.GetDefaultOwner(ownerContext);
            if (defaultOwner != null)
                return defaultOwner.GetMaskInfo(ownerContext, out mask, out dataMode, out displayMode, out clipMode);
            mask = null;
            dataMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.Raw;
            displayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.Raw;
            clipMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.Raw;
            return false;
        }
        #endregion //GetMaskInfo

        #region GetMaxLength
        /// <summary>
        /// Returns the maximum number of characters that end user can enter.
        /// </summary>
        /// <param name="ownerContext">Owner's context for which the method should return the information.</param>
        /// <param name="maxLength">Maximum number of characters that end user can enter.</param>
        /// <returns>True if max length was specified.</returns>
        public virtual bool GetMaxLength(object ownerContext, out int maxLength)
        {
            EmbeddableEditorOwnerBase defaultOwner = this.GetDefaultOwner(ownerContext);
            if (defaultOwner != null)
                return defaultOwner.GetMaxLength(ownerContext, out maxLength);
            // Zero is only a placeholder for the out parameter; the false return means no limit
            // was specified.
            maxLength = 0;
            return false;
        }
        #endregion //GetMaxLength

        #region GetMaxValue
        /// <summary>
        /// Returns maximum value that can be specified.
        /// </summary>
        /// <param name="ownerContext">Owner's context for which the method should return the information.</param>
        /// <returns>Maximum value that can be specified. Returns null if none.</returns>
        public virtual object GetMaxValue(object ownerContext)
        {
            // Null means no upper bound.
            EmbeddableEditorOwnerBase defaultOwner = this.GetDefaultOwner(ownerContext);
            if (defaultOwner != null)
                return defaultOwner.GetMaxValue(ownerContext);
            return null;
        }
        #endregion //GetMaxValue

        #region GetMinValue
        /// <summary>
        /// Returns minimum value that can be specified.
        /// </summary>
        /// <param name="ownerContext">Owner's context for which the method should return the information.</param>
        /// <returns>Minimum value that can be specified. Returns null if none.</returns>
        public virtual object GetMinValue(object ownerContext)
        {
            // Null means no lower bound.
            EmbeddableEditorOwnerBase defaultOwner = this.GetDefaultOwner(ownerContext);
            if (defaultOwner != null)
                return defaultOwner.GetMinValue(ownerContext);
            return null;
        }
        #endregion //GetMinValue

        #region GetNullText
        /// <summary>
        /// Returns the markup text for a null value.
        /// </summary>
        /// <param name="ownerContext">Owner's context for which the method should return the information.</param>
        /// <param name="nullText">Specified null markup text.</param>
        /// <returns>True if null text was specified.</returns>
        public virtual bool GetNullText(object ownerContext, out string nullText)
        {
            EmbeddableEditorOwnerBase defaultOwner = this.GetDefaultOwner(ownerContext);
            if (defaultOwner != null)
                return defaultOwner.GetNullText(ownerContext, out nullText);
            // Empty rather than null, so callers reading nullText without checking the return
            // still get a usable string.
            nullText = string.Empty;
            return false;
        }
        #endregion //GetNullText

        #region GetPadChar
        /// <summary>
        /// Returns the character used to pad unentered positions defined by a formatting mask.
        /// </summary>
        /// <param name="ownerContext">Owner's context for which the method should return the information.</param>
        /// <param name="padChar">Specified pad character specified.</param>
        /// <returns>True if pad character was specified.</returns>
        public virtual bool GetPadChar(object ownerContext, out char padChar)
        {
            EmbeddableEditorOwnerBase defaultOwner = this.GetDefaultOwner(ownerContext);
            if (defaultOwner != null)
                return defaultOwner.GetPadChar(ownerContext, out padChar);
            // A zero char is only filler; the false return means no pad char was specified.
            padChar = (char)0;
            return false;
        }
        #endregion //GetPadChar

        #region GetPromptChar
        /// <summary>
        /// Returns character used to represent a position within the mask that has not yet been filled by the user.
        /// </summary>
        /// <param name="ownerContext">Owner's context for which the method should return the information.</param>
        /// <param name="promptChar">Specified prompt character specified.</param>
        /// <returns>True if prompt character was specified.</returns>
        public virtual bool GetPromptChar(object ownerContext, out char promptChar)
        {
            EmbeddableEditorOwnerBase defaultOwner = this.GetDefaultOwner(ownerContext);
            if (defaultOwner != null)
                return defaultOwner.GetPromptChar(ownerContext, out promptChar);
            // A zero char with a false return means no prompt char was specified.
            promptChar = (char)0;
            return false;
        }
        #endregion //GetPromptChar

        #region GetPasswordChar
        /// <summary>
        /// Returns the character that should be used within the element to mask the actual data.
        /// </summary>
        /// <param name="ownerContext">Owner's context for which the method should return the information.</param>
        /// <param name="passwordChar">Specified password character specified.</param>
        /// <returns>True if password character was specified.</returns>
        public virtual bool GetPasswordChar(object ownerContext, out char passwordChar)
        {
            EmbeddableEditorOwnerBase defaultOwner = this.GetDefaultOwner(ownerContext);
            if (defaultOwner != null)
                return defaultOwner.GetPasswordChar(ownerContext, out passwordChar);
            // A zero char with a false return means no password masking.
            passwordChar = (char)0;
            return false;
        }
        #endregion //GetPasswordChar

        #region GetValueList
        /// <summary>
        /// Returns the value list to be used for this editor owner.
        /// </summary>
        /// <param name="ownerContext">Owner's context for which the method should return the information.</param>
        /// <returns>Value list to be used for this editor owner. Null if there is none.</returns>
        public virtual IValueList GetValueList(object ownerContext)
        {
            EmbeddableEditorOwnerBase defaultOwner = this.GetDefaultOwner(ownerContext);
            if (defaultOwner != null)
                return defaultOwner.GetValueList(ownerContext);
            return null;
        }
        #endregion //GetValueList

        #region IsKeyMapped
        /// <summary>
        /// Indicates if key is mapped. If false, <see cref="EmbeddableEditorBase"/> will handle the key.
        /// </summary>
        /// <param name="keyData">Key.</param>
        /// <param name="element">Current element.</param>
        /// <returns>True if key is mapped.</returns>
        public virtual bool IsKeyMapped(Keys keyData, EmbeddableUIElementBase element)
        {
            // The base maps no keys, so the editor handles every key unless a derived owner claims
            // it; no default owner is consulted here.
            return false;
        }
        #endregion //IsKeyMapped

        #region IsMultiLine
        /// <summary>
        /// Returns if the text for this owner can span multiple lines.
        /// </summary>
        /// <param name="ownerContext">Owner's context for which the method should return the information.</param>
        /// <returns>True if owner can have multi-line text.</returns>
        public virtual bool IsMultiLine(object ownerContext)
        {
            // Single-line unless a default owner says otherwise.
            EmbeddableEditorOwnerBase defaultOwner = this.GetDefaultOwner(ownerContext);
            return defaultOwner != null && defaultOwner.IsMultiLine(ownerContext);
        }
        #endregion //IsMultiLine

        #region IsVertical
        /// <summary>
        /// Indicates if editor should display itself vertically (text reads from bottom to top).
        /// </summary>
        /// <param name="ownerContext">Owner's context for which the method should return the information.</param>
        /// <returns>True if editor should display itself vertically.</returns>
        public virtual bool IsVertical(object ownerContext)
        {
            EmbeddableEditorOwnerBase defaultOwner = this.GetDefaultOwner(ownerContext);
            return defaultOwner != null && defaultOwner.IsVertical(ownerContext);
        }
        #endregion //IsVertical

        #region IsReadOnly
        /// <summary>
        /// Returns if the data associated with the owner can be modified. 
        /// </summary>
        /// <param name="ownerContext">Owner's context for which the method should return the information.</param>
        /// <returns>True if the data associated with the owner can be modified.</returns>
        public virtual bool IsReadOnly(object ownerContext)
        {
            // Editable unless a default owner says read-only.
            EmbeddableEditorOwnerBase defaultOwner = this.GetDefaultOwner(ownerContext);
            return defaultOwner != null && defaultOwner.IsReadOnly(ownerContext);
        }
        #endregion //IsReadOnly

        #region MustSelectFromList
        /// <summary>
        /// Indicates if end user can only select value from the value list associated with this editor owner.
        /// </summary>
        /// <param name="ownerContext">Owner's context for which the method should return the information.</param>
        /// <returns>True if user can select value only from a list.</returns>
        public virtual bool MustSelectFromList(object ownerContext)
        {
            EmbeddableEditorOwnerBase defaultOwner = this.GetDefaultOwner(ownerContext);
            return defaultOwner != null && defaultOwner.MustSelectFromList(ownerContext);
        }
        #endregion //MustSelectFromList

        #region MustDisplayFromList
        /// <summary>
        /// Indicates if text of the editor owner should always be displayed from the value list associated with the owner.
        /// </summary>
        /// <param name="ownerContext">Owner's context for which the method should return the information.</param>
        /// <returns>True if owner must display text from the value list.</returns>
        public virtual bool MustDisplayFromList(object ownerContext)
        {
            // When a default owner exists its answer wins outright, and MustSelectFromList is not
            // consulted.
            EmbeddableEditorOwnerBase defaultOwner = this.GetDefaultOwner(ownerContext);
            if (defaultOwner != null)
                return defaultOwner.MustDisplayFromList(ownerContext);

            // Without a default owner, display-from-list follows select-from-list: if users must
            // pick from the list, the text shown comes from it too. This is a virtual call, so a
            // derived MustSelectFromList override changes the result.
            if (!this.MustSelectFromList(ownerContext))
                return false;

            return true;
        }
        #endregion //MustDisplayFromList

        #region EnsureValueIsInList
        /// <summary>
        /// Indicates if show be ensured that the associated data is in the value list.
        /// </summary>
        /// <param name="ownerContext">Owner's context for which the method should return the information.</param>
        /// <returns>True if owner should ensure that the value is the value list.</returns>
        public virtual bool EnsureValueIsInList(object ownerContext)
        {
            // The value is not forced into the list unless a default owner requests it.
            EmbeddableEditorOwnerBase defaultOwner = this.GetDefaultOwner(ownerContext);
            return defaultOwner != null && defaultOwner.EnsureValueIsInList(ownerContext);
        }
        #endregion //EnsureValueIsInList

        #region DrawAsActive
        /// <summary>
        /// Specifies whether <see cref="EmbeddableEditorBase"/> should draw itself as though it has input focus (i.e. header text is highlighted).
        /// </summary>
        /// <param name="ownerContext">Owner's context for which the method should return the information.</param>
        /// <returns>True if owner should draw as though it has input focus.</returns>
        public virtual DefaultableBoolean DrawAsActive(object ownerContext)
        {
            // Default leaves the decision to the editor rather than forcing active or inactive
            // drawing.
            EmbeddableEditorOwnerBase defaultOwner = this.GetDefaultOwner(ownerContext);
            if (defaultOwner != null)
                return defaultOwner.DrawAsActive(ownerContext);
            return DefaultableBoolean.Default;
        }
        #endregion //DrawAsActive

        #region WrapText
        /// <summary>
        /// Indicates if text should allow multiple lines and the text should be wrapped if it spans more than one line.
        /// </summary>
        /// <param name="ownerContext">Owner's context for which the method should return the information.</param>
        /// <returns>True if owner should allow multiple lines and the text should be wrapped if it spans more than one line.</returns>
        public virtual bool WrapText(object ownerContext)
        {
            // Without a default owner, wrapping follows IsMultiLine through a virtual call, so
            // overriding IsMultiLine also turns wrapping on.
            EmbeddableEditorOwnerBase defaultOwner = this.GetDefaultOwner(ownerContext);
            if (defaultOwner != null)
                return defaultOwner.WrapText(ownerContext);
            return this.IsMultiLine(ownerContext);
        }
        #endregion //WrapText

        #region GetDropDownListOffset
        /// <summary>
        /// Returns the offset of the <see cref="EmbeddableEditorBase"/> relative to the drop down portion of the owner editor.
        /// </summary>
        /// <param name="ownerContext">Owner's context for which the method should return the information.</param>
        /// <returns>Drop down list offset.</returns>
        public virtual Size GetDropDownListOffset(object ownerContext)
        {
            // Size.Empty means no offset between the editor and its drop-down.
            EmbeddableEditorOwnerBase defaultOwner = this.GetDefaultOwner(ownerContext);
            if (defaultOwner != null)
                return defaultOwner.GetDropDownListOffset(ownerContext);
            return Size.Empty;
        }
        #endregion //GetDropDownListOffset

        #region GetDropDownListAdditionalWidth
        /// <summary>
        /// Returns the amount of additional width (relative to the <see cref="EmbeddableEditorBase"/>) that should be added for the drop down portion of the owner editor.
        /// </summary>
        /// <param name="ownerContext">Owner's context for which the method should return the information.</param>
        /// <returns>Amount of additional width (relative to the <see cref="EmbeddableEditorBase"/>) that should be added for the drop down portion of the owner editor.</returns>
        public virtual int GetDropDownListAdditionalWidth(object ownerContext)
        {
            // No extra drop-down width by default.
            EmbeddableEditorOwnerBase defaultOwner = this.GetDefaultOwner(ownerContext);
            if (defaultOwner != null)
                return defaultOwner.GetDropDownListAdditionalWidth(ownerContext);
            return 0;
        }
        #endregion //GetDropDownListAdditionalWidth

        #region GetImageList
        /// <summary>
        /// Returns the <see cref="ImageList"/> for this owner.
        /// </summary>
        /// <param name="ownerContext">Owner's context for which the method should return the information.</param>
        /// <returns><see cref="ImageList"/> associated with this owner.</returns>
        public virtual ImageList GetImageList(object ownerContext)
        {
            EmbeddableEditorOwnerBase defaultOwner = this.GetDefaultOwner(ownerContext);
            if (defaultOwner != null)
                return defaultOwner.GetImageList(ownerContext);
            return null;
        }
        #endregion //GetImageList

        #region GetValueListsCollection
        /// <summary>
        /// Returns the collection of <see cref="ValueList"/> objects to be used for this owner.
        /// </summary>
        /// <param name="ownerContext">Owner's context for which the method should return the information.</param>
        /// <returns><see cref="ValueList"/> objects to be used for this owner.</returns>
        public virtual ValueListsCollection GetValueListsCollection(object ownerContext)
        {
            EmbeddableEditorOwnerBase defaultOwner = this.GetDefaultOwner(ownerContext);
            if (defaultOwner != null)
                return defaultOwner.GetValueListsCollection(ownerContext);

            return null;
        }
        #endregion //GetValueListsCollection

        #region GetSizeOfImages
        /// <summary>
        /// Returns the size of images that should appear in the <see cref="EmbeddableEditorBase"/> (such as in the drop down button).
        /// </summary>
        /// <param name="ownerContext">Owner's context for which the method should return the information.</param>
        /// <param name="sizeOfImages">>Specified size of images specified.</param>
        /// <returns>True if size of images was specified.</returns>
        public virtual bool GetSizeOfImages(object ownerContext, out Size sizeOfImages)
        {
            // The false return tells callers to use their own image size instead of the empty
            // size.
            EmbeddableEditorOwnerBase defaultOwner = this.GetDefaultOwner(ownerContext);
            if (defaultOwner != null)
                return defaultOwner.GetSizeOfImages(ownerContext, out sizeOfImages);

            sizeOfImages = Size.Empty;
            return false;
        }
        #endregion //GetSizeOfImages

        #region GetBorderStyle
        /// <summary>
        /// Returns the border style for the <see cref="EmbeddableEditorBase"/>.
        /// </summary>
        /// <param name="ownerContext">Owner's context for which the method should return the information.</param>
        /// <param name="borderStyle">Specified border style.</param>
        /// <returns>True if border style was specified.</returns>
        public virtual bool GetBorderStyle(object ownerContext, out UIElementBorderStyle borderStyle)
        {
            // Default style with a false return; the caller resolves the border itself.
            EmbeddableEditorOwnerBase defaultOwner = this.GetDefaultOwner(ownerContext);
            if (defaultOwner != null)
                return defaultOwner.GetBorderStyle(ownerContext, out borderStyle);
            borderStyle = UIElementBorderStyle.Default;
            return false;
        }
        #endregion //GetBorderStyle

        #region GetButtonStyle
        /// <summary>
        /// Returns the border style for the <see cref="EmbeddableEditorBase"/> buttons.
        /// </summary>
        /// <param name="ownerContext">Owner's context for which the method should return the information.</param>
        /// <param name="buttonStyle">Specified button style.</param>
        /// <returns>True if border style was specified.</returns>
        public virtual bool GetButtonStyle(object ownerContext, out UIElementButtonStyle buttonStyle)
        {
            // Default button style with a false return, meaning not specified.
            EmbeddableEditorOwnerBase defaultOwner = this.GetDefaultOwner(ownerContext);
            if (defaultOwner != null)
                return defaultOwner.GetButtonStyle(ownerContext, out buttonStyle);
            buttonStyle = UIElementButtonStyle.Default;
            return false;
        }
        #endregion //GetButtonStyle

        #region GetDisplayStyle
        /// <summary>
        /// Returns the display style of the editor.
        /// </summary>
        /// <param name="ownerContext">Owner's context for which the method should return the information.</param>
        /// <returns>Display style of the editor.</returns>
        public virtual EmbeddableElementDisplayStyle GetDisplayStyle(object ownerContext)
        {
            // Standard display style is the fallback.
            EmbeddableEditorOwnerBase defaultOwner = this.GetDefaultOwner(ownerContext);
            if (defaultOwner != null)
                return defaultOwner.GetDisplayStyle(ownerContext);

            return EmbeddableElementDisplayStyle.Standard;
        }
        #endregion //GetDisplayStyle

        #region IsHotTrackingEnabled
        /// <summary>
        /// Indicates if hot tracking is enabled for this owner.
        /// </summary>
        /// <param name="ownerContext">Owner's context for which the method should return the information.</param>
        /// <returns>True if this owner has hot tracking enabled.</returns>
        public virtual bool IsHotTrackingEnabled(object ownerContext)
        {
            // Hot tracking is on unless a default owner disables it; IsHotTracking on the element
            // depends on this.
            EmbeddableEditorOwnerBase defaultOwner = this.GetDefaultOwner(ownerContext);
            return defaultOwner == null || defaultOwner.IsHotTrackingEnabled(ownerContext);
        }
        #endregion //IsHotTrackingEnabled

        #region GetAutoEdit
        /// <summary>
        /// Gets if auto entering into edit mode is enabled.
        /// </summary>
        /// <param name="ownerContext">Owner's context for which the method should return the information.</param>
        /// <returns>True if auto entering into edit mode is enabled.</returns>
        public virtual bool GetAutoEdit(object ownerContext)
        {
            // Auto edit is off by default.
            EmbeddableEditorOwnerBase defaultOwner = this.GetDefaultOwner(ownerContext);
            return defaultOwner != null && defaultOwner.GetAutoEdit(ownerContext);
        }
        #endregion //GetAutoEdit

        #region GetPadding

        /// <summary>
        /// Returns padding to be applied to the text.
        /// </summary>
        /// <param name="ownerContext">Owner's context for which the method should return the information.</param>
        /// <param name="padding">Specified padding in client co-ordinates.</param>
        /// <returns>True if padding has been specified.</returns>
        public virtual bool GetPadding(object ownerContext, out Size padding)
        {
            // Empty padding with a false return means no padding was specified.
            EmbeddableEditorOwnerBase defaultOwner = this.GetDefaultOwner(ownerContext);
            if (defaultOwner != null)
                return defaultOwner.GetPadding(ownerContext, out padding);
            padding = Size.Empty;
            return false;
        }
        #endregion //GetPadding

        #region OnEnterEditor
        /// <summary>
        /// Called before editor enters edit mode.
        /// </summary>
        /// <param name="editor"><see cref="EmbeddableEditorBase"/> implementing this owner.</param>
        public virtual void OnEnterEditor(EmbeddableEditorBase editor) { }
        #endregion //OnEnterEditor

        #region OnLeaveEditor
        /// <summary>
        /// Called when editor is exiting edit mode (right after it changes state to View mode).
        /// </summary>
        /// <param name="editor"><see cref="EmbeddableEditorBase"/> implementing this owner.</param>
        public virtual void OnLeaveEditor(EmbeddableEditorBase editor) { }
        #endregion //OnLeaveEditor

        #region OnEditorMouseDown
        /// <summary>
        /// Raised when a mouse button was pressed while the mouse cursor was over one of the embeddable elements.
        /// </summary>
        /// <param name="embeddableElem">Embeddable element where mouse event ocurred..</param>
        /// <param name="e">Event information.</param>
        public virtual void OnEditorMouseDown(EmbeddableUIElementBase embeddableElem, EmbeddableMouseDownEventArgs e) { }
        #endregion //OnEditorMouseDown

        #region OnEditorMouseUp
        /// <summary>
        /// Raised when a mouse button was released while the mouse cursor was over one of the embeddable elements.
        /// </summary>
        /// <param name="embeddableElem">Embeddable element where mouse event ocurred..</param>
        /// <param name="e">Event information.</param>
        public virtual void OnEditorMouseUp(EmbeddableUIElementBase embeddableElem, EmbeddableMouseEventArgs e) { }
        #endregion //OnEditorMouseUp

        #region OnEditorDoubleClick
        /// <summary>
        /// Raised when the mouse cursor was double clicked while the mouse cursor was over one of the embeddable elements.
        /// </summary>
        /// <param name="embeddableElem">Embeddable element where mouse event ocurred..</param>
        /// <param name="e">Event information.</param>
        public virtual void OnEditorDoubleClick(EmbeddableUIElementBase embeddableElem, EmbeddableClickEventArgs e) { }
        #endregion //OnEditorDoubleClick

        #region RaiseKeyDown
        /// <summary>
        /// Raises the <see cref="KeyDown"/> event.
        /// </summary>
        /// <param name="e">A <see cref="KeyEventArgs">KeyEventArgs</see> that specifies event information.</param>
        public void RaiseKeyDown(KeyEventArgs e)
        {
            // Checking for null before invoking avoids a NullReferenceException when no handlers
            // are attached. The field is read twice, so a handler removed on another thread
            // between the check and the call could still be missed.
            if (this.KeyDown != null)
                this.KeyDown(this, e);
        }
        #endregion //RaiseKeyDown

        #region RaiseKeyUp
        /// <summary>
        /// Raises the <see cref="KeyUp"/> event.
        /// </summary>
        /// <param name="e">A <see cref="KeyEventArgs">KeyEventArgs</see> that specifies event information.</param>
        public void RaiseKeyUp(KeyEventArgs e)
        {
            // Same null check as RaiseKeyDown, so raising with no subscribers is a no-op.
            if (this.KeyUp != null)
                this.KeyUp(this, e);
        }
        #endregion //RaiseKeyUp

        #region RaiseKeyPress
        /// <summary>
        /// Raises the <see cref="KeyPress"/> event.
        /// </summary>
        /// <param name="e"><see cref="KeyPressEventArgs"/> that specifies event information.</param>
        public void RaiseKeyPress(KeyPressEventArgs e)
        {
            // Same null check as RaiseKeyDown, so raising with no subscribers is a no-op.
            if (this.KeyPress != null)
                this.KeyPress(this, e);
        }
        #endregion //RaiseKeyPress

        #region GetImageTransparentColor
        /// <summary>
        /// Returns the transparent color that should be used when drawing images.
        /// </summary>
        /// <param name="ownerContext">Owner's context for which the method should return the information.</param>
        /// <returns>Transparent color that should be used when drawing images.</returns>
        public virtual Color GetImageTransparentColor(object ownerContext)
        {
            // Transparent is the fallback transparent color for images.
            EmbeddableEditorOwnerBase defaultOwner = this.GetDefaultOwner(ownerContext);
            if (defaultOwner != null)
                return defaultOwner.GetImageTransparentColor(ownerContext);
            return Color.Transparent;
        }
        #endregion //GetImageTransparentColor

        #region GetContextMenu
        /// <summary>
        /// Returns the context menu that should be displayed for this editor.
        /// </summary>
        /// <param name="ownerContext">Owner's context for which the method should return the information.</param>
        /// <returns>Context menu that should be displayed.</returns>
        public virtual ContextMenu GetContextMenu(object ownerContext)
        {
            // No context menu unless a default owner supplies one.
            EmbeddableEditorOwnerBase defaultOwner = this.GetDefaultOwner(ownerContext);
            if (defaultOwner != null)
                return defaultOwner.GetContextMenu(ownerContext);
            return null;
        }
        #endregion //GetContextMenu

        #region GetAutoSizeEditInfo
        /// <summary>
        /// Returns auto size edit information.
        /// </summary>
        /// <param name="ownerContext">Owner's context for which the method should return the information.</param>
        /// <param name="autoSizeEdit">Whether to auto size the embeddable editor element when it displays for editing.</param>
        /// <param name="startSize">Specifies the size of the embeddable editor element when it starts to display.</param>
        /// <param name="maxSize">Specifies maximum size of the embeddable editor element when it starts to display.</param>
        /// <returns>True if autosize edit information was specified.</returns>
        public virtual bool GetAutoSizeEditInfo(object ownerContext, out bool autoSizeEdit, out Size startSize, out Size maxSize)
        {
            // With no default owner all three outs are cleared and false is returned, so auto size
            // edit is off.
            EmbeddableEditorOwnerBase defaultOwner = this.GetDefaultOwner(ownerContext);
            if (defaultOwner != null)
                return defaultOwner.GetAutoSizeEditInfo(ownerContext, out autoSizeEdit, out startSize, out maxSize);
            autoSizeEdit = false;
            startSize = Size.Empty;
            maxSize = Size.Empty;
            return false;
        }
        #endregion //GetAutoSizeEditInfo

        #region GetExtendedInfo
        /// <summary>
        /// Returns any inforamtion about the owner.
        /// </summary>
        /// <param name="ownerContext">Owner's context for which the method should return the information.</param>
        /// <param name="info">This parameter can be used to provide additional information. It can be an object of any type.</param>
        /// <returns>True if info was specified.</returns>
        public virtual bool GetExtendedInfo(object ownerContext, ref object info)
        {
            // Derived owners can override this to supply extended info; otherwise it comes
            // through the default owner chain.
            EmbeddableEditorOwnerBase defaultOwner = this.GetDefaultOwner(ownerContext);
            if (defaultOwner != null)
                return defaultOwner.GetExtendedInfo(ownerContext, ref info);
            // info is a ref parameter, so the caller's value is overwritten with null when no
            // default owner exists.
            info = null;
            return false;
        }
        #endregion //GetExtendedInfo

        #region UseDefaultEditorCursor
        /// <summary>
        /// Indicates if default editor cursor should be used when mouse cursor is over editor.
        /// </summary>
        /// <param name="ownerContext">Owner's context for which the method should return the information.</param>
        /// <returns>True if default editor cursor should be used when mouse cursor is over editor.</returns>
        public virtual bool UseDefaultEditorCursor(object ownerContext)
        {
            // The default editor cursor is used unless a default owner opts out.
            EmbeddableEditorOwnerBase defaultOwner = this.GetDefaultOwner(ownerContext);
            return defaultOwner == null || defaultOwner.UseDefaultEditorCursor(ownerContext);
        }
        #endregion //UseDefaultEditorCursor

        #region GetTextBoxScrollBars
        /// <summary>
        /// Gets a value indicating which scroll bars should appear in a multi-line <see cref="EmbeddableTextBoxUIElement"/>.
        /// </summary>
        /// <param name="ownerContext">Owner's context for which the method should return the information.</param>
        /// <returns>Enumeration of type <see cref="ScrollBars"/> that specifies which scroll bars should appear in a multi-line text box.</returns>
        public virtual ScrollBars GetTextBoxScrollBars(object ownerContext)
        {
            // No scroll bars unless a default owner asks for them.
            EmbeddableEditorOwnerBase defaultOwner = this.GetDefaultOwner(ownerContext);
            if (defaultOwner != null)
                return defaultOwner.GetTextBoxScrollBars(ownerContext);

            return ScrollBars.None;
        }
        #endregion //GetTextBoxScrollBars

        #region GetEditorContext
        /// <summary>
        /// Gets any editor specific context info that the editor may associate with the owner context.
        /// </summary>
        /// <param name="ownerContext">Owner's context for which the method should return the information.</param>
        /// <returns>Context info for the editor.</returns>
        public virtual object GetEditorContext(object ownerContext)
        {
            // The base stores no editor context, so SetEditorContext below discards its input and
            // this always returns null; owners that need the context must override both.
            return null;
        }
        #endregion //GetEditorContext

        #region SetEditorContext
        /// <summary>
        /// Sets the editor context info with the owner.
        /// </summary>
        /// <param name="ownerContext">Owner's context for which the method should return the information.</param>
        /// <param name="editorContext">Context info for the editor.</param>
        public virtual void SetEditorContext(object ownerContext, object editorContext)
        {
        }
        #endregion //SetEditorContext

        #region ShowHotkeyPrefix
        /// <summary>
        /// Indicates whether the prefix character (e.g. ampersand [&amp;]) should be interpreted as specifying an access key.
        /// </summary>
        /// <param name="ownerContext">Owner's context for which the method should return the information.</param>
        /// <returns>True if the prefix character should be interpreted as specifying an access key.</returns>
        public virtual bool ShowHotkeyPrefix(object ownerContext)
        {
            // Ampersands are drawn literally unless a default owner enables hotkey prefixes.
            EmbeddableEditorOwnerBase defaultOwner = this.GetDefaultOwner(ownerContext);
            return defaultOwner != null && defaultOwner.ShowHotkeyPrefix(ownerContext);
        }
        #endregion //ShowHotkeyPrefix

        #endregion //Public Virtual Methods

        #region Public Abstract Methods

        #region DesignMode
        /// <summary>
        /// Indicates whether the owner is in design mode.
        /// </summary>
        public abstract bool DesignMode { get; }
        #endregion //DesignMode

        #region GetValue
        /// <summary>
        /// Gets the value to be shown in the specified element.
        /// </summary>
        /// <param name="ownerContext">Owner's context for which the method should return the information.</param>
        /// <returns>Value to be shown by the specified element.</returns>
        public abstract object GetValue(object ownerContext);
        #endregion //GetValue

        #region GetEditor
        /// <summary>
        /// Returns <see cref="EmbeddableEditorBase"/>.
        /// </summary>
        /// <param name="ownerContext">Owner's context for which the method should return the information.</param>
        /// <returns>Instance of the <see cref="EmbeddableEditorBase"/> class representing the editor.</returns>
        public abstract EmbeddableEditorBase GetEditor(object ownerContext);
        #endregion //GetEditor

        #endregion //Public Abstract Methods

        #region Events

        #region KeyDown
        /// <summary>
        /// Occurs when a key is pressed while an element associated with the owner has input focus.
        /// </summary>
        public event KeyEventHandler KeyDown;
        #endregion //KeyDown

        #region KeyPress
        /// <summary>
        /// Occurs when a key is pressed while an element associated with the owner has input focus.
        /// </summary>
        public event KeyPressEventHandler KeyPress;
        #endregion //KeyPress

        #region KeyUp
        /// <summary>
        /// Occurs when a key is released while an element associated with the owner has input focus.
        /// </summary>
        public event KeyEventHandler KeyUp ;
        #endregion //KeyUp

        #endregion //Events

        #region Private Methods

        #region GetDefaultOwner
        /// <summary>
        /// Every fallback above goes through here. GetEditor is abstract and is called on each
        /// query, so its cost is paid repeatedly.
        /// </summary>
        private EmbeddableEditorOwnerBase GetDefaultOwner(object ownerContext)
        {
            EmbeddableEditorBase editor = this.GetEditor(ownerContext);
            // Excluding this owner stops infinite recursion when the editor's default owner is
            // this same instance, and makes that instance fall through to the hard-coded defaults.
            if (editor != null && editor.DefaultOwner != null && editor.DefaultOwner != this)
                return editor.DefaultOwner;
            return null;
        }
        #endregion //GetDefaultOwner

        #endregion //Private Methods

    }
}
