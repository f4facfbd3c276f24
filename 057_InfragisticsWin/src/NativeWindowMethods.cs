/*
 * Declares Win32 entry points in user32, gdi32, msimg32 and winmm, the message, flag and style
 * constants they take, and structs laid out to match the native ones. Most externs are called
 * directly, but several private ones are reached only through small internal forwarding wrappers.
 * MakeTopMost and the CreateDibSection pair assert the UnmanagedCode permission before the native
 * call, and fall back to a managed path or a zero handle when that fails. The style helpers read a
 * window's GWL_STYLE or GWL_EXSTYLE value, change some bits and write it back. The only fields are
 * constants and two static readonly handles, so nothing here changes at runtime.
 */
#region Using directives

using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using Act.Shared.Diagnostics;
using System.Security;

#endregion //Using directives

namespace Infragistics.Win
{
    #region NativeWindowMethods

    /// <summary>
    /// SuppressUnmanagedCodeSecurity replaces the runtime's full stack walk for unmanaged code with
    /// a link-time check on the immediate caller of each extern in this class. ComVisible(false)
    /// keeps the class out of COM type libraries.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [ComVisible(false)]
    internal class NativeWindowMethods
    {
        /// <summary>
        /// Pointer-sized forms of the Win32 BOOL values, for native arguments typed as IntPtr, such
        /// as a message's wParam or lParam (WM_SETREDRAW takes TRUE or FALSE in wParam).
        /// </summary>
        internal static readonly IntPtr TRUE = new IntPtr(1);
        internal static readonly IntPtr FALSE = IntPtr.Zero;

        /// <summary>
        /// GetDeviceCaps() actions 
        /// </summary>
        internal const int BITSPIXEL = 12;     // Number of bits per pixel 

        /// <summary>
        /// ShowWindow() Commands
        /// </summary>
        internal const int SW_SHOWNA = 8;          // Displays window in its current state
        /// <summary>
        /// Shows a window at its most recent size and position without activating it.
        /// </summary>
        internal const int SW_SHOWNOACTIVATE = 4;  

        /// <summary>
        /// SetWindowPos() Flags
        /// </summary>
        internal const int SWP_NOACTIVATE = 0x0010;   // Does not activate the window
        internal const int SWP_SHOWWINDOW = 0x0040;   // Displays the window
        /// <summary>
        /// Special hWndInsertAfter value for SetWindowPos; MakeTopMostAPI passes it, or
        /// HWND_NOTOPMOST, to move a window into or out of the topmost band.
        /// </summary>
        internal const int HWND_TOPMOST = -1;         
        /// <summary>
        /// SWP_NOSIZE and SWP_NOMOVE make SetWindowPos ignore its cx/cy and x/y arguments, so only
        /// z-order or visibility changes.
        /// </summary>
        internal const int SWP_NOSIZE = 0x0001;      
        internal const int SWP_NOMOVE = 0x0002;       
        /// <summary>
        /// Stops SetWindowPos from sending WM_WINDOWPOSCHANGING to the window.
        /// </summary>
        internal const int SWP_NOSENDCHANGING = 0x0400;

        /// <summary>
        /// Window messages
        /// </summary>
        internal const int WM_MOUSEMOVE = 0x0200;       
        internal const int WM_LBUTTONDOWN = 0x0201;     
        internal const int WM_LBUTTONUP	= 0x0202;
        internal const int WM_LBUTTONDBLCLK = 0x0203;   
        internal const int WM_RBUTTONDOWN = 0x0204;   
        internal const int WM_RBUTTONUP = 0x0205;       
        internal const int WM_RBUTTONDBLCLK = 0x0206;   
        internal const int WM_MBUTTONDOWN = 0x0207;     
        internal const int WM_MBUTTONUP	= 0x0208;
        internal const int WM_MBUTTONDBLCLK	= 0x0209;
        /// <summary>
        /// The WM_NC* button messages report presses on the non-client area (caption, border,
        /// scroll bars) instead of the client area.
        /// </summary>
        internal const int WM_NCLBUTTONDOWN = 0x00a1;	
        internal const int WM_NCRBUTTONDOWN	= 0x00a4;
        internal const int WM_NCMBUTTONDOWN	= 0x00a7;
        /// <summary>
        /// A wParam of FALSE stops a window from redrawing after changes, and TRUE lets it redraw
        /// again.
        /// </summary>
        internal const int WM_SETREDRAW	= 0x000B;
        internal const int WM_ACTIVATE	= 0x0006;
        internal const int WM_ACTIVATEAPP = 0x001c;
        internal const int WM_MDIACTIVATE = 0x0222;
        internal const int WM_MOUSEACTIVATE = 0x0021;   
        internal const int WM_HSCROLL = 0x0114;
        internal const int WM_VSCROLL = 0x0115;

        /// <summary>
        /// Active value options
        /// </summary>
        internal const int WA_INACTIVE = 0;
        internal const int WA_ACTIVE = 1;
        internal const int WA_CLICKACTIVE = 2;

        /// <summary>
        /// MouseActivate messages
        /// </summary>
        internal const int MA_ACTIVATE = 1;
        internal const int MA_ACTIVATEANDEAT = 2;
        internal const int MA_NOACTIVATE = 3;
        internal const int MA_NOACTIVATEANDEAT = 4;

        /// <summary>
        /// ScrollWindowEx() flags
        /// </summary>
        internal const int SW_SCROLLCHILDREN = 0x0001;  
        internal const int SW_INVALIDATE = 0x0002;
        internal const int SW_ERASE = 0x0004;
        internal const int SW_SMOOTHSCROLL = 0x0010;   

        /// <summary>
        /// SelectClipRgn return types
        /// </summary>
        internal const int NULLREGION = 0x0001;
        internal const int SIMPLEREGION = 0x0002;
        internal const int COMPLEXREGION = 0x0003;
        internal const int WM_NCHITTEST = 0x0084;   
        /// <summary>
        /// Returning this from WM_NCHITTEST passes the hit test to the window underneath in the
        /// same thread.
        /// </summary>
        internal const int HTTRANSPARENT = -1;      
        /// <summary>
        /// Relationship code for GetWindowApi; it returns the owner window, or zero when there is
        /// none.
        /// </summary>
        internal const int GW_OWNER = 4;              
        internal const int HWND_NOTOPMOST = -2;  
        /// <summary>
        /// Hook code telling a hook procedure it may process the message; a negative code must go
        /// straight to CallNextHookEx.
        /// </summary>
        internal const int HC_ACTION = 0;

        /// <summary>
        /// Hook codes
        /// </summary>
        internal const int HC_NOREMOVE = 0x0003;

        /// <summary>
        /// SetWindowsHookEx() type
        /// </summary>
        internal const int WH_KEYBOARD = 1;
        internal const int WH_GETMESSAGE = 3;
        internal const int WH_CALLWNDPROC = 4;
        internal const int WH_SYSMSGFILTER = 6;
        internal const int WH_MOUSE = 7;
        internal const int WH_FOREGROUNDIDLE = 11;

        /// <summary>
        /// Virtual keys
        /// </summary>
        internal const int VK_TAB = 0x09;
        internal const int VK_ESCAPE = 0x1B;
        internal const int VK_ENTER = 0x0D;
        /// <summary>
        /// Keyboard message numbers, kept next to the virtual key codes that arrive in their
        /// wParam.
        /// </summary>
        internal const int WM_KEYDOWN = 0x0100;
        internal const int WM_KEYUP = 0x0101;
        internal const int WM_CHAR = 0x0102;

        internal const int VK_SPACE = 0x20;

        /// <summary>
        /// LogFont constants
        /// </summary>
        internal const int LF_FACESIZE = 32;
        internal const int SYMBOL_CHARSET = 2;

        /// <summary>
        /// Context menu
        /// </summary>
        internal const int WM_CONTEXTMENU = 0x007B;

        /// <summary>
        /// Same bit as WindowStyleEx.WS_EX_TOPMOST, kept as a plain int for comparisons against
        /// GetWindowLong results.
        /// </summary>
        internal const int WS_EX_TOPMOST = 0x00000008;

        /// <summary>
        /// Same values as GetWindowLongEnum, kept as ints for the GetWindowLong overload that takes
        /// an int index.
        /// </summary>
        internal const int GWL_STYLE = -16;
        internal const int GWL_EXSTYLE = -20;
        internal const int GWL_HWNDPARENT = -8;

        /// <summary>
        /// GetDIBits constants
        /// </summary>
        private const int DIB_RGB_COLORS = 0;

        /// <summary>
        /// Get Min Max Info constants
        /// </summary>
        internal const int WM_GETMINMAXINFO = 0x0024;
        /// <summary>
        /// Same values as the WinMsg members of the same names.
        /// </summary>
        internal const int WM_ENTERMENULOOP = 0x0211;
        internal const int WM_EXITMENULOOP = 0x0212;
        /// <summary>
        /// Same value as RopCode.SRCCOPY, as a plain int for BitBlt's dwRop.
        /// </summary>
        internal const int SRCCOPY = 0x00CC0020;

        /// <summary>
        /// PlaySound constants
        /// </summary>
        internal const int SND_ALIAS = 0x010000;
        internal const int SND_FILENAME = 0x020000;
        /// <summary>
        /// This value sets two bits, 0x40000 and 0x4, so it is not a single bit like the other two.
        /// </summary>
        internal const int SND_RESOURCE = 0x00040004;

        /// <summary>
        /// RedrawWindow constants
        /// </summary>
        internal const int RDW_INVALIDATE = 0x0001;     
        internal const int RDW_INTERNALPAINT = 0x0002;
        internal const int RDW_ERASE = 0x0004;
        internal const int RDW_VALIDATE = 0x0008;
        internal const int RDW_NOINTERNALPAINT = 0x0010;
        internal const int RDW_NOERASE = 0x0020;
        internal const int RDW_NOCHILDREN = 0x0040;      
        internal const int RDW_ALLCHILDREN = 0x0080;    
        /// <summary>
        /// RDW_UPDATENOW sends WM_PAINT before RedrawWindow returns instead of waiting for the
        /// message loop. For example, RDW_INVALIDATE | RDW_ALLCHILDREN | RDW_UPDATENOW is 0x181.
        /// </summary>
        internal const int RDW_UPDATENOW = 0x0100;      
        internal const int RDW_ERASENOW = 0x0200;       
        internal const int RDW_FRAME = 0x0400;          
        internal const int RDW_NOFRAME = 0x0800;        

        #region Structures

        #region POINT
        /// <summary>
        /// Two 32-bit ints in order, matching the native POINT layout, so it can be passed by ref
        /// or embedded in other marshaled structs.
        /// </summary>
        internal struct POINT
        {
            internal Int32 X;
            internal Int32 Y;

            internal POINT(Int32 x, Int32 y)
            {
                this.X = x;
                this.Y = y;
            }
			
            /// <summary>
            /// Converts between this struct and System.Drawing.Point by copying X and Y.
            /// </summary>
            internal Point Point { get { return new Point(this.X, this.Y); } }
            internal static POINT FromPoint(Point point)
            {
                return new POINT( point.X, point.Y );
            }
        }
        #endregion // POINT

        #region RECT
        /// <summary>
        /// Stores edges rather than a size: right and bottom are coordinates, not width and height.
        /// </summary>
        internal struct RECT
        {
            public Int32 left;
            public Int32 top;
            public Int32 right;
            public Int32 bottom;

            public RECT(Int32 left, Int32 top, Int32 right, Int32 bottom)
            {
                this.left = left;
                this.top = top;
                this.right = right;
                this.bottom = bottom;
            }

            /// <summary>
            /// Turns the edges into a width and height. RECT(10, 20, 110, 70) becomes Rectangle(10,
            /// 20, 100, 50).
            /// </summary>
            public Rectangle Rect { get { return new Rectangle( this.left, this.top, this.right - this.left, this.bottom - this.top ); } }
            /// <summary>
            /// Inverse of Rect. FromXYWH(10, 20, 100, 50) gives left 10, top 20, right 110, bottom
            /// 70.
            /// </summary>
            public static RECT FromXYWH(Int32 x, Int32 y, Int32 width, Int32 height)
            {
                return new RECT(x, y, x + width, y + height);
            }
            public static RECT FromRectangle( Rectangle rect )
            {
                return new RECT( rect.Left, rect.Top, rect.Right, rect.Bottom );
            }
        }
        #endregion // RECT
		
        #region BITMAPINFO
        /// <summary>
        /// Explicit offsets reproduce the 40-byte BITMAPINFOHEADER (offsets 0–39), followed by a
        /// single four-byte colour entry at 40–43. The class is passed to GDI by pointer
        /// (LPStruct).
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        internal class BITMAPINFO
        {
            [FieldOffset(0)]  public Int32 bmiHeader_biSize;
            [FieldOffset(4)]  public Int32 bmiHeader_biWidth;
            [FieldOffset(8)]  public Int32 bmiHeader_biHeight;
            [FieldOffset(12)] public Int16 bmiHeader_biPlanes;
            /// <summary>
            /// biBitCount is 0 after construction; CreateDibSectionUnsafe relies on GetDIBits
            /// filling it and the other header fields.
            /// </summary>
            [FieldOffset(14)] public Int16 bmiHeader_biBitCount;
            [FieldOffset(16)] public Int32 bmiHeader_biCompression;
            [FieldOffset(20)] public Int32 bmiHeader_biSizeImage;
            [FieldOffset(24)] public Int32 bmiHeader_biXPelsPerMeter;
            [FieldOffset(28)] public Int32 bmiHeader_biYPelsPerMeter;
            [FieldOffset(32)] public Int32 bmiHeader_biClrUsed;
            [FieldOffset(36)] public Int32 bmiHeader_biClrImportant;
            [FieldOffset(40)] public byte  bmiColors_rgbBlue;
            [FieldOffset(41)] public byte  bmiColors_rgbGreen;
            [FieldOffset(42)] public byte  bmiColors_rgbRed;
            [FieldOffset(43)] public byte  bmiColors_rgbReserved;

            public BITMAPINFO()
            {
                // GDI reads biSize to tell which header version it is given, so it must be set
                // before the struct is handed to GetDIBits.
                this.bmiHeader_biSize = 40; // size of BITMAPINFOHEADER structure 
            }
        } // BITMAPINFO
        #endregion // BITMAPINFO

        #region WINDOWPOS
        /// <summary>
        /// Layout of the data an lParam points to for WM_WINDOWPOSCHANGING and WM_WINDOWPOSCHANGED.
        /// flags holds SWP_* bits.
        /// </summary>
        internal struct WINDOWPOS
        {
            internal IntPtr hwnd;
            internal IntPtr hWndInsertAfter;
            internal int x;
            internal int y;
            internal int cx;
            internal int cy;
            internal uint flags;
        }
        #endregion // WINDOWPOS

        #region NCCALCSIZE_PARAMS
        /// <summary>
        /// Models the lParam of WM_NCCALCSIZE when wParam is TRUE: the proposed window rectangle,
        /// the window before the move, and its client area before the move.
        /// </summary>
        internal struct NCCALCSIZE_PARAMS
        {
            internal RECT rectProposed;
            internal RECT rectBeforeMove;
            internal RECT rectClientBeforeMove;
            internal WINDOWPOS lpPos;
        }
        #endregion //NCCALCSIZE_PARAMS

        #region MSG
        /// <summary>
        /// Layout of a queued message as a WH_GETMESSAGE hook receives it through lParam.
        /// </summary>
        internal struct MSG
        {
            public IntPtr hwnd;
            public int message;
            public IntPtr wParam;
            public IntPtr lParam;
            public int time;
            public POINT pt;
        }
        #endregion //MSG

        #region MINMAXINFO
        /// <summary>
        /// Layout behind WM_GETMINMAXINFO's lParam. A handler can overwrite the maximized size and
        /// position and the minimum and maximum tracking sizes, and Windows uses the new values.
        /// </summary>
        internal struct MINMAXINFO
        {
            public POINT ptReserved;
            public POINT ptMaxSize;
            public POINT ptMaxPosition;
            public POINT ptMinTrackSize;
            public POINT ptMaxTrackSize;
        }
        #endregion // MINMAXINFO

        #region MOUSEHOOKSTRUCT
        /// <summary>
        /// Data a WH_MOUSE hook receives through lParam: cursor position in screen coordinates,
        /// target window and hit-test code.
        /// </summary>
        internal struct MOUSEHOOKSTRUCT 
        {
            public POINT pt;
            public IntPtr hwnd;
            public int hitTestCode;
            public IntPtr extraInfo;
        }
        #endregion // MOUSEHOOKSTRUCT

        #region CWPSTRUCT
        /// <summary>
        /// Data a WH_CALLWNDPROC hook receives through lParam. Field order (lParam, wParam,
        /// message, hwnd) follows the native struct and must not be rearranged.
        /// </summary>
        internal struct CWPSTRUCT
        {
            public IntPtr lParam;
            public IntPtr wParam;
            public int message;
            public IntPtr hwnd;
        }
        #endregion // CWPSTRUCT

        #region LOGFONT
        /// <summary>
        /// A sequential class, so it marshals by reference. The face name is copied inline as a
        /// fixed LF_FACESIZE-character buffer, not as a string pointer.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        internal class LOGFONT
        {
            public int lfHeight;
            public int lfWidth;
            public int lfEscapement;
            public int lfOrientation;
            public int lfWeight;
            public byte lfItalic;
            public byte lfUnderline;
            public byte lfStrikeOut;
            public byte lfCharSet;
            public byte lfOutPrecision;
            public byte lfClipPrecision;
            public byte lfQuality;
            public byte lfPitchAndFamily;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = LF_FACESIZE)]
            public string lfFaceName;

            /// <summary>
            /// The bool argument is ignored. This constructor zeroes every numeric field and gives
            /// the face name a non-null value of LF_FACESIZE spaces.
            /// </summary>
            public LOGFONT(bool dummy)
            {
                this.lfHeight = 0;
                this.lfWidth = 0;
                this.lfEscapement = 0;
                this.lfOrientation = 0;
                this.lfWeight = 0;
                this.lfItalic = 0;
                this.lfUnderline = 0;
                this.lfStrikeOut = 0;
                this.lfCharSet = 0;
                this.lfOutPrecision = 0;
                this.lfClipPrecision = 0;
                this.lfQuality = 0;
                this.lfPitchAndFamily = 0;
                this.lfFaceName = new string(' ', LF_FACESIZE);
            }
        }
        #endregion LOGFONT

        #endregion Structures

        #region HookProc
        /// <summary>
        /// Hook procedure callback.
        /// </summary>
        public delegate int HookProc(int ncode, IntPtr wParam, IntPtr lParam);
        #endregion //HookProc

        #region Methods

        #region AlphaBlend
        /// <summary>
        /// Displays a bitmap with transparent or semitransparent pixels.
        /// </summary>
        /// <param name="hDC">Handle of destination device context.</param>
        /// <param name="x">Destination x.</param>
        /// <param name="y">Destination y.</param>
        /// <param name="hSrcDC">Handle of source device context.</param>
        /// <returns></returns>
        [DllImport("msimg32", CharSet = System.Runtime.InteropServices.CharSet.Auto, ExactSpelling = true, EntryPoint = "AlphaBlend")]
        internal static extern bool AlphaBlend(IntPtr hDC, int x, int y, int nWidth, int nHeight, System.IntPtr hSrcDC, int xSrc, int ySrc, int nSrcWidth, int nSrcHeight, int blendfunction);
        #endregion //AlphaBlend

        #region BitBlt
        /// <summary>
        /// Transfers a block of pixels from the source to the destination device context.
        /// </summary>
        /// <param name="hDC">Handle of device context.</param>
        /// <param name="x">Destination x.</param>
        /// <param name="y">Destination y.</param>
        /// <param name="nHeight">The nheight.</param>
        /// <param name="nWidth">Width of the n.</param>
        /// <param name="hSrcDC">Handle of source device context.</param>
        /// <param name="xSrc">The XSRC.</param>
        /// <param name="ySrc">The ISRC.</param>
        /// <param name="dwRop">The dw rop.</param>
        /// <returns></returns>
        [DllImport("gdi32", CharSet = System.Runtime.InteropServices.CharSet.Auto, ExactSpelling = true, EntryPoint = "BitBlt")]
        internal static extern bool BitBlt(IntPtr hDC, int x, int y, int nWidth, int nHeight, IntPtr hSrcDC, int xSrc, int ySrc, int dwRop);
        #endregion //BitBlt

        #region CallNextHookEx
        /// <summary>
        /// Calls the next hook ex.
        /// </summary>
        /// <param name="hook">The hook.</param>
        /// <param name="nCode">The n code.</param>
        /// <param name="wParam">The w param.</param>
        /// <param name="lParam">The l param.</param>
        /// <returns></returns>
        [DllImport("user32", CharSet = System.Runtime.InteropServices.CharSet.Auto, ExactSpelling = true, EntryPoint = "CallNextHookEx")]
        public static extern int CallNextHookEx(IntPtr hook, int nCode, IntPtr wParam, IntPtr lParam);
        #endregion //CallNextHookEx

        #region CreateCompatibleBitmap
        /// <summary>
        /// Creates a bitmap compatible with the specified device context.
        /// </summary>
        /// <param name="hDC">The H DC.</param>
        /// <param name="nWidth">The width.</param>
        /// <param name="nHeight">Height of the n.</param>        
        /// <returns></returns>
        [DllImport("gdi32", CharSet = System.Runtime.InteropServices.CharSet.Auto, ExactSpelling = true, EntryPoint = "CreateCompatibleBitmap")]
        internal static extern IntPtr CreateCompatibleBitmap(IntPtr hDC, int nWidth, int nHeight);
        #endregion //CreateCompatibleBitmap

        #region CreateCompatibleDC
        /// <summary>
        /// Creates a memory device context compatible with the specified device.
        /// </summary>
        /// <param name="hDC">The H DC.</param>
        /// <returns></returns>
        [DllImport("gdi32", CharSet = System.Runtime.InteropServices.CharSet.Auto, ExactSpelling = true, EntryPoint = "CreateCompatibleDC")]
        internal static extern IntPtr CreateCompatibleDC(IntPtr hDC);
        #endregion //CreateCompatibleDC

        #region DeleteDC
        /// <summary>
        /// Deletes the DC.
        /// </summary>
        /// <param name="hDC">The H DC.</param>
        /// <returns></returns>
        [DllImport("gdi32", CharSet = System.Runtime.InteropServices.CharSet.Auto, ExactSpelling = true, EntryPoint = "DeleteDC")]
        internal static extern bool DeleteDC(IntPtr hDC);
        #endregion //DeleteDC

        #region DeleteObject
        /// <summary>
        /// Deletes the object.
        /// </summary>
        /// <returns></returns>
        [DllImport("gdi32", CharSet = System.Runtime.InteropServices.CharSet.Auto, ExactSpelling = true, EntryPoint = "DeleteObject")]
        internal static extern bool DeleteObject(IntPtr hObject);
        #endregion //DeleteObject

        #region GetActiveWindow
        /// <summary>
        /// Gets the active window.
        /// </summary>
        /// <returns></returns>
        [DllImport("user32", CharSet = System.Runtime.InteropServices.CharSet.Auto, ExactSpelling = true, EntryPoint = "GetActiveWindow")]
        public static extern IntPtr GetActiveWindow();
        #endregion //GetActiveWindow

        #region GetClassNameW
        /// <summary>
        /// Get Class Name
        /// </summary>
        /// <returns></returns>
        [DllImport("user32", CharSet = System.Runtime.InteropServices.CharSet.Auto,
            ExactSpelling = true, EntryPoint = "GetClassNameW")]
        public static extern int GetClassNameW(IntPtr hWnd, System.Text.StringBuilder lpClassName, int nMaxCount);
        #endregion //GetClassNameW

        #region GetDesktopWindow
        /// <summary>
        /// Get Desktop window
        /// </summary>
        /// <returns></returns>
        [DllImport("user32", CharSet = System.Runtime.InteropServices.CharSet.Auto, ExactSpelling = true, 
            EntryPoint = "GetDesktopWindow")]
        public static extern IntPtr GetDesktopWindow();
        #endregion //GetDesktopWindow

        #region GetDeviceCaps
        /// <summary>
        /// Gets the device caps.
        /// </summary>
        /// <param name="hDC">The H DC.</param>
        /// <param name="nIndex">Index of the n.</param>
        /// <returns></returns>
        [DllImport("gdi32", CharSet = System.Runtime.InteropServices.CharSet.Auto, ExactSpelling = true, EntryPoint = "GetDeviceCaps")]
        public static extern int GetDeviceCaps(IntPtr hDC, int nIndex);
        #endregion //GetDeviceCaps

        #region GetForegroundWindow
        /// <summary>
        /// Gets the foreground window.
        /// </summary>
        /// <returns></returns>
        [DllImport("user32", CharSet = System.Runtime.InteropServices.CharSet.Auto, ExactSpelling = true, EntryPoint = "GetForegroundWindow")]
        public static extern IntPtr GetForegroundWindow();
        #endregion //GetForegroundWindow

        #region GetWindow
        /// <summary>
        /// Gets the window.
        /// </summary>
        /// <param name="hwnd">The hwnd.</param>
        /// <param name="relationship">The relationship.</param>
        /// <returns></returns>
        [DllImport("user32", CharSet = System.Runtime.InteropServices.CharSet.Auto, ExactSpelling = true, EntryPoint = "GetWindow")]
        public static extern IntPtr GetWindow(IntPtr hwnd, int relationship);
        #endregion //GetWindow

        #region OffsetViewportOrgEx
        /// <summary>
        /// Offsets the viewport origin of the device context.
        /// </summary>
        [DllImport("gdi32", CharSet = System.Runtime.InteropServices.CharSet.Auto, ExactSpelling = true, EntryPoint = "OffsetViewportOrgEx")]
        internal static extern bool OffsetViewportOrgEx(IntPtr hDC, int nXOffset, int nYOffset, IntPtr lppoint);
        #endregion //OffsetViewportOrgEx

        #region RedrawWindow
        /// <summary>
        /// Redraws the specified rectangle or region in a window's client area.
        /// </summary>
        /// <returns></returns>
        [DllImport("user32", CharSet = System.Runtime.InteropServices.CharSet.Auto, ExactSpelling = true, EntryPoint = "RedrawWindow")]
        private static extern bool RedrawWindow(IntPtr hWnd, IntPtr rectUpdate, IntPtr hrgnUpdate, uint flags);
        #endregion //RedrawWindow

        #region RedrawWindowApi
        /// <summary>
        /// Wrapper around the private RedrawWindow API
        /// </summary>
        /// <returns></returns>
        internal static bool RedrawWindowApi(IntPtr hWnd, IntPtr rectUpdate, IntPtr hrgnUpdate, uint flags)
        {
            // RedrawWindow is private, so other classes reach it only through this forwarder.
            // Passing IntPtr.Zero for both rectUpdate and hrgnUpdate targets the whole client
            // area, and flags takes RDW_* bits.
            return NativeWindowMethods.RedrawWindow(hWnd, rectUpdate, hrgnUpdate, flags);
        }
        #endregion RedrawWindowApi

        #region ScrollWindowEx
		/// <summary>
		/// All three rectangles are ref RECT, so callers must supply real scroll, clip and update
		/// rectangles and cannot pass null. prcUpdate receives the area that was invalidated. The
		/// return value is a region type (NULLREGION, SIMPLEREGION, COMPLEXREGION) or 0 on error.
		/// </summary>
		[DllImport( "user32", CharSet = System.Runtime.InteropServices.CharSet.Auto, ExactSpelling = true, EntryPoint = "ScrollWindowEx" )]
        public static extern int ScrollWindowEx( IntPtr hWnd, int nXAmount, int nYAmount, ref RECT rectScrollRegion, ref RECT rectClip, IntPtr hrgnUpdate, ref RECT prcUpdate, int flags );
        #endregion //ScrollWindowEx

        #region SelectObject
        /// <summary>
        /// Selects an object into the device context.
        /// </summary>
        /// <returns></returns>
        [DllImport("gdi32", CharSet = System.Runtime.InteropServices.CharSet.Auto, ExactSpelling = true, EntryPoint = "SelectObject")]
        internal static extern IntPtr SelectObject(IntPtr hDC, IntPtr hObject);
        #endregion //SelectObject

        #region SetWindowsHookEx
        /// <summary>
        /// Sets the windows hook ex.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="hookProc">The hook proc.</param>
        /// <param name="hmod">The hmod.</param>
        /// <param name="dwThreadId">The dw thread id.</param>
        /// <returns></returns>
        [DllImport("user32", CharSet = System.Runtime.InteropServices.CharSet.Auto, EntryPoint = "SetWindowsHookEx")]
        public static extern IntPtr SetWindowsHookEx(int id, HookProc hookProc, int hmod, int dwThreadId);
        #endregion //SetWindowsHookEx

        #region SetWindowPos
        /// <summary>
        /// Changes the size, position and z-order of a window.
        /// </summary>
        /// <param name="hWnd">The W HND.</param>
        /// <param name="hWndInsertAfter">The W HND insert after.</param>
        /// <param name="x">The x x.</param>
        /// <param name="y">The y.</param>
        /// <param name="cx">The cx.</param>
        /// <param name="cy">The cy.</param>
        /// <param name="flags">The flags.</param>
        /// <returns>True if succeeds, else False</returns>
        [DllImport("user32", CharSet = System.Runtime.InteropServices.CharSet.Auto, ExactSpelling = true, EntryPoint = "SetWindowPos")]
        internal static extern bool SetWindowPos(int hWnd, int hWndInsertAfter, int x, int y, int cx, int cy, int flags);
        #endregion //SetWindowPos

        #region ShowWindow
        /// <summary>
        /// Show the window
        /// </summary>
        /// <returns></returns>
        [DllImport("user32", CharSet = System.Runtime.InteropServices.CharSet.Auto, ExactSpelling = true, EntryPoint = "ShowWindow")]
        internal static extern bool ShowWindow(int hWnd, int nCmdShow);
        #endregion //ShowWindow

        #region UnhookWindowsHookEx
        /// <summary>
        /// Unhooks the windows hook ex.
        /// </summary>
        /// <param name="hook">The hook.</param>
        /// <returns></returns>
        [DllImport("user32", CharSet = System.Runtime.InteropServices.CharSet.Auto, ExactSpelling = true, EntryPoint = "UnhookWindowsHookEx")]
        public static extern bool UnhookWindowsHookEx(IntPtr hook);
        #endregion //UnhookWindowsHookEx

        #region WindowFromPoint
        /// <summary>
        /// Windows from point.
        /// </summary>
        /// <returns></returns>
        [DllImport("user32", CharSet = System.Runtime.InteropServices.CharSet.Auto, ExactSpelling = true, EntryPoint = "WindowFromPoint")]
        public static extern IntPtr WindowFromPoint(Point point);
        #endregion //WindowFromPoint

        #region MapVirtualKey
        /// <summary>
        /// With uMapType 0 this converts a virtual key code to a scan code, which GetKeyNameText
        /// expects in bits 16–23 of its first argument.
        /// </summary>
        [DllImport("user32.dll")]
        internal static extern int MapVirtualKey(uint uCode, uint uMapType);
        #endregion //MapVirtualKey

        #region GetKeyNameText
        /// <summary>
        /// Writes the key name into str, at most size characters, and returns the number of
        /// characters copied, or 0 on failure.
        /// </summary>
        [DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        internal static extern int GetKeyNameText(int lParam, System.Text.StringBuilder str, int size);
        #endregion //GetKeyNameText

        #region GetCaretBlinkTime
        /// <summary>
        /// Private; code outside this class reads it through CaretBlinkTime.
        /// </summary>
        [DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        private static extern int GetCaretBlinkTime();

        /// <summary>
        /// Returns the caret blink interval in milliseconds, or 500 when the permission assert or
        /// the native call throws.
        /// </summary>
        internal static int CaretBlinkTime
        {
            get
            {
                // Asserting UnmanagedCode makes the security stack walk stop at this frame, so
                // callers with less trust do not cause the call to fail. The assert ends when the
                // getter returns.
                System.Security.Permissions.SecurityPermission permission =
                    new System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode);
                try
                {
                    permission.Assert();             
       
                    // The native call sits in its own method, so a security failure raised when
                    // that method is compiled shows up inside this try block and reaches the
                    // fallback.
                    return UnsafeCaretBlinkTime( );
                }
                catch
                {
                    // fall back to the default blink time if the call fails
                    return 500;
                }
            }

        } // GetCaretBlinkTime

        /// <summary>
        /// Hands back the raw GetCaretBlinkTime result without any range check.
        /// </summary>
        private static int UnsafeCaretBlinkTime( )
        {

            int blinktime = NativeWindowMethods.GetCaretBlinkTime();

            return blinktime;
        }

        #endregion //GetCaretBlinkTime

        #region SendMessage
        /// <summary>
        /// One of two SendMessage overloads. This one takes the handle as int and the message as
        /// uint; the call's argument types decide which is bound.
        /// </summary>
        [DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        internal static extern int SendMessage(int hWnd, uint msg, IntPtr wParam, IntPtr lParam);

        #endregion //SendMessage

        #region GetWindowLong
        /// <summary>
        /// Public 32-bit read of window data by an int index (for example GWL_STYLE). The private
        /// overload further down takes the index as GetWindowLongEnum.
        /// </summary>
        [DllImport("user32", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        internal static extern int GetWindowLong(IntPtr hwnd, int nIndex);
        #endregion //GetWindowLong

        #region GetDIBits
		/// <summary>
		/// Private; only CreateDibSectionUnsafe calls it. A zero lpvBits means no pixels are
		/// copied, and GDI fills in lpbi to describe the bitmap. uUsage 0 means DIB_RGB_COLORS.
		/// </summary>
		[DllImport("gdi32", CharSet = System.Runtime.InteropServices.CharSet.Auto, ExactSpelling = true, EntryPoint = "GetDIBits")]
        private static extern int GetDIBits(IntPtr hdc, IntPtr hBitmap, uint uStartScan, uint cScanLines, IntPtr lpvBits, [In, Out, MarshalAs(UnmanagedType.LPStruct)]BITMAPINFO lpbi, uint uUsage);
        #endregion //GetDIBits

        #region CreateDIBSection
		/// <summary>
		/// Creates a DIB section in the format pbmi describes. ppvBits receives a pointer to pixel
		/// memory owned by the returned bitmap, which is freed with DeleteObject.
		/// </summary>
		[DllImport("gdi32", CharSet = System.Runtime.InteropServices.CharSet.Auto, ExactSpelling = true, EntryPoint = "CreateDIBSection")]
        private static extern IntPtr CreateDIBSection(IntPtr hdc, [In, MarshalAs(UnmanagedType.LPStruct)]BITMAPINFO pbmi, uint iUsage, out IntPtr ppvBits, IntPtr hSection, uint dwOffset);
        #endregion //CreateDIBSection

        #region GetDC
        /// <summary>
        /// A DC from GetDC must be returned with ReleaseDC using the same window handle.
        /// </summary>
        [DllImport("user32", CharSet = System.Runtime.InteropServices.CharSet.Auto, ExactSpelling = true, EntryPoint = "GetDC")]
        internal static extern IntPtr GetDC(IntPtr hwnd);
        #endregion //GetDC

        #region GetDCEx
        /// <summary>
        /// fdwOptions takes DCX flags. hrgnclip is used when DCX_INTERSECTRGN or DCX_EXCLUDERGN is
        /// set.
        /// </summary>
        [DllImport("user32", CharSet = System.Runtime.InteropServices.CharSet.Auto, ExactSpelling = true, EntryPoint = "GetDCEx")]
        internal static extern IntPtr GetDCEx(IntPtr hwnd, IntPtr hrgnclip, uint fdwOptions);
        #endregion //GetDCEx

        #region ReleaseDC
        [DllImport("user32", CharSet = System.Runtime.InteropServices.CharSet.Auto, ExactSpelling = true, EntryPoint = "ReleaseDC")]
        internal static extern int ReleaseDC(IntPtr hwnd, IntPtr hdc);
        #endregion //ReleaseDC

        #region PlaySound
        /// <summary>
        /// lpSound is read according to the SND_* bits in dwFlags. hMod matters only for
        /// SND_RESOURCE.
        /// </summary>
        [DllImport("winmm", CharSet = System.Runtime.InteropServices.CharSet.Auto, ExactSpelling=true, EntryPoint="PlaySoundW" )]
        public static extern int PlaySoundW( System.Text.StringBuilder lpSound, IntPtr hMod, int dwFlags );
        #endregion //PlaySound

        #region GetWindowRect
        /// <summary>
        /// Fills lpRect with the window's outer bounds in screen coordinates, non-client area
        /// included.
        /// </summary>
        [DllImport("user32.dll")]
        internal static extern int GetWindowRect(IntPtr hwnd, ref RECT lpRect);
        #endregion //GetWindowRect

        #region IsWindow
        /// <summary>
        /// Guards GetWindowStyle and GetWindowStyleEx against handles that no longer name a window.
        /// </summary>
        [DllImport("user32")]
        internal static extern bool IsWindow(IntPtr hwnd);
        #endregion //IsWindow

        #region GetWindowDC
        /// <summary>
        /// Returns a DC for the whole window, caption and borders included, with (0,0) at the
        /// window's top-left corner. It is released with ReleaseDC.
        /// </summary>
        [DllImport("user32")]
        internal static extern IntPtr GetWindowDC(IntPtr hwnd);
        #endregion //GetWindowDC

        #region GetRgnBox
        /// <summary>
        /// Writes the region's bounding box into lprc and returns NULLREGION, SIMPLEREGION or
        /// COMPLEXREGION.
        /// </summary>
        [DllImport("gdi32")]
        internal static extern int GetRgnBox(IntPtr hrgn, ref RECT lprc);
        #endregion //GetRgnBox

        #region SetViewportOrgEx
        /// <summary>
        /// Sets the viewport origin and writes the previous origin into lpPoint, so a caller can
        /// restore it afterwards.
        /// </summary>
        [DllImport("gdi32")]        
        internal static extern int SetViewportOrgEx(IntPtr hdc, int nX, int nY, ref POINT lpPoint );
        #endregion //SetViewportOrgEx

        #region GetClassName
        /// <summary>
        /// Declared without a CharSet, so the default ANSI marshaling applies to the class name
        /// buffer, unlike the Unicode GetClassNameW above.
        /// </summary>
        [DllImport("user32.dll")]        
        internal static extern int GetClassName(IntPtr hwnd, System.Text.StringBuilder lpClassName, int nMaxCount);
        #endregion //GetClassName

        #region SendMessage
        /// <summary>
        /// IntPtr-handle overload of SendMessage. SendMessageApi binds here because its hWnd is an
        /// IntPtr and its msg is an int.
        /// </summary>
        [DllImport("user32.dll")]
        internal static extern int SendMessage(IntPtr hwnd, int wMsg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Wrapper around the private SendMessage API
        /// </summary>
        /// <returns></returns>
        internal static int SendMessageApi(IntPtr hWnd, int msg, IntPtr wparam, IntPtr lparam)
        {
            // Sends synchronously: it returns after the target window's procedure has handled the
            // message.
            return NativeWindowMethods.SendMessage(hWnd, msg, wparam, lparam);
        }
        #endregion //SendMessage

        #region SetWindowLong
        /// <summary>
        /// Returns the previous 32-bit value, or 0 if the call fails. The style update helpers are
        /// its only callers here.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern int SetWindowLong(IntPtr hwnd, GetWindowLongEnum nIndex, int dwNewLong);

        /// <summary>
        /// Enum-typed index overload; GetWindowStyle and GetWindowStyleEx use it.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern int GetWindowLong(IntPtr hwnd, GetWindowLongEnum nIndex);
        #endregion //SetWindowLong

        #region AdjustWindowRectEx
        /// <summary>
        /// Grows rect in place from a client rectangle to the window rectangle the given styles
        /// would need. Passing menu as true also adds room for a menu bar.
        /// </summary>
        [DllImport("user32.dll")]
        internal static extern bool AdjustWindowRectEx(ref RECT rect, WindowStyle style, bool menu, WindowStyleEx styleEx);
        #endregion //AdjustWindowRectEx

        #region MakeTopMost

        /// <summary>
        /// Puts a form into or out of the topmost z-order band. With the UnmanagedCode permission
        /// it calls SetWindowPos directly and returns true. Without it, it returns false, or sets
        /// Form.TopMost when setPropertyOnFail is true.
        /// </summary>
        internal static bool MakeTopMost(System.Windows.Forms.Form form, bool topMost, bool setPropertyOnFail)
        {
            System.Security.Permissions.SecurityPermission permission =
                new System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode);
            try
            {
                // If either the assert or the demand throws, control goes to the managed fallback
                // in the catch block.
                permission.Assert();
                permission.Demand();
            }
            catch
            {
                // When the caller does not allow the managed fallback, false reports that nothing
                // was changed.
                if (!setPropertyOnFail)
                    return false;

                // The active form is captured before the change because setting TopMost can change
                // which form is active.
                System.Windows.Forms.Form activeForm = System.Windows.Forms.Form.ActiveForm;
                form.TopMost = topMost;

                // If the active form changed, it is activated again so the z-order change does not
                // also move the focus.
                if (activeForm != null && activeForm != System.Windows.Forms.Form.ActiveForm)
                    activeForm.Activate();

                return true;
            }

            // Reached only when the permission checks passed. Form.Handle creates the window
            // handle if it does not exist yet.
            MakeTopMostAPI(form.Handle, topMost);

            // Reports true whatever SetWindowPos returned.
            return true;
        }

        
        /// <summary>
        /// Wrapper to call the native SetWindowPos API to change the topmost state of a window.
        /// </summary>
        /// <param name="handle"></param>
        /// <param name="topMost"></param>
        private static void MakeTopMostAPI(System.IntPtr handle, bool topMost)
        {
            // A zero handle means there is no window, so nothing is sent.
            if (handle == System.IntPtr.Zero)
                return;

            // HWND_TOPMOST (-1) moves the window above all non-topmost windows. HWND_NOTOPMOST
            // (-2) moves it just below the topmost ones.
            int hwndFlag = topMost ? NativeWindowMethods.HWND_TOPMOST : NativeWindowMethods.HWND_NOTOPMOST;

            // The flags add up to 0x13. NOSIZE and NOMOVE make the zero coordinates and size
            // irrelevant, and NOACTIVATE leaves the focus where it was.
            NativeWindowMethods.SetWindowPos(handle.ToInt32(), hwndFlag,  
                0, 0, 0, 0, NativeWindowMethods.SWP_NOSIZE | NativeWindowMethods.SWP_NOMOVE | NativeWindowMethods.SWP_NOACTIVATE);
            


        } // MakeTopMost

        #endregion //MakeTopMost

        #region BitBltApi
        /// <summary>
        /// Wrapper around the private BitBlt API
        /// </summary>
        /// <returns></returns>
        internal static bool BitBltApi(IntPtr hDC, int x, int y, int nWidth, int nHeight, IntPtr hSrcDC, int xSrc, int ySrc, int dwRop)
        {
            // Forwards to BitBlt. dwRop takes a RopCode value as an int; SRCCOPY (0x00CC0020)
            // copies the source pixels unchanged.
            return NativeWindowMethods.BitBlt(hDC, x, y, nWidth, nHeight, hSrcDC, xSrc, ySrc, dwRop);
        }
        #endregion //BitBltApi

        #region ScrollWindowExApi
        internal static int ScrollWindowExApi(IntPtr hWnd, int nXAmount, int nYAmount, ref RECT rectScrollRegion, ref RECT rectClip, IntPtr hrgnUpdate, ref RECT prcUpdate, int flags)
        {
            // Passes every argument through unchanged. The ref rectangles are written back to the
            // caller's variables.
            return NativeWindowMethods.ScrollWindowEx(hWnd, nXAmount, nYAmount, ref rectScrollRegion, ref rectClip, hrgnUpdate, ref prcUpdate, flags);
        }
        #endregion //ScrollWindowExApi

        #region GetActiveWindowApi
        /// <summary>
        /// Wrapper around the private GetActiveWindow API
        /// </summary>
        /// <returns></returns>
        internal static IntPtr GetActiveWindowApi()
        {
            // Returns the active window attached to the calling thread's message queue, or zero if
            // there is none.
            return NativeWindowMethods.GetActiveWindow();
        }
        #endregion //GetActiveWindowApi

        #region GetForegroundWindowApi
        /// <summary>
        /// Wrapper around the private GetForegroundWindow API
        /// </summary>
        /// <returns></returns>
        internal static IntPtr GetForegroundWindowApi()
        {
            // Returns the window the user is currently working with, which may belong to another
            // process.
            return NativeWindowMethods.GetForegroundWindow();
        }
        # endregion //GetForegroundWindowApi

        #region GetWindowApi
        /// <summary>
        /// Wrapper around the private GetWindow API
        /// </summary>
        /// <returns></returns>
        internal static IntPtr GetWindowApi(IntPtr hwnd, int relationship)
        {
            // relationship takes GW_* codes such as GW_OWNER.
            return NativeWindowMethods.GetWindow(hwnd, relationship);
        }
        #endregion //GetWindowApi

        #region GetWindowStyle
        /// <summary>
        /// Returns the window's GWL_STYLE bits, or 0 (no bits, which equals WS_OVERLAPPED) for a
        /// handle that is not a window.
        /// </summary>
        internal static WindowStyle GetWindowStyle( IntPtr hwnd )
        {
            if ( !NativeWindowMethods.IsWindow( hwnd ) )
                return 0;

            // GetWindowLong's int keeps the sign bit, so a window with WS_POPUP comes back as a
            // negative value, matching the enum's unchecked constant.
            return (WindowStyle)(NativeWindowMethods.GetWindowLong( hwnd, GetWindowLongEnum.GWL_STYLE ));
        } // GetWindowStyle
        #endregion // GetWindowStyle

        #region GetWindowStyleEx
        /// <summary>
        /// Returns the extended style bits, or 0 for a handle that is not a window.
        /// </summary>
        internal static WindowStyleEx GetWindowStyleEx( IntPtr hwnd )
        {
            if ( !NativeWindowMethods.IsWindow( hwnd ) )
                return 0;

            return (WindowStyleEx)(NativeWindowMethods.GetWindowLong( hwnd, GetWindowLongEnum.GWL_EXSTYLE ));
        }
        #endregion // GetWindowStyleEx

        #region UpdateWindowStyle
        /// <summary>
        /// Does a read-modify-write of GWL_STYLE and returns the style as it was before the change.
        /// </summary>
        internal static WindowStyle UpdateWindowStyle(IntPtr hwnd, WindowStyle stylesToAdd, WindowStyle stylesToRemove)
        {
            WindowStyle old = GetWindowStyle(hwnd);
            // Bits are removed before they are added, so a bit in both lists ends up set. Old
            // 0x10800000 (VISIBLE|BORDER), add CAPTION 0x00C00000, remove BORDER 0x00800000: the
            // result is 0x10C00000, and the border bit returns because CAPTION contains it.
            WindowStyle style = (old & ~stylesToRemove) | stylesToAdd;
            // Windows may keep frame data cached until SetWindowPos runs with SWP_FRAMECHANGED;
            // that step is left to the caller.
            int result = NativeWindowMethods.SetWindowLong(hwnd, GetWindowLongEnum.GWL_STYLE, (int)style);
            return old;
        }
        #endregion // UpdateWindowStyle

        #region UpdateWindowStyleEx
        /// <summary>
        /// Same read-modify-write as UpdateWindowStyle, applied to GWL_EXSTYLE, and returns the
        /// previous extended style.
        /// </summary>
        internal static WindowStyleEx UpdateWindowStyleEx(IntPtr hwnd, WindowStyleEx stylesToAdd, WindowStyleEx stylesToRemove)
        {
            WindowStyleEx old = GetWindowStyleEx(hwnd);
            // For example, adding WS_EX_APPWINDOW (0x40000) and removing WS_EX_TOOLWINDOW (0x80)
            // on old value 0x180 gives 0x40100.
            WindowStyleEx style = (old & ~stylesToRemove) | stylesToAdd;
            int result = NativeWindowMethods.SetWindowLong(hwnd, GetWindowLongEnum.GWL_EXSTYLE, (int)style);
            return old;
        }
        #endregion // UpdateWindowStyleEx

        #region CreateDibSection
        /// <summary>
        /// Returns a DIB section of the given size in the format GDI reports for a bitmap created
        /// from a 1x1 System.Drawing.Bitmap, or IntPtr.Zero. The caller owns a non-zero result and
        /// frees it with DeleteObject.
        /// </summary>
        internal static IntPtr CreateDibSection( IntPtr hdc, int width, int height )
        {
            // A zero or negative width or height returns IntPtr.Zero without any native call.
            if( width > 0 && height > 0 )
            {
                try
                {
                    System.Security.Permissions.SecurityPermission permission =
                        new System.Security.Permissions.SecurityPermission( 
                                    System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode);
                    // The assert is inside the try, so if it throws, the failure is traced and the
                    // method returns zero.
                    permission.Assert();
                    // Kept in a separate method for the same reason as UnsafeCaretBlinkTime: a
                    // security failure while compiling the callee is caught here.
                    return CreateDibSectionUnsafe(hdc, width, height);
                }
                catch ( System.Exception e )
                {
                    // Failures are only traced, at Info level in the Design category, and the
                    // method then returns IntPtr.Zero.
                    Trace.WriteLine( e, TraceCategory.Design, System.Diagnostics.TraceLevel.Info );
                }
            }
            return IntPtr.Zero;
        
        } // Create Dib Section
	
        /// <summary>
        /// Uses a throwaway 1x1 bitmap as a format template. GDI describes it into a BITMAPINFO,
        /// the size is replaced, and a new DIB section is created from that header.
        /// </summary>
        private static IntPtr CreateDibSectionUnsafe(IntPtr hdc, int width, int height)
        {
            IntPtr hBitmap = IntPtr.Zero;
            // The GDI bitmap from GetHbitmap is separate from the managed Bitmap, so disposing the
            // managed one right away leaves hBitmap valid.
            Bitmap bitmap = new Bitmap( 1, 1 );
            hBitmap = bitmap.GetHbitmap();
            bitmap.Dispose();
            // Without a template handle there is nothing to describe, so the method returns zero
            // before entering the try block.
            if ( hBitmap == IntPtr.Zero )
            {
                return IntPtr.Zero;
            }
            try
            {
                NativeWindowMethods.BITMAPINFO info = new NativeWindowMethods.BITMAPINFO();  
                // The first call starts with biBitCount 0, so GDI fills the header from the
                // bitmap. A return of 0 means the query failed, and the method falls through to
                // return zero.
                int result = NativeWindowMethods.GetDIBits( hdc, hBitmap, 0, 1, IntPtr.Zero, info, 0 );
                if ( result != 0 )
                {
                    // Repeats the query now that the header has been filled in; its result is
                    // overwritten and never read.
                    result = NativeWindowMethods.GetDIBits( hdc, hBitmap, 0, 1, IntPtr.Zero, info, 0 );
                    // Only the size changes; bit depth and compression stay as GDI reported them.
                    // A positive height gives a bottom-up DIB, so width 200 and height 100 produce
                    // a 200x100 section with rows stored from the bottom.
                    info.bmiHeader_biWidth = width;
                    info.bmiHeader_biHeight = height;
                    // The pixel pointer is thrown away; the pixels stay reachable through the
                    // returned bitmap handle.
                    IntPtr bits = IntPtr.Zero;
                    // Usage 0 equals DIB_RGB_COLORS. The finally block still runs after this
                    // return, so the template bitmap is deleted on the success path too.
                    return NativeWindowMethods.CreateDIBSection( hdc, info, 0, out bits, IntPtr.Zero, 0 );
                }
            }
            catch ( System.Exception e )
            {
                Trace.WriteLine( e, TraceCategory.Design, System.Diagnostics.TraceLevel.Info );
            }
            finally
            {
                // Runs on every path once hBitmap exists, so the temporary GDI bitmap is always
                // freed.
                NativeWindowMethods.DeleteObject(hBitmap);
            }
            // Reached when the first GetDIBits returned 0 or an exception was caught.
            return IntPtr.Zero;

        } // CreateDibSectionUnsafe
        #endregion // CreateDibSection

        #region WM_NCCALCSIZE/WM_NCPAINT Enumerations
        /// <summary>
        /// DCX
        /// </summary>
        [Flags]
        internal enum DCX
        {
            /// <summary>
            /// Flags for GetDCEx's fdwOptions. For example, DCX_WINDOW | DCX_INTERSECTRGN (0x81)
            /// gives a whole-window DC clipped to the region passed as hrgnclip.
            /// </summary>
            DCX_WINDOW = 0x00000001,
            DCX_CACHE = 0x00000002,
            DCX_CLIPCHILDREN = 0x00000008,
            DCX_CLIPSIBLINGS = 0x00000010,
            DCX_EXCLUDERGN = 0x00000040,
            DCX_EXCLUDEUPDATE = 0x00000100,
            DCX_INTERSECTRGN = 0x00000080,
            DCX_INTERSECTUPDATE = 0x00000200,
            DCX_LOCKWINDOWUPDATE = 0x00000400,
            DCX_NORECOMPUTE = 0x00100000,
            DCX_NORESETATTRS = 0x00000004,
            DCX_PARENTCLIP = 0x00000020,
            DCX_VALIDATE = 0x00200000
        }
		
        /// <summary>
        /// Window styles
        /// </summary>
        [Flags]
        internal enum WindowStyle
        {
            /// <summary>
            /// Some members share bits: WS_GROUP and WS_MINIMIZEBOX are both 0x20000, and
            /// WS_TABSTOP and WS_MAXIMIZEBOX are both 0x10000, so ToString may show either name for
            /// those bits.
            /// </summary>
            WS_OVERLAPPED = 0x00000000,
            /// <summary>
            /// 0x80000000 is larger than int.MaxValue, so unchecked gives the negative int with
            /// only the top bit set.
            /// </summary>
            WS_POPUP = unchecked(((Int32)0x80000000)),
            WS_CHILD = 0x40000000,
            WS_MINIMIZE = 0x20000000,
            WS_VISIBLE = 0x10000000,
            WS_DISABLED = 0x08000000,
            WS_CLIPSIBLINGS = 0x04000000,
            WS_CLIPCHILDREN = 0x02000000,
            WS_MAXIMIZE = 0x01000000,
            /// <summary>
            /// WS_CAPTION is WS_BORDER | WS_DLGFRAME (0x00800000 | 0x00400000), so testing for
            /// WS_BORDER is also true for a captioned window.
            /// </summary>
            WS_CAPTION = 0x00C00000,
            WS_BORDER = 0x00800000,
            WS_DLGFRAME = 0x00400000,
            WS_VSCROLL = 0x00200000,
            WS_HSCROLL = 0x00100000,
            WS_SYSMENU = 0x00080000,
            WS_THICKFRAME = 0x00040000,
            WS_GROUP = 0x00020000,
            WS_TABSTOP = 0x00010000,
            WS_MINIMIZEBOX = 0x00020000,
            WS_MAXIMIZEBOX = 0x00010000,
            WS_TILED = 0x00000000,
            WS_ICONIC = 0x20000000,
            WS_SIZEBOX = 0x00040000,
            /// <summary>
            /// 0x00CF0000 is CAPTION | SYSMENU | THICKFRAME | MINIMIZEBOX | MAXIMIZEBOX (0xC00000 +
            /// 0x80000 + 0x40000 + 0x20000 + 0x10000).
            /// </summary>
            WS_TILEDWINDOW =  0x00CF0000,
            WS_OVERLAPPEDWINDOW = 0x00CF0000,
            /// <summary>
            /// POPUP | BORDER | SYSMENU: 0x80000000 | 0x00800000 | 0x00080000.
            /// </summary>
            WS_POPUPWINDOW = unchecked(((Int32)0x80880000)),
            WS_CHILDWINDOW = 0x40000000,
        }
		
        /// <summary>
        /// Extended window styles
        /// </summary>
        [Flags]
        internal enum WindowStyleEx
        {
            /// <summary>
            /// The zero-valued members (WS_EX_LEFT, WS_EX_LTRREADING, WS_EX_RIGHTSCROLLBAR) are the
            /// defaults and cannot be detected with a bit test.
            /// </summary>
            WS_EX_DLGMODALFRAME = 0x00000001,
            WS_EX_NOPARENTNOTIFY = 0x00000004,
            WS_EX_TOPMOST = 0x00000008,
            WS_EX_ACCEPTFILES = 0x00000010,
            WS_EX_TRANSPARENT = 0x00000020,
            WS_EX_MDICHILD = 0x00000040,
            WS_EX_TOOLWINDOW = 0x00000080,
            WS_EX_WINDOWEDGE = 0x00000100,
            WS_EX_CLIENTEDGE = 0x00000200,
            WS_EX_CONTEXTHELP = 0x00000400,
            WS_EX_RIGHT = 0x00001000,
            WS_EX_LEFT = 0x00000000,
            WS_EX_RTLREADING = 0x00002000,
            WS_EX_LTRREADING = 0x00000000,
            WS_EX_LEFTSCROLLBAR = 0x00004000,
            WS_EX_RIGHTSCROLLBAR = 0x00000000,
            WS_EX_CONTROLPARENT = 0x00010000,
            WS_EX_STATICEDGE = 0x00020000,
            WS_EX_APPWINDOW = 0x00040000,
            /// <summary>
            /// Composite value: 0x100 | 0x200 = 0x300.
            /// </summary>
            WS_EX_OVERLAPPEDWINDOW = (WS_EX_WINDOWEDGE | WS_EX_CLIENTEDGE),
            /// <summary>
            /// Composite value: 0x100 | 0x80 | 0x8 = 0x188, which includes the topmost bit.
            /// </summary>
            WS_EX_PALETTEWINDOW = (WS_EX_WINDOWEDGE | WS_EX_TOOLWINDOW | WS_EX_TOPMOST),
            WS_EX_LAYERED = 0x00080000,
            WS_EX_NOINHERITLAYOUT = 0x00100000, 
            WS_EX_LAYOUTRTL = 0x00400000, 
            WS_EX_COMPOSITED = 0x02000000,
            WS_EX_NOACTIVATE = 0x08000000
        }
		
        /// <summary>
        /// A plain enum of message numbers; the values are not bits and must not be combined.
        /// </summary>
        internal enum WinMsg
        {
            WM_CREATE = 0x0001,
            WM_ERASEBKGND = 0x0014,
            WM_WINDOWPOSCHANGING = 0x0046,
            WM_WINDOWPOSCHANGED = 0x0047,
            WM_NCDESTROY = 0x0082,
            WM_NCCALCSIZE = 0x0083,
            WM_NCPAINT = 0x0085,
            WM_MOUSEWHEEL = 0x020A,
            WM_ENTERMENULOOP = 0x0211,
            WM_EXITMENULOOP = 0x0212,
            WM_PRINT = 0x0317,
            WM_PRINTCLIENT = 0x0318,
        }
		
        /// <summary>
        /// The SetWindowPos method flags
        /// </summary>
        [Flags]
        internal enum SetWindowPosEnum
        {
            /// <summary>
            /// Bits for SetWindowPos's flags. The NOSIZE, NOMOVE, NOACTIVATE, SHOWWINDOW and
            /// NOSENDCHANGING members match the int constants of the same names.
            /// </summary>
            SWP_NOSIZE = 0x0001,
            SWP_NOMOVE = 0x0002,
            SWP_NOZORDER = 0x0004,
            SWP_NOREDRAW = 0x0008,
            SWP_NOACTIVATE = 0x0010,
            /// <summary>
            /// SWP_FRAMECHANGED makes Windows send WM_NCCALCSIZE, which is how cached frame data
            /// catches up after a style change.
            /// </summary>
            SWP_FRAMECHANGED = 0x0020,
            SWP_SHOWWINDOW = 0x0040,
            SWP_HIDEWINDOW = 0x0080,
            SWP_NOCOPYBITS = 0x0100,
            SWP_NOOWNERZORDER = 0x0200,
            SWP_NOSENDCHANGING = 0x0400,
            /// <summary>
            /// Aliases sharing a value: SWP_DRAWFRAME equals SWP_FRAMECHANGED, and SWP_NOREPOSITION
            /// equals SWP_NOOWNERZORDER.
            /// </summary>
            SWP_DRAWFRAME = SWP_FRAMECHANGED,
            SWP_NOREPOSITION = SWP_NOOWNERZORDER,
            SWP_DEFERERASE = 0x2000,
            SWP_ASYNCWINDOWPOS = 0x4000
        }
        #endregion //WM_NCCALCSIZE/WM_NCPAINT Enumerations

        #region GetWindowLong Enumeration
        /// <summary>
        /// Get Window Long Enumeration
        /// </summary>
        internal enum GetWindowLongEnum
        {
            /// <summary>
            /// Negative indexes select system-defined window data. The values matter, not the order
            /// in which they are declared.
            /// </summary>
            GWL_WNDPROC = (-4),
            GWL_HINSTANCE = (-6),
            GWL_HWNDPARENT = (-8),
            GWL_STYLE = (-16),
            GWL_EXSTYLE = (-20),
            GWL_USERDATA = (-21),
            GWL_ID = (-12),
        }
        #endregion // GetWindowLong Enumeration

        #region WM_PRINT Flags Enumeration
        /// <summary>
        /// Bits for the lParam of WM_PRINT and WM_PRINTCLIENT. For example, PRF_CLIENT |
        /// PRF_ERASEBKGND | PRF_CHILDREN is 14.
        /// </summary>
        [Flags]
        internal enum PRF
        {
            PRF_CHECKVISIBLE = 1, 
            PRF_CHILDREN = 2, 
            PRF_CLIENT = 4, 
            PRF_ERASEBKGND = 8, 
            PRF_NONCLIENT = 16, 
            PRF_OWNED = 32, 
        }
        #endregion // WM_PRINT Flags Enumeration

        #region RopCode enum
        /// <summary>
        /// Each value names the pixel operation GDI applies to source, destination and brush; it is
        /// passed as an int to BitBlt's dwRop. SRCINVERT XORs source into destination, so doing it
        /// twice restores the original pixels.
        /// </summary>
        internal enum RopCode : int
        {
            SRCCOPY    = 0x00CC0020,
            SRCPAINT   = 0x00EE0086,
            SRCAND     = 0x008800C6,
            SRCINVERT  = 0x00660046,
            SRCERASE   = 0x00440328,  
            NOTSRCCOPY = 0x00330008,  
            NOTSRCERASE= 0x001100A6,	
            MERGECOPY  = 0x00C000CA,	
            MERGEPAINT = 0x00BB0226,	
            PATCOPY    = 0x00F00021,	
            PATPAINT   = 0x00FB0A09,	
            PATINVERT  = 0x005A0049,	
            DSTINVERT  = 0x00550009,	
            BLACKNESS  = 0x00000042,	
            WHITENESS  = 0x00FF0062	
        }
        #endregion //RopCode enum
        #endregion //Methods
    }
    #endregion //NativeWindowMethods
}
