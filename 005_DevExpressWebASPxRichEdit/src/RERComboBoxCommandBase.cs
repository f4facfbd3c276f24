/*
 * Base for ribbon combo boxes that send a rich-edit client command. Its constructor fixes the
 * value type to int, adds the preset items from DefaultItems and applies DefaultCssClass. The Get
 * overrides use an explicitly set sub-group name, tooltip, name or access key, and fall back to
 * the subclass defaults otherwise. The default name is the decimal integer value of Command.
 */
using System;
using DevExpress.Web.ASPxRichEdit.Internal;
using DevExpress.Web.Internal;
using System.ComponentModel;

namespace DevExpress.Web.ASPxRichEdit {
	public abstract class RERComboBoxCommandBase : RibbonComboBoxItem, IRibbonInternalItem {
		protected abstract RichEditClientCommand Command { get; }
		protected virtual string DefaultText { get { return String.Empty; } }
		protected virtual string DefaultToolTip { get { return String.Empty; } }
		/// <summary>
		/// Null by default, which makes FillItems add nothing.
		/// </summary>
		protected virtual ListEditItemCollection DefaultItems { get { return null; } }
		protected virtual string DefaultGroupName { get { return String.Empty; } }
		protected virtual string DefaultAccessKey { get { return String.Empty; } }
		/// <summary>
		/// Applied once in the constructor; a CssClass assigned later replaces it.
		/// </summary>
		protected virtual string DefaultCssClass { get { return "dxreRibbonCBMiddle"; } }
		/// <summary>
		/// Hidden from the designer's property grid. While it stays empty, GetName derives the name
		/// from Command.
		/// </summary>
		[Browsable(false)]
		public override string Name {
			get { return base.Name; }
			set { base.Name = value; }
		}
		/// <summary>
		/// Runs before any derived constructor body, so DefaultItems overrides are evaluated before
		/// the subclass has initialized anything of its own.
		/// </summary>
		public RERComboBoxCommandBase() {
			this.PropertiesComboBox.ValueType = typeof(int);
			FillItems();
			this.CssClass = DefaultCssClass;
		}
		/// <summary>
		/// Called by the constructor, so the preset items are added when the item is created.
		/// </summary>
		public void FillItems() {
			// A list with zero entries is skipped as well as a null one.
			if(DefaultItems != null && DefaultItems.Count > 0) {
				Items.AddRange(DefaultItems);
			}
		}
		protected override string GetSubGroupName() {
			if(!String.IsNullOrEmpty(SubGroupName))
				return base.GetSubGroupName();
			return DefaultGroupName;
		}
		protected override string GetToolTip() {
			if(!String.IsNullOrEmpty(ToolTip))
				return base.GetToolTip();
			// Trim removes surrounding whitespace from the localized default only; an explicit
			// ToolTip goes through the base unchanged.
			return DefaultToolTip.Trim();
		}
		protected override string GetName() {
			if(!String.IsNullOrEmpty(Name))
				return base.GetName();
			// The enum is cast to its integer and printed in decimal, so a command whose value
			// were 7 would yield the name "7".
			return ((int)Command).ToString();
		}
		protected override string GetAccessKey() {
			if(!String.IsNullOrEmpty(AccessKey))
				return base.GetAccessKey();
			return DefaultAccessKey;
		}
	}
}
