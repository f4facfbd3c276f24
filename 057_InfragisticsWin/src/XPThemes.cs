/*
 * Detects whether the operating system and the application have visual styles turned on, caches
 * those flags in static fields, and hands out one shared themed renderer per control kind, each
 * created on first access. The static constructor checks the OS version, then builds a hidden
 * top-level form that receives the operating system's theme-change message. When that message
 * arrives, the cached flags are read again, every renderer created so far has its theme handle
 * reset, and the public ThemeChanged event is raised. On application exit the same handle reset
 * runs and the hidden form is unhooked and closed. The nested NativeWindowMethods class holds the
 * uxtheme and user32 imports, part and state ids, and the class-name strings those calls use.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Text;
using System.Security;
using System.Security.Permissions;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Act.Shared.Diagnostics;

namespace Infragistics.Win
{
	/// <summary>
	/// Static facade over the native theming calls; every public member is static and reads state
	/// set up by the static constructor, so the first touch of any member runs the OS check and the
	/// hidden-form setup.
	/// </summary>
	public class XPThemes
	{
		#region ThemeManagerForm

		/// <summary>
		/// Hidden top-level form whose only job is to receive the theme-change message, which the
		/// system sends to top-level windows, and turn it into a managed ThemeChanged event.
		/// </summary>
		private class ThemeManagerForm : Form
		{
			public event EventHandler ThemeChanged;

			public ThemeManagerForm()
			{
				this.ControlBox = false;
				this.MinimizeBox = false;
				this.MaximizeBox = false;
				this.MinimumSize = new Size(0,0);

				// EnableNotifyMessage makes the form call OnNotifyMessage for each message it
				// processes, which is how WM_THEMECHANGED is observed below without overriding
				// WndProc.
				this.SetStyle( ControlStyles.EnableNotifyMessage, true );
				this.SetStyle( ControlStyles.Selectable, false );
                this.SetStyle(ControlStyles.ContainerControl, false);
				this.SetStyle( ControlStyles.CacheText, true );
				this.SetStyle( ControlStyles.StandardClick, false );

				// Hiding it from the taskbar and removing the border, together with the zero size
				// below, keeps the window from appearing anywhere once its handle is created.
				this.ShowInTaskbar = false;
				this.FormBorderStyle = FormBorderStyle.None;

				this.Visible = false;
				this.Text = "ThemeManagerNotification";

				// The zero MinimumSize set above is what allows this 0 by 0 size to be kept.
				this.Size = new Size(0,0);

			}

			/// <summary>
			/// The base implementation runs first, then only WM_THEMECHANGED is turned into the
			/// event; every other message is ignored here.
			/// </summary>
			protected override void OnNotifyMessage(Message m)
			{
				base.OnNotifyMessage(m);

				if (m.Msg == NativeWindowMethods.WM_THEMECHANGED)
					this.OnThemeChanged( EventArgs.Empty );
			}

			/// <summary>
			/// Raises ThemeChanged with this form as sender; the outer class re-raises it with a
			/// null sender after refreshing its own state.
			/// </summary>
			protected virtual void OnThemeChanged ( EventArgs e )
			{
				if ( null != this.ThemeChanged )
					this.ThemeChanged( this, e );
			}

		}


		#endregion // ThemeManagerForm
		
		#region NativeWindowMethods
		/// <summary>
		/// SuppressUnmanagedCodeSecurity skips the runtime's unmanaged-code stack walk on each call
		/// to these imports; the outer class asserts the unmanaged-code permission around the calls
		/// it makes.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
			internal class NativeWindowMethods
		{
			// Messages
			internal const int WM_THEMECHANGED = 0x031A;

			// Constants
			internal const int MAX_INTLIST_COUNT = 10;

			/// <summary>
			/// Passed as the dwTextFlags2 argument of DrawThemeText to draw the text in its
			/// disabled look.
			/// </summary>
			internal const int DTT_GRAYED = 0x01;

			// Enums
			internal enum ARROWBTN_STATEPARTS
			{
				/// <summary>
				/// These and the other *_STATEPARTS and *_CLASSPARTS values are the part and state
				/// ids that uxtheme expects in its partId and stateId arguments, so their numbers
				/// are fixed by the native API and must not be renumbered.
				/// </summary>
				ABS_UPNORMAL = 1,
				ABS_UPHOT = 2,
				ABS_UPPRESSED = 3,
				ABS_UPDISABLED = 4,
				ABS_DOWNNORMAL = 5,
				ABS_DOWNHOT = 6,
				ABS_DOWNPRESSED = 7,
				ABS_DOWNDISABLED = 8,
				ABS_LEFTNORMAL = 9,
				ABS_LEFTHOT = 10,
				ABS_LEFTPRESSED = 11,
				ABS_LEFTDISABLED = 12,
				ABS_RIGHTNORMAL = 13,
				ABS_RIGHTHOT = 14,
				ABS_RIGHTPRESSED = 15,
				ABS_RIGHTDISABLED = 16,

			}

			/// <summary>
			/// Bit flags matching the value returned by GetThemeAppProperties; GetAppThemeProperty
			/// tests one bit, and SetAppThemeProperty sets or clears one bit and writes the result
			/// back.
			/// </summary>
			[Flags()]
			internal enum AppPropertyParts
			{
				STAP_ALLOW_NONCLIENT = 1,
				STAP_ALLOW_CONTROLS = 2,
				STAP_ALLOW_WEBCONTENT = 4
			}
			
			internal enum BUTTON_CLASSPARTS
			{
				BP_PUSHBUTTON = 1,
				BP_RADIOBUTTON = 2,
				BP_CHECKBOX = 3,
				BP_GROUPBOX = 4,
				BP_USERBUTTON = 5
			}


			/// <summary>
			/// The combined members are ORs of the four single-edge bits: BDR_RAISED is 1 | 4 = 5,
			/// and EDGE_ETCHED is BDR_SUNKENOUTER | BDR_RAISEDINNER = 2 | 4 = 6.
			/// </summary>
			internal enum BorderEdge : uint
			{
				BDR_RAISEDOUTER = 0x0001,
				BDR_SUNKENOUTER = 0x0002,
				BDR_RAISEDINNER = 0x0004,
				BDR_SUNKENINNER = 0x0008,
				BDR_OUTER       = 0x0003,
				BDR_INNER       = 0x000c,
				BDR_RAISED      = 0x0005,
				BDR_SUNKEN      = 0x000a,
				EDGE_RAISED     = 0x0005,
				EDGE_SUNKEN     = 0x000a,
				EDGE_ETCHED     = 0x0006,
				EDGE_BUMP       = 0x0009
			}

			/// <summary>
			/// Side bits combine the same way: BF_RECT is 1 | 2 | 4 | 8 = 0x0f, and
			/// BF_DIAGONAL_ENDTOPRIGHT is BF_DIAGONAL | BF_TOP | BF_RIGHT = 0x10 | 0x02 | 0x04 =
			/// 0x16.
			/// </summary>
			internal enum BorderFlags : uint
			{
				BF_LEFT         = 0x0001,
				BF_TOP          = 0x0002,
				BF_RIGHT        = 0x0004,
				BF_BOTTOM       = 0x0008,
				BF_TOPLEFT      = 0x0003,
				BF_TOPRIGHT     = 0x0006,
				BF_BOTTOMLEFT   = 0x0009,
				BF_BOTTOMRIGHT  = 0x000c,
				BF_RECT         = 0x000f,
				BF_DIAGONAL     = 0x0010,
				BF_DIAGONAL_ENDTOPRIGHT    = 0x0016,
				BF_DIAGONAL_ENDTOPLEFT     = 0x0013,
				BF_DIAGONAL_ENDBOTTOMLEFT  = 0x0019,
				BF_DIAGONAL_ENDBOTTOMRIGHT = 0x001c,
				BF_MIDDLE       = 0x0800,
				BF_SOFT         = 0x1000,
				BF_ADJUST       = 0x2000,
				BF_FLAT         = 0x4000,
				BF_MONO         = 0x8000
			}

			internal enum CAPTION_STATEPARTS
			{
				CS_ACTIVE = 1,
				CS_INACTIVE = 2,
				CS_DISABLED = 3
			}

			internal enum CHECKBOX_STATEPARTS
			{
				CBS_UNCHECKEDNORMAL = 1,
				CBS_UNCHECKEDHOT = 2,
				CBS_UNCHECKEDPRESSED = 3,
				CBS_UNCHECKEDDISABLED = 4,
				CBS_CHECKEDNORMAL = 5,
				CBS_CHECKEDHOT = 6,
				CBS_CHECKEDPRESSED = 7,
				CBS_CHECKEDDISABLED = 8,
				CBS_MIXEDNORMAL = 9,
				CBS_MIXEDHOT = 10,
				CBS_MIXEDPRESSED = 11,
				CBS_MIXEDDISABLED = 12
			}

			internal enum CHEVRON_STATEPARTS
			{
				CHEVS_NORMAL = 1,
				CHEVS_HOT = 2,
				CHEVS_PRESSED = 3
			}

			internal enum CLOSEBUTTON_STATEPARTS
			{
				CBS_NORMAL = 1,
				CBS_HOT = 2,
				CBS_PUSHED = 3,
				CBS_DISABLED = 4
			}

			internal enum CLOSE_STATEPARTS
			{
				TTCS_NORMAL = 1,
				TTCS_HOT = 2,
				TTCS_PRESSED = 3
			}

			internal enum COMBOBOX_CLASSPARTS
			{
				CP_DROPDOWNBUTTON = 1
			}

			internal enum COMBOBOX_STATEPARTS
			{
				CBXS_NORMAL = 1,
				CBXS_HOT = 2,
				CBXS_PRESSED = 3,
				CBXS_DISABLED = 4
			}

			internal enum EDITTEXT_STATEPARTS
			{
				ETS_NORMAL = 1,
				ETS_HOT = 2,
				ETS_SELECTED = 3,
				ETS_DISABLED = 4,
				ETS_FOCUSED = 5,
				ETS_READONLY = 6,
				ETS_ASSIST = 7
			}

			internal enum EDIT_CLASSPARTS
			{
				EP_EDITTEXT = 1,
				EP_CARET = 2
			}

			internal enum EXPLORERBAR_CLASSPARTS
			{
				EBP_HEADERBACKGROUND = 1,
				EBP_HEADERCLOSE = 2,
				EBP_HEADERPIN = 3,
				EBP_IEBARMENU = 4,
				EBP_NORMALGROUPBACKGROUND = 5,
				EBP_NORMALGROUPCOLLAPSE = 6,
				EBP_NORMALGROUPEXPAND = 7,
				EBP_NORMALGROUPHEAD = 8,
				EBP_SPECIALGROUPBACKGROUND = 9,
				EBP_SPECIALGROUPCOLLAPSE = 10,
				EBP_SPECIALGROUPEXPAND = 11,
				EBP_SPECIALGROUPHEAD = 12
			}

			internal enum FRAME_STATEPARTS
			{
				FS_ACTIVE = 1,
				FS_INACTIVE = 2
			}

			internal enum GLYPH_STATEPARTS
			{
				GLPS_CLOSED = 1,
				GLPS_OPENED = 2
			}

			internal enum GROUPBOX_STATEPARTS
			{
				GBS_NORMAL = 1,
				GBS_DISABLED = 2
			}

			internal enum HEADERCLOSE_STATEPARTS
			{
				EBHC_NORMAL = 1,
				EBHC_HOT = 2,
				EBHC_PRESSED = 3
			}

			internal enum HEADERITEM_STATEPARTS
			{
				HIS_NORMAL = 1,
				HIS_HOT = 2,
				HIS_PRESSED = 3
			}

			internal enum HEADERPIN_STATEPARTS
			{
				EBHP_NORMAL = 1,
				EBHP_HOT = 2,
				EBHP_PRESSED = 3,
				EBHP_SELECTEDNORMAL = 4,
				EBHP_SELECTEDHOT = 5,
				EBHP_SELECTEDPRESSED = 6
			}

			internal enum HEADERSORTARROW_STATEPARTS
			{
				HSAS_SORTEDUP = 1,
				HSAS_SORTEDDOWN = 2
			}

			internal enum HEADER_CLASSPARTS
			{
				HP_HEADERITEM = 1,
				HP_HEADERITEMLEFT = 2,
				HP_HEADERITEMRIGHT = 3,
				HP_HEADERSORTARROW = 4
			}

			internal enum IEBARMENU_STATEPARTS
			{
				EBM_NORMAL = 1,
				EBM_HOT = 2,
				EBM_PRESSED = 3
			}

			internal enum MENU_CLASSPARTS
			{
				MP_MENUITEM = 1,
				MP_MENUDROPDOWN = 2,
				MP_MENUBARITEM = 3,
				MP_MENUBARDROPDOWN = 4,
				MP_CHEVRON = 5,
				MP_SEPARATOR = 6
			}

			internal enum MENU_STATEPARTS
			{
				MS_NORMAL = 1,
				MS_SELECTED = 2,
				MS_DEMOTED = 3
			}

			internal enum NORMALGROUPCOLLAPSE_STATEPARTS
			{
				EBNGC_NORMAL = 1,
				EBNGC_HOT = 2,
				EBNGC_PRESSED = 3
			}

			internal enum NORMALGROUPEXPAND_STATEPARTS
			{
				EBNGE_NORMAL = 1,
				EBNGE_HOT = 2,
				EBNGE_PRESSED = 3
			}

			internal enum PAGE_CLASSPARTS
			{
				PGRP_UP = 1,
				PGRP_DOWN = 2,
				PGRP_UPHORZ = 3,
				PGRP_DOWNHORZ = 4
			}

			internal enum PROGRESS_CLASSPARTS
			{
				PP_BAR = 1,
				PP_BARVERT = 2,
				PP_CHUNK = 3,
				PP_CHUNKVERT = 4
			}

			internal enum PUSHBUTTON_STATEPARTS
			{
				PBS_NORMAL = 1,
				PBS_HOT = 2,
				PBS_PRESSED = 3,
				PBS_DISABLED = 4,
				PBS_DEFAULTED = 5
			}

			internal enum RADIOBUTTON_STATEPARTS
			{
				RBS_UNCHECKEDNORMAL = 1,
				RBS_UNCHECKEDHOT = 2,
				RBS_UNCHECKEDPRESSED = 3,
				RBS_UNCHECKEDDISABLED = 4,
				RBS_CHECKEDNORMAL = 5,
				RBS_CHECKEDHOT = 6,
				RBS_CHECKEDPRESSED = 7,
				RBS_CHECKEDDISABLED = 8
			}

			internal enum REBAR_CLASSPARTS
			{
				RP_GRIPPER = 1,
				RP_GRIPPERVERT = 2,
				RP_BAND = 3,
				RP_CHEVRON = 4,
				RP_CHEVRONVERT = 5
			}

			internal enum SCROLLBAR_CLASSPARTS
			{
				SBP_ARROWBTN = 1,
				SBP_THUMBBTNHORZ = 2,
				SBP_THUMBBTNVERT = 3,
				SBP_LOWERTRACKHORZ = 4,
				SBP_UPPERTRACKHORZ = 5,
				SBP_LOWERTRACKVERT = 6,
				SBP_UPPERTRACKVERT = 7,
				SBP_GRIPPERHORZ = 8,
				SBP_GRIPPERVERT = 9,
				SBP_SIZEBOX = 10
			}

			internal enum SCROLLBAR_STATEPARTS
			{
				SCRBS_NORMAL = 1,
				SCRBS_HOT = 2,
				SCRBS_PRESSED = 3,
				SCRBS_DISABLED = 4
			}

			internal enum SIZEBOX_STATEPARTS
			{
				SZB_RIGHTALIGN = 1,
				SZB_LEFTALIGN = 2
			}

			internal enum SPECIALGROUPCOLLAPSE_STATEPARTS
			{
				EBSGC_NORMAL = 1,
				EBSGC_HOT = 2,
				EBSGC_PRESSED = 3
			}

			internal enum SPECIALGROUPEXPAND_STATEPARTS
			{
				EBSGE_NORMAL = 1,
				EBSGE_HOT = 2,
				EBSGE_PRESSED = 3
			}

			internal enum SPIN_CLASSPARTS
			{
				SPNP_UP = 1,
				SPNP_DOWN = 2,
				SPNP_UPHORZ = 3,
				SPNP_DOWNHORZ = 4
			}

			internal enum STATUS_CLASSPARTS
			{
				/// <summary>
				/// This is the only part enum here that starts at zero rather than one.
				/// </summary>
				SP_BACKGROUND = 0,
				SP_PANE = 1,
				SP_GRIPPERPANE = 2,
				SP_GRIPPER = 3
			}

			internal enum TABITEM_STATEPARTS
			{
				TIS_NORMAL = 1,
				TIS_HOT = 2,
				TIS_SELECTED = 3,
				TIS_DISABLED = 4,
				TIS_FOCUSED = 5
			}

			internal enum TAB_CLASSPARTS
			{
				TABP_TABITEM = 1,
				TABP_TABITEMLEFTEDGE = 2,
				TABP_TABITEMRIGHTEDGE = 3,
				TABP_TABITEMBOTHEDGE = 4,
				TABP_TOPTABITEM = 5,
				TABP_TOPTABITEMLEFTEDGE = 6,
				TABP_TOPTABITEMRIGHTEDGE = 7,
				TABP_TOPTABITEMBOTHEDGE = 8,
				TABP_PANE = 9,
				TABP_BODY = 10 
			}

			internal enum TOOLBAR_CLASSPARTS
			{
				TP_BUTTON = 1,
				TP_DROPDOWNBUTTON = 2,
				TP_SPLITBUTTON = 3,
				TP_SPLITBUTTONDROPDOWN = 4,
				TP_SEPARATOR = 5,
				TP_SEPARATORVERT = 6
			}

			internal enum TOOLBAR_STATEPARTS
			{
				TS_NORMAL = 1,
				TS_HOT = 2,
				TS_PRESSED = 3,
				TS_DISABLED = 4,
				TS_CHECKED = 5,
				TS_HOTCHECKED = 6
			}

			internal enum TOOLTIP_CLASSPARTS
			{
				TTP_STANDARD = 1,
				TTP_STANDARDTITLE = 2,
				TTP_BALLOON = 3,
				TTP_BALLOONTITLE = 4,
				TTP_CLOSE = 5
			}

			internal enum TREEVIEW_CLASSPARTS
			{
				TVP_TREEITEM = 1,
				TVP_GLYPH = 2,
				TVP_BRANCH = 3
			}



			/// <summary>
			/// DrawText-style format flags passed as dwTextFlags to DrawThemeText; they can be ORed
			/// together.
			/// </summary>
			[Flags()]
			internal enum TextFlags
			{
				DT_BOTTOM		= 0x00000008,
				DT_CALCRECT		= 0x00000400,
				DT_CENTER		= 0x00000001,
				DT_EDITCONTROL		= 0x00002000,
				DT_END_ELLIPSIS		= 0x00008000,
				DT_EXPANDTABS		= 0x00000040,
				DT_EXTERNALLEADING	= 0x00000200,
				DT_HIDEPREFIX		= 0x00100000,
				/// <summary>
				/// DT_LEFT and DT_TOP are zero, so they are the alignment used when no horizontal
				/// or vertical flag is set, and a bit test against them can never detect them.
				/// </summary>
				DT_LEFT			= 0x00000000,
				DT_MODIFYSTRING		= 0x00010000,
				DT_NOCLIP		= 0x00000100,
				DT_NOFULLWIDTHCHARBREAK	= 0x00080000,
				DT_NOPREFIX		= 0x00000800,
				DT_PATH_ELLIPSIS	= 0x00004000,
				DT_PREFIXONLY		= 0x00200000,
				DT_RIGHT		= 0x00000002,
				DT_RTLREADING		= 0x00020000,
				DT_SINGLELINE		= 0x00000020,
				DT_TABSTOP		= 0x00000080,
				DT_TOP			= 0x00000000,
				DT_VCENTER		= 0x00000004,
				DT_WORDBREAK		= 0x00000010,
				DT_WORD_ELLIPSIS	= 0x00040000,
			}

			internal enum ThemeSize
			{
				TS_MIN = 0,		// minimum size
				TS_TRUE = 1,	// size without stretching
				TS_DRAW = 2		// size that theme mgr will use to draw part
			}

			internal enum UP_STATEPARTS
			{
				UPS_NORMAL = 1,
				UPS_HOT = 2,
				UPS_PRESSED = 3,
				UPS_DISABLED = 4
			}

			internal enum WINDOW_CLASSPARTS
			{
				WP_CAPTION = 1,
				WP_SMALLCAPTION = 2,
				WP_MINCAPTION = 3,
				WP_SMALLMINCAPTION = 4,
				WP_MAXCAPTION = 5,
				WP_SMALLMAXCAPTION = 6,
				WP_FRAMELEFT = 7,
				WP_FRAMERIGHT = 8,
				WP_FRAMEBOTTOM = 9,
				WP_SMALLFRAMELEFT = 10,
				WP_SMALLFRAMERIGHT = 11,
				WP_SMALLFRAMEBOTTOM = 12,
				WP_SYSBUTTON = 13,
				WP_MDISYSBUTTON = 14,
				WP_MINBUTTON = 15,
				WP_MDIMINBUTTON = 16,
				WP_MAXBUTTON = 17,
				WP_CLOSEBUTTON = 18,
				WP_SMALLCLOSEBUTTON = 19,
				WP_MDICLOSEBUTTON = 20,
				WP_RESTOREBUTTON = 21,
				WP_MDIRESTOREBUTTON = 22,
				WP_HELPBUTTON = 23,
				WP_MDIHELPBUTTON = 24,
				WP_HORZSCROLL = 25,
				WP_HORZTHUMB = 26,
				WP_VERTSCROLL = 27,
				WP_VERTTHUMB = 28,
				WP_DIALOG = 29,
				WP_CAPTIONSIZINGTEMPLATE = 30,
				WP_SMALLCAPTIONSIZINGTEMPLATE = 31,
				WP_FRAMELEFTSIZINGTEMPLATE = 32,
				WP_SMALLFRAMELEFTSIZINGTEMPLATE = 33,
				WP_FRAMERIGHTSIZINGTEMPLATE = 34,
				WP_SMALLFRAMERIGHTSIZINGTEMPLATE = 35,
				WP_FRAMEBOTTOMSIZINGTEMPLATE = 36,
				WP_SMALLFRAMEBOTTOMSIZINGTEMPLATE = 37
			}


			// Structures
			internal struct RECT
			{
				/// <summary>
				/// Laid out like the Win32 RECT, with right and bottom stored as edge coordinates,
				/// not as width and height.
				/// </summary>
				public int left;
				public int top;
				public int right;
				public int bottom;

				internal RECT(int left, int top, int right, int bottom)
				{
					this.left = left;
					this.top = top;
					this.right = right;
					this.bottom = bottom;
				}

				/// <summary>
				/// Converts from a Rectangle's edges, for example Rectangle(10, 20, 30, 40) gives
				/// left 10, top 20, right 40 and bottom 60.
				/// </summary>
				internal RECT(Rectangle rectangle)
				{
					left = rectangle.Left;
					top = rectangle.Top;
					right = rectangle.Right;
					bottom = rectangle.Bottom;
				}
			}

			/// <summary>
			/// Out parameter of GetThemePartSize, filled with the part's width and height in
			/// pixels.
			/// </summary>
			internal struct SIZE
			{
				public int Width;
				public int Height;
			}

			// Methods
			[DllImport("uxtheme.dll", SetLastError = true)]
				internal static extern int IsAppThemed();

			[DllImport("uxtheme.dll")]
			internal static extern void EnableTheming(short enable);

			[DllImport("uxtheme.dll", SetLastError = true)]
				internal static extern int IsThemeActive();

			/// <summary>
			/// Takes a window handle and a theme class-list string such as one of the *_CLASS
			/// constants below, and returns a theme handle that the other calls take as hTheme;
			/// zero means no theme data was opened.
			/// </summary>
			[DllImport("uxtheme.dll", SetLastError = true)]
				internal static extern int OpenThemeData(IntPtr handle,
				[In][MarshalAs(UnmanagedType.LPWStr)] string psxClassList);

			[DllImport("uxtheme.dll")]
				internal static extern void CloseThemeData(int hTheme);

			/// <summary>
			/// This overload passes an explicit clip rectangle by reference.
			/// </summary>
			[DllImport("uxtheme.dll")]
				internal static extern void DrawThemeBackground(int hTheme, IntPtr hdc, int partId,
				int stateId, ref RECT rect, ref RECT clipRect);

			/// <summary>
			/// This overload takes the clip rectangle as a pointer so IntPtr.Zero can be passed for
			/// no clipping.
			/// </summary>
			[DllImport("uxtheme.dll")]
				internal static extern int DrawThemeBackground(int hTheme, IntPtr hdc, int partId,
				int stateId, ref RECT rect, IntPtr pClipRef);

			[DllImport("uxtheme.dll", SetLastError = true)]
				internal static extern int	IsThemePartDefined(int hTheme, int partId, int stateId);

			/// <summary>
			/// Returns the application's STAP_* bits described by AppPropertyParts.
			/// </summary>
			[DllImport("uxtheme.dll", SetLastError = true)]
				internal static extern int GetThemeAppProperties();

			[DllImport("uxtheme.dll", SetLastError = true)]
				internal static extern void SetThemeAppProperties(int dwFlags);

			[DllImport("uxtheme.dll")]
			internal static extern void GetThemeBackgroundContentRect(int hTheme,
				IntPtr hdc,
				int partId,
				int stateId,
				ref RECT pBoundingRect,
				ref RECT pContentRect);

			[DllImport("uxtheme.dll")]
			internal static extern void GetThemeBackgroundExtent(int hTheme,
				IntPtr hdc,
				int partId,
				int stateId,
				ref RECT pBoundingRect,
				ref RECT pContentRect);

					
			[DllImport("uxtheme.dll")]
			internal static extern void DrawThemeText(int hTheme,
				IntPtr hdc,
				int partId,
				int stateId,
				[MarshalAs(UnmanagedType.LPWStr)] string pszText,
				int characterCount,
				int dwTextFlags,
				int dwTextFlags2,
				ref RECT pRect);

			[DllImport("uxtheme.dll")]
			internal static extern void DrawThemeEdge(int hTheme,
				IntPtr hdc,
				int partId,
				int stateId,
				ref RECT pDestRect,
				uint uEdge,
				uint uFlags,
				ref RECT pContentRect);

			/// <summary>
			/// pRect is a pointer so IntPtr.Zero can be passed when no destination rectangle is
			/// supplied.
			/// </summary>
			[DllImport("uxtheme.dll")]
			internal static extern void GetThemePartSize(int hTheme,
				IntPtr hdc,
				int partId,
				int stateId,
				IntPtr pRect,
				ThemeSize eSize,
				ref SIZE pSize);

			[DllImport("uxtheme.dll")]
			internal static extern void GetThemeColor(int hTheme,
				int partId,
				int stateId,
				int propertyType,
				ref int colorRef);

			/// <summary>
			/// Used with SW_SHOWNA, which shows a window without activating it.
			/// </summary>
			[DllImport("user32.dll", SetLastError = true)]
				internal static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

			[DllImport("uxtheme.dll")]
				internal static extern int GetThemeSysColor(int hTheme, int iColorID);


			/// <summary>
			/// Fills the caller's buffers with the theme file name, color scheme and size name;
			/// each max argument is that buffer's capacity in characters, and a null buffer with a
			/// zero count skips that value.
			/// </summary>
			[DllImport("uxtheme.dll", CharSet=CharSet.Unicode)]
			internal static extern void GetCurrentThemeName(System.Text.StringBuilder sbThemeFileName, 
				int maxNameChars, 
				System.Text.StringBuilder sbColorScheme, 
				int maxColorChars,
				System.Text.StringBuilder sbSizeName, 
				int maxSizeChars);
			
			// Control Constants
			internal const int SW_SHOWNA		= 8;
			/// <summary>
			/// Theme class names for the psxClassList argument of OpenThemeData.
			/// </summary>
			internal const string WINDOW_CLASS = "WINDOW";
			internal const string BUTTON_CLASS = "BUTTON";
			internal const string REBAR_CLASS = "REBAR";
			internal const string STATUS_CLASS = "STATUS";
			internal const string LISTVIEW_CLASS = "LISTVIEW";
			internal const string HEADER_CLASS = "HEADER";
			internal const string PROGRESS_CLASS = "PROGRESS";
			internal const string TAB_CLASS = "TAB";
			internal const string TRACKBAR_CLASS = "TRACKBAR";
			internal const string TOOLTIP_CLASS = "TOOLTIP";
			internal const string TREEVIEW_CLASS = "TREEVIEW";
			internal const string SPIN_CLASS = "SPIN";
			internal const string SCROLLBAR_CLASS = "SCROLLBAR";
			internal const string EDIT_CLASS = "EDIT";
			internal const string COMBOBOX_CLASS = "COMBOBOX";
			internal const string TASKBAR_CLASS = "TASKBAR";
			internal const string TASKBAND_CLASS = "TASKBAND";
			internal const string STARTPANEL_CLASS = "STARTPANEL";
			internal const string EXPLORERBAR_CLASS = "EXPLORERBAR";
			internal const string PAGE_CLASS = "PAGE";
			internal const string TOOLBAR_CLASS = "TOOLBAR";

		}
		#endregion //NativeWindowMethods	
	
		#region Member Variables

		/// <summary>
		/// False when the OS check fails, or when the static constructor or InitializeThemeSupport
		/// throws; the public accessors return false in that case even if the flags below were set.
		/// </summary>
		private static bool	themesSupported;
		/// <summary>
		/// appThemed and activeTheme are read once during initialization and again on every
		/// theme-change message, never on each property read.
		/// </summary>
		private static bool	appThemed;
		private static bool	activeTheme;
		/// <summary>
		/// Kept so OnApplicationExit can remove exactly the delegate that was added.
		/// </summary>
		private static EventHandler applicationExitHandler = null;
		/// <summary>
		/// Declared as Form, so the ThemeChanged event is reached by casting back to
		/// ThemeManagerForm.
		/// </summary>
		private static Form themeManagerForm = null;
		private static EventHandler	themeChangedHandler = null;
		/// <summary>
		/// Shared renderer instances, each created on the first read of its public property and
		/// kept until the process ends; ResetThemeHandles skips the ones still null.
		/// </summary>
		private static ThemedComboBox combobox		= null;
		private static ThemedScrollBar scrollbar	= null;
		private static ThemedButton button			= null;
		private static ThemedSpinButton spinButton	= null;
		private static ThemedTreeView treeview		= null;
		private static ThemedHeader header			= null;
		private static ThemedProgress progress		= null;
		private static ThemedWindow	window			= null;
		private static ThemedRebar rebar			= null;
		private static ThemedStatusBar statusBar	= null;
		private static ThemedTab tab				= null;
		private static ThemedPage page				= null;
		private static ThemedExplorer explorer		= null;
		private static ThemedEdit edit				= null;
		private static ThemedToolbar toolbar		= null;
		#endregion // Member Variables

		#region Constants

        /// <summary>
        /// Color scheme names in the form returned by CurrentThemeName, which gives the scheme part
        /// of GetCurrentThemeName rather than the theme file name.
        /// </summary>
        internal const string SilverColorScheme = "Metallic";
        internal const string GreenColorScheme = "HomeStead";
        internal const string BlueColorScheme = "NormalColor";

		#endregion // Constants

		#region Initialization

		/// <summary>
		/// Does nothing unless the OS check passed; it is called from the static constructor while
		/// the unmanaged-code assert is in effect, because every step here calls native code.
		/// </summary>
		private static void InitializeThemeSupport()
		{
			if (themesSupported)
			{
				// uxtheme returns a nonzero int for true, so each result is compared with zero.
				appThemed		= 0 != XPThemes.NativeWindowMethods.IsAppThemed();
				activeTheme		= 0 != XPThemes.NativeWindowMethods.IsThemeActive();
				// Hooked before the form is created, so the exit cleanup is registered even if
				// form creation then fails.
				applicationExitHandler = new EventHandler(OnApplicationExit);
				Application.ApplicationExit += applicationExitHandler;
				// Create the manager window. It simply hides itself,
				// so don't let the fact that it's visible throw you.
				try
				{
					themeManagerForm = new ThemeManagerForm();
					themeChangedHandler = new EventHandler(OnThemeChangeMessage);
					((ThemeManagerForm)themeManagerForm).ThemeChanged +=themeChangedHandler;
				
					// Reading Handle forces the native window to be created, and SW_SHOWNA shows
					// it without taking activation; Visible is then set back to false.
					NativeWindowMethods.ShowWindow(themeManagerForm.Handle, NativeWindowMethods.SW_SHOWNA);
					themeManagerForm.Visible = false;
				}
				catch (Exception)
				{
					// A failure to create or show the form disables all theme support, even though
					// the flags above have already been read.
					themesSupported = false;
				}
			}
		}

	

		

		#endregion // Initialization

		#region Public Interface

		#region Static

		/// <summary>
		/// Runs the OS check and then initialization, so ThemesSupported ends up false if either
		/// the check fails or anything in setup throws.
		/// </summary>
		static XPThemes()
		{
			// See if OS supports theming
			XPThemes.themesSupported = XPThemes.CanOSSupportThemes();

			if (XPThemes.themesSupported)
			{
				try
				{
					// Run the permission assert within a try/catch so
					// if the code is not fully trusted we can disable themes instead of 
					// throwing a security exception.
					SecurityPermission sp = new SecurityPermission(SecurityPermissionFlag.UnmanagedCode); 
					// Asserting UnmanagedCode lets the native calls in InitializeThemeSupport
					// proceed for callers that lack that permission; the assert itself throws when
					// this code is not granted it, which lands in the catch below.
					sp.Assert();
					XPThemes.InitializeThemeSupport();
					CodeAccessPermission.RevertAssert();
				}
				catch
				{
					// Any exception disables themes instead of escaping, because an exception from
					// a static constructor would make every later use of this class fail with a
					// type-initialization error.
					XPThemes.themesSupported = false;
				}
			}
		}

		// Determines whether the OS supports theming
		private static bool CanOSSupportThemes()
		{
			// Requires an NT platform with version 5.1 or later; for example 5.0 gives false, 5.1
			// gives true and 6.0 gives true through the major-version test.
			OperatingSystem os = Environment.OSVersion;

			return  os.Platform == PlatformID.Win32NT &&
				(	os.Version.Major > 5 ||
				 os.Version.Major == 5 && os.Version.Minor >= 1);
		}


		#endregion // Static

		#region ThemeChanged
		/// <summary>
		/// Occurs when the operating system theme changes.
		/// </summary>
		public static event EventHandler ThemeChanged;
		#endregion // ThemeChanged

		#region ThemesSupported
		/// <summary>
		/// Gets a value indicating whether the operating system supports themes.
		/// </summary>
		public static bool ThemesSupported
		{
			get{ return XPThemes.themesSupported; }
		}
		#endregion // Supported

		#region IsAppThemed
		/// <summary>
		/// Gets a value indicating whether an application has enabled the use of the current Windows theme for eligible controls.
		/// </summary>
		public static bool IsAppThemed
		{
			get
			{
				// Gated on ThemesSupported because appThemed may have been set before a later
				// setup failure cleared support.
				return ThemesSupported ? XPThemes.appThemed : false;
			}
		}
		#endregion // IsAppThemed

		#region IsThemeActive
		/// <summary>
		/// Gets a value indicating whether the user has enabled a themed visual style in the operating system.
		/// </summary>
		public static bool IsThemeActive
		{
			get
			{
				return ThemesSupported ? XPThemes.activeTheme : false;
			}
		}
		#endregion // IsThemeActive

		#region IsAppThemeActive

		/// <summary>
		/// True only when the user has a visual style active and the application also has theming
		/// enabled.
		/// </summary>
		public static bool IsAppThemeActive
		{
			get { return IsAppThemed && IsThemeActive; }
		}

		#endregion // IsAppThemeActive

		#region NonClientAreaThemed
		/// <summary>
		/// Gets a value indicating whether non-client areas of windows owned by
		/// the application use the current theme.
		/// </summary>
		public static bool NonClientAreaThemed
		{
			get
			{
				// GetAppThemeProperty already returns false when themes are unsupported, so this
				// outer check gives the same result as calling it directly.
				return ThemesSupported ? XPThemes.GetAppThemeProperty(NativeWindowMethods.AppPropertyParts.STAP_ALLOW_NONCLIENT) : false;
			}
		}
		#endregion // NonClientAreaThemed

		#region AppControlsThemeThemed
		/// <summary>
		/// Gets a value indicating whether controls owned by the application use the current theme.
		/// </summary>
		public static bool AppControlsThemeThemed
		{
			get
			{
				// Needs no ThemesSupported check of its own, since GetAppThemeProperty returns
				// false when support is off.
				return XPThemes.GetAppThemeProperty(NativeWindowMethods.AppPropertyParts.STAP_ALLOW_CONTROLS);
			}
		}
		#endregion // AppControlsThemeThemed
	
		#region AppWebContentThemed
		/// <summary>
		/// Specifies whether a client application is to allow the use of the current theme for window
		/// content, which is controlled by WebView technology.
		/// </summary>
		public static bool AppWebContentThemed
		{
			get
			{
				return XPThemes.GetAppThemeProperty(NativeWindowMethods.AppPropertyParts.STAP_ALLOW_WEBCONTENT);
			}
		}
		#endregion // AppWebContentThemed

		#region ThemedComboBox

		/// <summary>
		/// Gets a themed ComboBox instance for rendering comboboxes and their dropdown buttons.
		/// </summary>
		public static ThemedComboBox ComboBox
		{
			get
			{
				// Lazy creation: the first read constructs the renderer and every later read
				// returns the same instance; the properties below follow the same pattern.
				if (XPThemes.combobox == null)
				{
					XPThemes.combobox = new Infragistics.Win.ThemedComboBox();
				}
				return XPThemes.combobox;
			}
		}
		#endregion // ThemedComboBox

		#region ThemedScrollBar
		/// <summary>
		/// Gets a themed ScrollBar instance for rendering scrollbars.
		/// </summary>
		public static ThemedScrollBar ScrollBar
		{
			get
			{
				if (XPThemes.scrollbar == null)
				{
					XPThemes.scrollbar = new Infragistics.Win.ThemedScrollBar();
				}
				return XPThemes.scrollbar;
			}
		}
		#endregion // ThemedScrollBar

		#region ThemedButton

		/// <summary>
		/// Gets a themed Button instance for rendering buttons.
		/// </summary>
		public static ThemedButton Button
		{
			get
			{
				if (XPThemes.button == null)
				{
					XPThemes.button = new Infragistics.Win.ThemedButton();
				}
				return XPThemes.button;
			}
		}
		#endregion // ThemedButton

		#region ThemedSpinButton
		/// <summary>
		/// Gets a themed Spin instance for rendering spin buttons.
		/// </summary>
		public static ThemedSpinButton SpinButton
		{
			get
			{
				if (XPThemes.spinButton == null)
				{
					XPThemes.spinButton = new Infragistics.Win.ThemedSpinButton();
				}
				return XPThemes.spinButton;
			}
		}
		#endregion // ThemedSpinButton

		#region ThemedTreeView

		/// <summary>
		/// Gets a themed TreeView instance for rendering TreeViews.
		/// </summary>
		public static ThemedTreeView TreeView
		{
			get
			{
				if (XPThemes.treeview == null)
				{
					XPThemes.treeview = new Infragistics.Win.ThemedTreeView();
				}
				return XPThemes.treeview;
			}
		}
		#endregion // ThemedTreeView

		#region ThemedHeader
		/// <summary>
		/// Gets a themed Header instance for rendering Header controls.
		/// </summary>
		public static ThemedHeader Header
		{
			get
			{
				if (XPThemes.header == null)
				{
					XPThemes.header = new Infragistics.Win.ThemedHeader();
				}
				return XPThemes.header;
			}
		}
		#endregion // ThemedHeader

		#region ThemedProgress
		/// <summary>
		/// Gets a themed Progress instance for rendering progress bars.
		/// </summary>
		public static ThemedProgress ProgressBar
		{
			get
			{
				if (XPThemes.progress == null)
				{
					XPThemes.progress = new Infragistics.Win.ThemedProgress();
				}
				return XPThemes.progress;
			}
		}
		#endregion // ThemedProgress

		#region ThemedWindow

		/// <summary>
		/// Gets a themed window instance for rendering windows, caption bars, and borders.
		/// </summary>
		public static ThemedWindow Window
		{
			get
			{
				if (XPThemes.window == null)
				{
					XPThemes.window = new Infragistics.Win.ThemedWindow();
				}
				return XPThemes.window;
			}
		}
		#endregion // ThemedWindow

		#region ThemedRebar
		/// <summary>
		/// Gets a themed Rebar instance for rendering rebar controls and chevrons.
		/// </summary>
		public static ThemedRebar Rebar
		{
			get
			{
				if (XPThemes.rebar == null)
				{
					XPThemes.rebar = new Infragistics.Win.ThemedRebar();
				}
				return XPThemes.rebar;
			}
		}
		#endregion // ThemedRebar

		#region ThemedStatusBar
		/// <summary>
		/// Gets a themed status bar instance for rendering status bar panes.
		/// </summary>
		public static ThemedStatusBar StatusBar
		{
			get
			{
				if (XPThemes.statusBar == null)
				{
					XPThemes.statusBar = new Infragistics.Win.ThemedStatusBar();
				}
				return XPThemes.statusBar;
			}
		}
		#endregion // ThemedStatusBar

		#region ThemedTab
		/// <summary>
		/// Gets a themed Tab instance for rendering tabs and tab pages.
		/// </summary>
		public static ThemedTab Tab
		{
			get
			{
				if (XPThemes.tab == null)
				{
					XPThemes.tab = new Infragistics.Win.ThemedTab();
				}
				return XPThemes.tab;
			}
		}
		#endregion // ThemedTab

		#region ThemedPage
		/// <summary>
		/// Gets a themed Page instance for rendering page controls.
		/// </summary>
		public static ThemedPage Page
		{
			get
			{
				if (XPThemes.page == null)
				{
					XPThemes.page = new Infragistics.Win.ThemedPage();
				}
				return XPThemes.page;
			}
		}
		#endregion // ThemedPage

		#region ThemedExplorer
		/// <summary>
		/// Gets a themed Explorer instance for rendering Outlook Explorer Bars.
		/// </summary>
		public static ThemedExplorer Explorer
		{
			get
			{
				if (XPThemes.explorer == null)
				{
					XPThemes.explorer = new Infragistics.Win.ThemedExplorer();
				}
				return XPThemes.explorer;
			}
		}
		#endregion // ThemedExplorer

		#region ThemedEdit
		/// <summary>
		/// Gets a themed Edit instance for rendering edit controls.
		/// </summary>
		public static ThemedEdit Edit
		{
			get
			{
				if (XPThemes.edit == null)
				{
					XPThemes.edit = new Infragistics.Win.ThemedEdit();
				}
				return XPThemes.edit;
			}
		}
		#endregion // ThemedEdit

		#region ThemedToolbar
		/// <summary>
		/// Gets a themed Toolbar instance for rendering Toolbar controls.
		/// </summary>
		public static ThemedToolbar ToolBar
		{
			get
			{
				if (XPThemes.toolbar == null)
				{
					XPThemes.toolbar = new Infragistics.Win.ThemedToolbar();
				}
				return XPThemes.toolbar;
			}
		}
		#endregion // ThemedToolbar

		#endregion // Public Interface

		#region Private/Internal
		internal static string CurrentThemeName
		{
			get
			{
				// Returns null without any native call when no theme is active.
				if (!IsThemeActive)
					return null;

				SecurityPermission sp = new SecurityPermission(
					SecurityPermissionFlag.UnmanagedCode );  

                try
                {
                    // If either the assert or the demand throws, null is returned instead of the
                    // exception.
                    sp.Assert();
                    sp.Demand();
                }
                catch
                {
                    return null;
                }

				return CurrentThemeNameInternal;
            }
        }

        private static string CurrentThemeNameInternal
        {
            get
            {
                // The 255-character buffers are passed along with their Capacity, so the native
                // call knows how much it may write.
                System.Text.StringBuilder sbThemeFileName = new System.Text.StringBuilder(255);
                System.Text.StringBuilder sbColorScheme = new System.Text.StringBuilder(255);
                // The size-name buffer is passed as null with a zero count, so only the file name
                // and color scheme are requested.
                XPThemes.NativeWindowMethods.GetCurrentThemeName(sbThemeFileName, sbThemeFileName.Capacity, sbColorScheme, sbColorScheme.Capacity, null, 0);
                // Only the color scheme is returned, for example a value matching one of the color
                // scheme constants above; the theme file name is read and then discarded.
                return sbColorScheme.ToString();
            }
		}

		/// <summary>
		/// Maps element button state bits to a ButtonState for drawing: Inactive maps to Inactive,
		/// isFlat adds Flat, MouseDownAndOver adds Pushed, and either StateButtonDown or
		/// Indeterminate adds Checked. For example, MouseDownAndOver with StateButtonDown and
		/// isFlat false gives Pushed | Checked.
		/// </summary>
		internal static ButtonState ButtonStateFromElementButtonState(UIElementButtonState buttonState, bool isFlat)
		{
			ButtonState state = ButtonState.Normal;

            if ((buttonState & UIElementButtonState.Inactive) == UIElementButtonState.Inactive)
                state |= ButtonState.Inactive;

            if ( isFlat )
                state |= ButtonState.Flat;
			else
                state |= ButtonState.Normal;

            if ((buttonState & UIElementButtonState.MouseDownAndOver) == UIElementButtonState.MouseDownAndOver)
                state |= ButtonState.Pushed;

            // Indeterminate is only tested when StateButtonDown is clear, and both produce
            // Checked, so a mixed state is drawn the same as a checked one.
            if ((buttonState & UIElementButtonState.StateButtonDown) == UIElementButtonState.StateButtonDown)
                state |= ButtonState.Checked;
			else
				if ((buttonState & UIElementButtonState.Indeterminate) == UIElementButtonState.Indeterminate)
                    state |= ButtonState.Checked;

            return state;
		}

		/// <summary>
		/// Inverse mapping: Inactive to Inactive, Pushed to MouseDownAndOver, and Checked to
		/// StateButtonDown. Flat has no counterpart, and an element that started as Indeterminate
		/// comes back as StateButtonDown after a round trip.
		/// </summary>
		internal static UIElementButtonState ElementButtonStateFromButtonState(ButtonState buttonState)
		{
			UIElementButtonState state = UIElementButtonState.Normal;

			if ( ( buttonState & System.Windows.Forms.ButtonState.Inactive ) == System.Windows.Forms.ButtonState.Inactive )
				state |= UIElementButtonState.Inactive;

			if ( ( buttonState & System.Windows.Forms.ButtonState.Pushed ) == System.Windows.Forms.ButtonState.Pushed )
				state |= UIElementButtonState.MouseDownAndOver;

			if ( ( buttonState & System.Windows.Forms.ButtonState.Checked ) == System.Windows.Forms.ButtonState.Checked )
				state |= UIElementButtonState.StateButtonDown;

			return state;
		}

		private static void OnThemeChangeMessage(object sender, EventArgs e)
		{
			// The cached flags are refreshed first, so handlers of ThemeChanged already see the
			// new IsAppThemed and IsThemeActive values.
			XPThemes.appThemed = 0 != XPThemes.NativeWindowMethods.IsAppThemed();
			XPThemes.activeTheme = 0 != XPThemes.NativeWindowMethods.IsThemeActive();

			// Handles are reset before the event is raised, so anything that repaints in response
			// runs after each existing renderer's ResetThemeHandle.
			ResetThemeHandles();
			
			// Raised with a null sender because the event is static.
			if (ThemeChanged != null)
				ThemeChanged(null, e);
		}

		/// <summary>
		/// Calls ResetThemeHandle on each renderer that has been created; renderers never accessed
		/// are still null and are skipped.
		/// </summary>
		private static void ResetThemeHandles()
		{
			if ( null != XPThemes.combobox )
				XPThemes.combobox.ResetThemeHandle();

			if ( null != XPThemes.scrollbar )
				XPThemes.scrollbar.ResetThemeHandle();

			if ( null != XPThemes.button )
				XPThemes.button.ResetThemeHandle();

			if ( null != XPThemes.spinButton )
				XPThemes.spinButton.ResetThemeHandle();

			if ( null != XPThemes.treeview )
				XPThemes.treeview.ResetThemeHandle();

			if ( null != XPThemes.header )
				XPThemes.header.ResetThemeHandle();

			if ( null != XPThemes.progress )
				XPThemes.progress.ResetThemeHandle();

			if ( null != XPThemes.window )
				XPThemes.window.ResetThemeHandle();

			if ( null != XPThemes.rebar )
				XPThemes.rebar.ResetThemeHandle();

			if ( null != XPThemes.statusBar )
				XPThemes.statusBar.ResetThemeHandle();

			if ( null != XPThemes.tab )
				XPThemes.tab.ResetThemeHandle();

			if ( null != XPThemes.page )
				XPThemes.page.ResetThemeHandle();

			if ( null != XPThemes.explorer )
				XPThemes.explorer.ResetThemeHandle();

			if ( null != XPThemes.edit )
				XPThemes.edit.ResetThemeHandle();

			if ( null != XPThemes.toolbar )
				XPThemes.toolbar.ResetThemeHandle();
		}

		private static void OnApplicationExit(object sender, EventArgs e)
		{
			// Removed first so this handler runs at most once even if ApplicationExit is raised
			// again.
			Application.ApplicationExit -= applicationExitHandler;

			ResetThemeHandles();

			if (themeManagerForm != null)
			{
				((ThemeManagerForm)themeManagerForm).ThemeChanged -= themeChangedHandler;
				// The ThemeChanged handler is detached before Close, so no theme-change work can
				// run on the closing form; the field itself keeps its reference.
				themeManagerForm.Close();
			}
		}


		/// <summary>
		/// Reads the application theme flags and reports whether every bit of part is set; it
		/// returns false when themes are unsupported or the native call throws.
		/// </summary>
		private static bool GetAppThemeProperty(NativeWindowMethods.AppPropertyParts part)
		{
			if (!ThemesSupported)
				return false;
			try
			{
				SecurityPermission sp = new SecurityPermission(SecurityPermissionFlag.UnmanagedCode); 
				sp.Assert();

				int flags = NativeWindowMethods.GetThemeAppProperties();

				// For example, flags 3 (non-client plus controls) tested against
				// STAP_ALLOW_WEBCONTENT (4) gives 3 & 4 = 0, so false.
				return (flags & (int)part) == (int)part;
			}
			catch (Exception e)
			{
				// The exception is written to the shared diagnostics Trace at Info level and not
				// rethrown, so the caller just sees false.
				global::Act.Shared.Diagnostics.Trace.WriteLine(e, TraceCategory.Reporting, TraceLevel.Info);
			}
									   
			return false;
		}

		/// <summary>
		/// Read-modify-write of one application theme flag, leaving the other bits as they were; it
		/// does nothing when themes are unsupported.
		/// </summary>
		private static void SetAppThemeProperty(NativeWindowMethods.AppPropertyParts part, bool newValue) 
		{
			if (!ThemesSupported)
				return;
			try
			{
				SecurityPermission sp = new SecurityPermission(SecurityPermissionFlag.UnmanagedCode); 
				sp.Assert();
				
				NativeWindowMethods.AppPropertyParts currentFlags = 
					(NativeWindowMethods.AppPropertyParts)NativeWindowMethods.GetThemeAppProperties();
				
				bool currentValue = (currentFlags & part) == part;

				// Returns before any write when the bit already has the requested value.
				if ( currentValue == newValue ) 
					return;

				// For example, current flags 3 with part STAP_ALLOW_CONTROLS (2) and newValue
				// false gives 3 & ~2 = 1, so only STAP_ALLOW_NONCLIENT stays set.
				int flags = 
					newValue ? 
						(int)currentFlags | (int)part :
						(int)currentFlags & ~(int)part;
				
				// Writes the whole flag set back; a failure is traced in the catch below and not
				// reported to the caller.
				NativeWindowMethods.SetThemeAppProperties(flags);
			}
			catch (Exception e)
			{
				global::Act.Shared.Diagnostics.Trace.WriteLine(e, TraceCategory.Reporting, TraceLevel.Info);
			}
		}
		#endregion // Private/Internal
	}
}
