/*
 * Builds the record editor page from a saved XML layout. A DevExpress data layout control is given
 * the fields of a schema table and then the stored layout, and saved font settings are copied onto
 * its editors. The layout XML is also read directly to set each item's position and record it in
 * fieldMappings. Item names are stripped, the widest caption is measured, and the first matching
 * top-level group becomes a group control whose contents BuildLayoutGroups fills. The page's
 * tables go into PlaceHolder1, and the layout objects are then disposed.
 */
using DevExpress.Utils;
using DevExpress.XtraDataLayout;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml;
using Configuration;
using Counters;
using ValroTix.Core;
using ValroTix.Web.Controls.Classes;

namespace ValroTix.Web.Controls
{
  public partial class EditRecord : Act.Web.Framework.Page
  {
    //------------------------------------------------------------------------
    private void BuildEditor()
    {
      TableCell tableContainer;
      ASPxGroupControl topGroupControl;

      // Declared outside the try so the outer finally can dispose it on every exit, including a
      // thrown MissingLayoutException.
      DataLayoutControl dataLayoutControl = new DataLayoutControl();

      try
      {
        var lcg = new LayoutControlGroup();
        lcg.EnableIndentsWithoutBorders = DefaultBoolean.True;
        lcg.GroupBordersVisible = false;
        lcg.Name = LookupText(8550);
        lcg.Size = new System.Drawing.Size(794, 460);
        lcg.TextVisible = false;

        dataLayoutControl.AllowCustomization = false;
        dataLayoutControl.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
        dataLayoutControl.Location = new System.Drawing.Point(-2, 84);
        dataLayoutControl.Name = LookupText(8562);
        dataLayoutControl.OptionsSerialization.RestoreAppearanceItemCaption = true;
        dataLayoutControl.OptionsSerialization.RestoreAppearanceTabPage = true;
        dataLayoutControl.OptionsSerialization.RestoreGroupEnabled = true;
        dataLayoutControl.OptionsSerialization.RestoreGroupPadding = true;
        dataLayoutControl.OptionsSerialization.RestoreGroupSpacing = true;
        dataLayoutControl.OptionsSerialization.RestoreLayoutGroupAppearanceGroup = true;
        dataLayoutControl.OptionsSerialization.RestoreLayoutItemEnabled = true;
        dataLayoutControl.OptionsSerialization.RestoreLayoutItemPadding = true;
        dataLayoutControl.OptionsSerialization.RestoreLayoutItemSpacing = true;
        dataLayoutControl.OptionsSerialization.RestoreRootGroupPadding = true;
        dataLayoutControl.OptionsSerialization.RestoreRootGroupSpacing = true;
        dataLayoutControl.OptionsSerialization.RestoreTabbedGroupPadding = true;
        dataLayoutControl.OptionsSerialization.RestoreTabbedGroupSpacing = true;
        dataLayoutControl.OptionsSerialization.RestoreTextToControlDistance = true;
        dataLayoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(536, 213, 250, 350);
        dataLayoutControl.Root = lcg;
        dataLayoutControl.Size = new System.Drawing.Size(794, 460);
        dataLayoutControl.TabIndex = 14;
        dataLayoutControl.Text = LookupText(8562);
        // OnFieldRetrieving is attached before RetrieveFields so it sees each field generated from
        // dataTable, and it is detached after the layout is restored.
        dataLayoutControl.FieldRetrieving += OnFieldRetrieving;

        DataTable dataTable = BuildSchemaTable();
        try
        {
          dataLayoutControl.DataSource = dataTable;
          dataLayoutControl.RetrieveFields();

          // The temp file name joins the current database, a looked-up text, the current user and
          // another looked-up text, so each database and user pair gets its own path, and any file
          // already there is removed first.
          var layoutFile = Path.Combine(Path.GetTempPath(), String.Concat(activeFramework.CurrentDatabase, LookupText(524), activeFramework.CurrentUser?.ToString(), LookupText(8602)));
          if (File.Exists(layoutFile))
          {
            File.Delete(layoutFile);
          }

          // Without stored layout XML, the page cannot be built, so the build stops here, before
          // any file is written.
          if (currentLayout == null || String.IsNullOrWhiteSpace(currentLayout.LayoutXML))
          {
            throw new MissingLayoutException((string)GetNoDefaultLayoutMessage());
          }

          // RestoreLayoutFromXml here reads from a file path, so the stored XML is written out
          // first and deleted once mapping is done.
          File.WriteAllText(layoutFile, currentLayout.LayoutXML);
          dataLayoutControl.RestoreLayoutFromXml(layoutFile);

          // The restored control's height is kept in LayoutIndex.
          LayoutIndex = dataLayoutControl.Height;

          dataLayoutControl.FieldRetrieving -= OnFieldRetrieving;

          // Only layout items that hold a BaseEdit editor get appearance settings, and groups and
          // other items are skipped.
          foreach (BaseLayoutItem item in dataLayoutControl.Items)
          {
            var state = new EditItemState();
            var lci = item as LayoutControlItem;
            if (lci == null)
            {
              continue;
            }

            state.edit = lci.Control as BaseEdit;
            if (state.edit == null)
            {
              continue;
            }

            var appearanceSetting = currentLayout.FieldAppearanceSettings.FirstOrDefault(state.MatchesLayoutKey);
            // A null Value means no stored setting matched this editor, so its appearance stays as
            // restored.
            if (appearanceSetting.Value == null)
            {
              continue;
            }

            // Only the font, the font style delta and the Use* flags are copied, not any colours.
            var appearance = state.edit.Properties.Appearance;
            appearance.Font = appearanceSetting.Value.Font;
            appearance.FontStyleDelta = appearanceSetting.Value.FontStyleDelta;
            appearance.Options.UseBackColor = appearanceSetting.Value.Options.UseBackColor;
            appearance.Options.UseBorderColor = appearanceSetting.Value.Options.UseBorderColor;
            appearance.Options.UseFont = appearanceSetting.Value.Options.UseFont;
            appearance.Options.UseForeColor = appearanceSetting.Value.Options.UseForeColor;
            appearance.Options.UseImage = appearanceSetting.Value.Options.UseImage;
            appearance.Options.UseTextOptions = appearanceSetting.Value.Options.UseTextOptions;
          }

          MapLayoutControls(currentLayout.LayoutXML, dataLayoutControl);
          File.Delete(layoutFile);

          //Create table to hold grouping controls
          var table = new Table();
          table.CssClass = LookupText(8020);
          table.ID = LookupText(8642);
          table.Style.Add(HtmlTextWriterStyle.Width, "1200px");

          var tableRow = new TableRow();
          tableRow.ID = LookupText(8662);

          var lcItems = dataLayoutControl.Items.Cast<BaseLayoutItem>().ToList();
          var minRow = 1;

          // Names are stripped before the group test below, so the name comparison and the group
          // control ID both use the stripped form. minRow ends as the longest caption length and
          // is at least 1, so captions "Name" (4) and "Address" (7) give 7.
          foreach (BaseLayoutItem lci in lcItems)
          {
            lci.Name = StripPrefix(lci.Name);
            var textLength = lci.Text.Length;

            if (textLength > minRow)
            {
              minRow = textLength;
            }
          }

          foreach (BaseLayoutItem lci in lcItems)
          {
            // Only the first group whose type name and lower-cased name both equal looked-up texts
            // is turned into a group control, and the loop stops after it.
            if (!lci.IsGroup || lci.TypeName != LookupText(8682) || lci.Name.ToLower() != LookupText(8708))
            {
              continue;
            }

            // The first table, which has a row with no cells, is added before the group's own
            // table, so the page gets two tables when a group matches and one when none does.
            table.Rows.Add(tableRow);
            PlaceHolder1.Controls.Add(table);

            table = new Table();
            table.Style.Add(HtmlTextWriterStyle.Width, "1200px");
            tableRow = new TableRow();

            tableContainer = new TableCell();
            topGroupControl = (ASPxGroupControl)this.LoadControl("~/template/UserControls/ASPxGroupControl_Main.ascx");
            topGroupControl.ID = lci.Name;
            topGroupControl.Text = "";

            tableContainer.Controls.Add(topGroupControl);
            tableRow.Cells.Add(tableContainer);

            // All items are passed, not just this group's, with minRow plus DefaultColumnCount as
            // the width figure, for example 7 + DefaultColumnCount.
            BuildLayoutGroups(dataLayoutControl.Items, topGroupControl, minRow + DefaultColumnCount);
            break;
          }

          table.Rows.Add(tableRow);
          PlaceHolder1.Controls.Add(table);

          // The page controls are already in PlaceHolder1, so an exception during disposal is
          // caught here and does not escape.
          try
          {
            foreach (BaseLayoutItem lci in lcItems)
            {
              lci.Dispose();
            }

            lcItems = null;
            dataTable.Dispose();
            dataLayoutControl.Dispose();
            GC.Collect();
            GC.WaitForPendingFinalizers();
            return;
          }
          catch {}
        }
        finally
        {
          dataTable?.Dispose();
        }
      }
      finally
      {
        dataLayoutControl?.Dispose();
      }
    }

    private void MapLayoutControls(string layoutXml, DataLayoutControl dataLayoutControl)
    {
      // fieldMappings is replaced on each call, so it holds only this layout's entries, and it
      // stays empty if the root node is missing.
      fieldMappings = new List<ReportOptions>();

      // A null XmlResolver keeps LoadXml from resolving external resources referenced by the
      // layout.
      var layout = new XmlDocument { XmlResolver = null };
      layout.LoadXml(layoutXml);

      var rootNode = layout.SelectSingleNode(LookupText(8812));
      if (rootNode == null)
      {
        return;
      }

      foreach (XmlNode item in rootNode.ChildNodes)
      {
        // Only child nodes with the looked-up element name that also carry the looked-up attribute
        // are read.
        if (item.Name != LookupText(8866) || item.Attributes[LookupText(8886)] == null)
        {
          continue;
        }

        var matcher = new ControlNameMatcher();
        // If the node has no Data child, the control name stays empty.
        matcher.controlName = "";

        var controlNode = item.SelectSingleNode("Data");
        if (controlNode != null)
        {
          matcher.controlName = controlNode.InnerText;
        }

        var options = item.SelectSingleNode("LayoutItemOptions/Location");
        if (options == null)
        {
          continue;
        }

        var optionsText = options.InnerText;
        // The optional character before the digits lets a sign through, so X="-12" yields -12 and
        // Y="40" yields 40.
        Match xMatch = Regex.Match(optionsText, "X=\"(.?[0-9]+)\"");
        Match yMatch = Regex.Match(optionsText, "Y=\"(.?[0-9]+)\"");
        if (!xMatch.Success || !yMatch.Success)
        {
          continue;
        }

        var x = int.Parse(xMatch.Groups[1].ToString());
        var y = int.Parse(yMatch.Groups[1].ToString());

        new RangeCounter(x, y);

        // An item is moved and recorded only when an existing layout item matches the control
        // name, and unmatched entries are skipped.
        var layoutItem = dataLayoutControl.Items.Cast<BaseLayoutItem>().FirstOrDefault(matcher.MatchesControlName);
        if (layoutItem == null)
        {
          continue;
        }

        layoutItem.Location = new System.Drawing.Point(x, y);

        var mapping = new ReportOptions();
        mapping.TargetName = StripPrefix(matcher.controlName);
        // Here X becomes the target index and Y the target order, so a location of (-12, 40) gives
        // index -12 and order 40.
        mapping.TargetIndex = x;
        mapping.TargetOrder = y;
        fieldMappings.Add(mapping);
      }
    }
  }
  //end of EditRecord class
}
//end of file
