using System.IO;
using System.Windows.Forms;
using Newtonsoft.Json;
using Act.Shared.ComponentModel;
using Act.Framework;
using Act.Shared.Collections;
using ValroTix.Core;
using ValroTix.Lang;
using IOPath = System.IO.Path;
using Act.UI;
using Act.UI.PickList;
using ValroTix.Core.Active;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using ValroTix.Core.Columns;
using ValroTix.Core.Lookup;
using Components = ValroTix.Lang.Components;
using DevExpress.XtraPivotGrid;
using ValroTix.Logger;
using ValroTix.Shared;
using DevExpress.XtraEditors.Controls;
using DevExpress.Data;
using DevExpress.XtraGrid.Views.Grid;
using ValroTix.Scripting.Base.ScriptingObjects;
using LG = ValroTix.Lang.Logs;
using DevExpress.XtraGrid.Filter;
using ValroTix.MailMerge;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraBars.Ribbon;
using ValroTix.Lic;
using DevExpress.XtraTab;
using DevExpress.XtraPrinting;
using Act.Framework.Binding;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.WinExplorer;
using Act.Shared;
using DevExpress.Utils.Menu;
using ValroTix.Core.Design;

namespace ValroTix.Controls
{
    [CustomControl(true)]
    public partial class ValroTixCustomTableGridView : DevExpress.XtraEditors.XtraUserControl
    {




    }
}
