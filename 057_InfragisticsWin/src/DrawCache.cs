namespace Infragistics.Win
{
    using System;
    using System.Collections;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Security.Permissions;
    using System.Windows.Forms;
    using Infragistics.Shared;
    using Act.Shared.Diagnostics;

    /// <summary>
    /// A cache for place holding information about painting, such as graphics and brushes.
    /// </summary>
    /// <remarks>
    /// <p class="body">
    /// A cache for place holding information about painting, such as graphics and brushes. 
    /// </p>
    /// </remarks>
    public sealed class DrawCache : IDisposable
    {
        // Pen types.
        //
        /// <summary>
        /// Defines the type of pen needed
        /// </summary>
        public enum PenType
        {
            /// <summary>
            /// A solid pen
            /// </summary>
            Solid,
            /// <summary>
            /// A dashed pen
            /// </summary>
            Dashed,
            /// <summary>
            /// A dotted pen
            /// </summary>
            Dotted,
            /// <summary>
            /// Light pen
            /// </summary>
            Light,
            /// <summary>
            /// Light Light pen
            /// </summary>
            LightLight, 
            /// <summary>
            /// Dark pen
            /// </summary>
            Dark,
            /// <summary>
            /// DarkDark pen
            /// </summary>
            DarkDark,
            /// <summary>
            /// Control Color pen
            /// </summary>
            Control,
            /// <summary>
            /// Control Light pen
            /// </summary>
            ControlLight,
            /// <summary>
            /// Light Control pen
            /// </summary>
            ControlLightLight,
            /// <summary>
            /// Dark Control pen
            /// </summary>
            ControlDark,
            /// <summary>
            /// Dark Dark Control pen
            /// </summary>
            ControlDarkDark
        }

		private static bool OSVersionChecked = false;
		private static bool isAlphaBlendingPossible = true;

        // This is a struct to hold info about a staging area.  It is used to hold onto
        // the rect associated with the staging area, the alpha level and whether the
        // staging area is committed.
        private struct StagingContext
        {
            // bool to indicate whether the staging area is committed
            private bool commited;

            // rect for the staging area.  We only need the rect to tell if the
            // staging area is too small, or needs to be cleared out.
            private Rectangle rect;

            // cache the alpha level
            private Int16 alphaLevel;

            internal StagingContext(ref UIElementDrawParams drawParams, Rectangle rect)
            {
                this.rect = rect;
                this.alphaLevel = drawParams.DrawPhaseAlphaLevel;
                this.commited = false;
            }

            internal bool Committed
            {
                get { return this.commited; }
                set { this.commited = value; }
            }

            internal Int16 AlphaLevel
            {
                get { return this.alphaLevel; }
            }

            internal Rectangle Rect
            {
                get { return this.rect; }
            }

            /// <summary>
            /// Two contexts are compatible only when both the alpha level and the rect match
            /// exactly. Any change forces the caller to commit the pending staging area before new
            /// drawing begins, because the code cannot tell whether the earlier element has
            /// finished drawing.
            /// </summary>
            internal bool IsCompatible(ref StagingContext newContext)
            {
                // We cannot tell while we're drawing whether we are completely done
                // drawing that region. As such we need to commit the area whenever
                // anything changes.
                if (this.alphaLevel != newContext.alphaLevel)
                    return false;

                if (this.rect == newContext.rect)
                    return true;

                // If the rects are different sizes, they are incompatible
                return false;
            }
        }

        private struct NativeMemoryDCData
        {
            internal IntPtr hdc;
            internal IntPtr hbitmap;
            internal IntPtr hbitmapOld;
            internal Graphics graphics;
        };

        private readonly int MaxPenTypes = (int)PenType.ControlDarkDark + 1;

        // Flag to ensure that we only dispose once.
        //
        private bool disposed;

        // Flag to ensure that we only initialize graphics once.
        //
        private bool graphicsInitialized;

        // Whether this graphics is for a printer.
        //
        private bool isPrint;

        // Whether alpha blending is supported.
        //
        private bool isAlphaBlendingSupported;

        // Whether we should double buffer.
        //
        private bool doubleBuffer;

        // Overall area.
        //
        private Rectangle overallArea;

        // Invalid rectangle.
        //
        private Rectangle invalidArea;

        // Regular graphics.
        //
        private Graphics graphics;

        // Double buffer Graphics.
        //
        private Graphics doubleBufferGraphics;

        // Double buffer Bitmap.
        //
        private Bitmap doubleBufferBitmap;

        /// <summary>
        /// Native memory DC used to consolidate the drawing.
        /// </summary>
        private NativeMemoryDCData consolidatedDC;

        /// <summary>
        /// Native memory DC used as the staging area.
        /// </summary>
        private NativeMemoryDCData stagingDC;

        /// <summary>
        /// Context for the Staging area.
        /// </summary>
        private StagingContext stagingContext;

        // Back brush color.
        //
        private Color backBrushColor;

        // Text brush color.
        //
        private Color textBrushColor;

        // Hatch brush color 1.
        //
        private Color hatchBrushColor1;

        // Hatch brush color 2.
        //
        private Color hatchBrushColor2;

		// Hatch brush style.
		//
		private HatchStyle hatchStyle;

        // Hatch Brush based on HatchStyle, HatchBrushColor1, and HatchBrushColor2.
        //
        private HatchBrush hatchBrush;

        // Background brush based on the Background.
        //
        private Brush backBrush;

        // Text brush based on ForeColor.
        //
        private Brush textBrush;

        // Texture brush.
        //
        private Brush textureBrush;

        // Pens based on colors.
        //
        private Pen[] pen;
        private Color[] penColor;

        // Font based on font.
        //
        private Font font;

        // most of the time the primitives are drawn before the call is made to adjust
        // the font scaling based on the printer device context. to avoid recreating the
        // font used for the draw params this caches the scaled base font
        private Font fontBaseScaled;

        // the font used to create the scaled version
        private Font fontBase;

        // if a scaled version of the base font is cached this contains the scale factor
        private float fontScalingFactor;

        // this is the mode that determines how alpha blending is done
        private AlphaBlendMode alphaBlendMode;

        // hash of string format values
        //
        private Hashtable stringFormats;

		// previous stringformat
		//
        private StringFormat lastStringFormat;

        // flags for last measured format
        private uint lastStringFormatHash;

        /// <summary>
        /// Initializes a new drawing object.
        /// </summary>
        /// <param name="graphics">The current graphics object from the Paint event.</param>
        /// <param name="element">Any element that is within the objects area.</param>
        /// <param name="isAlphaBlendingSupported">Whether alpha blending is supported.</param>
        /// <param name="doubleBuffer">Whether we should double buffer.</param>
        public DrawCache( Graphics graphics, UIElement element,
            bool isAlphaBlendingSupported, bool doubleBuffer ) 
            : this (graphics, element, isAlphaBlendingSupported ? Win.AlphaBlendMode.Standard : Win.AlphaBlendMode.Disabled, doubleBuffer)
        {
        }

        /// <summary>
        /// Initializes a new drawing object.
        /// </summary>
        /// <param name="graphics">The current graphics object from the Paint event.</param>
        /// <param name="element">Any element that is within the objects area.</param>
        /// <param name="alphaBlendMode">The requested <see cref="Win.AlphaBlendMode"/></param>
        /// <param name="doubleBuffer">Whether we should double buffer.</param>
        public DrawCache( Graphics graphics, UIElement element,
            AlphaBlendMode alphaBlendMode, bool doubleBuffer )
        {
            // cache whether this is being drawn for print
            this.isPrint = element.ControlElement.IsPrint;
            this.doubleBuffer = doubleBuffer;
            
            // get the alpha blending setting
            this.isAlphaBlendingSupported = alphaBlendMode != Infragistics.Win.AlphaBlendMode.Disabled && !this.isPrint;

            this.alphaBlendMode = alphaBlendMode;
            this.graphics = graphics;

            // Note that we defer creation of the staging and consolidated graphics
            // until we know we need them.  However, we need to cache off the
            // graphics during the first paint so we can create them later 
            // if necessary.

            // Clean more stuff up as well.
            this.doubleBufferGraphics = null;
            this.doubleBufferBitmap = null;

            // Initialize the dc structs
            //
            this.consolidatedDC = new NativeMemoryDCData();
            this.stagingDC = new NativeMemoryDCData();

            // Initialize the brush structs.
            //
            this.backBrushColor = Color.Empty;
            this.textBrushColor = Color.Empty;
            this.backBrush = null;
            this.textBrush = null;
            this.textureBrush = null;
            this.hatchBrush = null;

            // Initialize the font struct.
            //
            this.font = null;

            // Initialize the pen struct.
            //
            this.pen = new Pen[MaxPenTypes];
            this.penColor = new Color[MaxPenTypes];

            // initialize the staging context
            this.stagingContext.Committed = true;
        }

        // Destructor. It ensures Dispose.
        //
        /// <summary>
        /// Ensures instance is disposed when it is GC.
        /// </summary>
        ~DrawCache() 
        {
            FreeState();
        }

        // Dispose method to ensure disposal of managed resources.
        //
        /// <summary>
        /// Disposes the allocated system resources.
        /// </summary>
        /// <remarks>
        /// <p class="body">
        /// Disposes of the cached resources allocated for painting. 
        /// You may call this method if you know you <b>will not</b> 
        /// paint.
        /// </p>
        /// <seealso cref="IDisposable"/>
        /// </remarks>
		public void Dispose()
		{
			FreeState();

			GC.SuppressFinalize(this);
		}

        // Internal FreeState function.
        //
        // setting fields to null doesn't dispose of our system resources
        // we have to null each individually
        //
        private void FreeState()
        {
            // This guard makes repeated Dispose calls, and a finalizer after Dispose, do nothing.
            if (this.disposed == true)
                return;

            // set it to true regardless of prior false since this actually doesn't 
            // dispose of anything - just resets the state
            this.disposed = true;

            // Buffered drawing is flushed to the screen before any surface is freed. The flush
            // reads the double-buffer bitmap, staging DC and consolidated DC, so it has to run
            // first.
            this.FlushCachedGraphics();

            if (this.fontBaseScaled != null)
            {
                this.fontBaseScaled.Dispose();
                this.fontBaseScaled = null;
            }

            if (this.fontBaseScaled != null)
            {
                this.fontBaseScaled.Dispose();
                this.fontBaseScaled = null;
            }

            // Made this a separate method since we may need to
            // free up resources if there was an error.
            // 
            this.DisposeDoubleBuffer();

            // Unmanaged-code permission is asserted only when at least one native DC exists.
            // DisposeNativeWindowMethods then restores the old bitmap into the DC and deletes the
            // DC and the DIB section.
            if (this.consolidatedDC.hdc != IntPtr.Zero || this.stagingDC.hdc != IntPtr.Zero)
            {
                SecurityPermission perm = new SecurityPermission( SecurityPermissionFlag.UnmanagedCode );
                perm.Assert();
                this.DisposeNativeWindowMethods(ref this.consolidatedDC);
                this.DisposeNativeWindowMethods(ref this.stagingDC);
            }

            if (this.font != null)
            {
                this.font.Dispose();
                this.font = null;
            }

            if (this.backBrush != null)
            {
                this.backBrush.Dispose();
                this.backBrush = null;
            }

            for (int loop = 0; loop < this.MaxPenTypes; loop++)
            {
                if (this.pen[loop] != null) 
                {
                    this.pen[loop].Dispose();
                    this.pen[loop] = null;
                }
            }

            if (this.textBrush != null)
            {
                this.textBrush.Dispose();
                this.textBrush = null;
            }

            if (this.textureBrush != null)
            {
                this.textureBrush.Dispose();
                this.textureBrush = null;
            }

			if (this.hatchBrush != null)
			{
				this.hatchBrush.Dispose();
				this.hatchBrush = null;
			}

            // Resetting the hash to uint.MaxValue keeps the fast path from matching the cleared
            // lastStringFormat.
            this.lastStringFormat = null;
            this.lastStringFormatHash = uint.MaxValue;
            if (this.stringFormats != null)
            {
                // The cached StringFormat objects are owned by this cache and disposed here.
                // Callers must not keep a reference to one after this object is disposed.
                foreach (object key in this.stringFormats.Values)
                {
                    if (key is StringFormat)
                    {
                        ((StringFormat)key).Dispose();
                    }
                }

                this.stringFormats = null;
            }
        }
        #region IsPrint

        // get whether this is being drawn for print
        internal bool IsPrint
        {
            get { return this.isPrint; }
        }
        #endregion IsPrint

        #region IsAlphaBlendingPossible

        // get whether alpha blending is possible
        internal static bool IsAlphaBlendingPossible
        {
            get
            {
                // The OS check runs at most once per process, because both flags are static. Once
                // alpha blending has been marked impossible it is never rechecked, and this
                // includes the case set by a failed AlphaBlend test.
                if (isAlphaBlendingPossible
                    && !OSVersionChecked)
                {
                    OSVersionChecked = true;

                    switch (Environment.OSVersion.Platform)
                    {
					case PlatformID.Win32NT:
						// NT versions below 5.0 and Win32s are treated as having no usable native
						// alpha blending. All other platforms keep the default of true.
						if (Environment.OSVersion.Version < new System.Version(5,0))
							isAlphaBlendingPossible = false;
                        break;
					case PlatformID.Win32S:
                        isAlphaBlendingPossible = false;
                        break;
					default:
                        break;
                    }
                }

                return isAlphaBlendingPossible;
            }
        }
        #endregion IsAlphaBlendingPossible

        // get whether alpha blending is supported
        internal bool IsAlphaBlendingSupported
        {
            get 
            {
                // The instance flag can only go from true to false here. Once it is false, the
                // static capability check is never consulted again.
                if (this.isAlphaBlendingSupported)
					this.isAlphaBlendingSupported = DrawCache.IsAlphaBlendingPossible;

                return this.isAlphaBlendingSupported; 
            }
        }

        // Get the native dc associated with the specified staging or consolidated graphics.
        //
        internal IntPtr GetNativeDC( ref UIElementDrawParams drawParams )
        {
            Graphics graphics = drawParams.Graphics;

            // Only the two memory DCs map to a native handle. Any other Graphics, including the
            // window's or the double buffer's, gets IntPtr.Zero.
            if (graphics == this.consolidatedDC.graphics)
                return this.consolidatedDC.hdc;
            if (graphics == this.stagingDC.graphics)
                return this.stagingDC.hdc;

            return IntPtr.Zero;
        }

        // Internal method for getting the base font, taking into account the font scaling
        // factor as well
        //
        private Font GetBaseFont( ref UIElementDrawParams drawParams )
        {
            Font baseFont = drawParams.ControlElement.Control.Font;

            // if the page scaling is 100% then we don't need to manipulate the 
            // scaling factor
            if (this.graphics.PageScale == 1)
                return baseFont;

            // check the cache
            if (this.fontBaseScaled != null
                && this.fontScalingFactor == this.graphics.PageScale
                && this.fontBase == baseFont)
            {
                return this.fontBaseScaled;
            }

            // if it exists dispose of the previously created one
            if (this.fontBaseScaled != null)
                this.fontBaseScaled.Dispose();

            // cache off the font and scale factor used and recreate the font
            this.fontBase = baseFont;
            this.fontScalingFactor = this.graphics.PageScale;
            this.fontBaseScaled = new Font(
                baseFont.Name,
                baseFont.SizeInPoints * this.fontScalingFactor,
                baseFont.Style,
                GraphicsUnit.Point);

            return this.fontBaseScaled;
        }

        // Get the font taking any appearance options into account.
        //
        internal Font GetFont( ref UIElementDrawParams drawParams )
        {
            Font baseFont = this.GetBaseFont( ref drawParams );

            // If appearance data has no font data... 
            // We don't need to bother with it. Return just the
            // base font. 
            if ( !drawParams.AppearanceData.HasFontData )
                return baseFont;
            
            // Since font is read only and we can't dispose of the one passed to us.
            //
            if (this.font != null)
            {
                // The cached appearance font is reused only when IsSameFont reports a match
                // against the current base font and page scale. Otherwise it is disposed and
                // rebuilt.
                if (drawParams.AppearanceData.FontData.IsSameFont(
                    baseFont, this.font, this.graphics.PageScale ))
                {
                    return this.font;
                }
                else
                {
                    // Make sure to dispose the cached font otherwise we will 
                    // leak because we are overriding that font with another font.
                    //
                    this.font.Dispose( );
                }
            }

            this.font = drawParams.AppearanceData.CreateFont(
                baseFont, this.graphics.PageScale );
            // If CreateFont returns null, the base font is used instead.
            if (this.font == null)
                return baseFont;
            else
                return this.font;
        }

        // Return DoubleBuffer if it is present, otherwise return graphics.
        //
        private Graphics MainGraphics
        {
            get
            {
                // The consolidated native surface takes priority, then the double-buffer bitmap,
                // then the paint Graphics. Brush and pen colors are mapped through GetNearestColor
                // on whichever surface is returned here.
                if (this.consolidatedDC.graphics != null)
                    return this.consolidatedDC.graphics;

            	return this.doubleBufferGraphics != null ? this.doubleBufferGraphics : this.graphics;
            }
        }

        /// <summary>
        /// Function to create native graphics (allows optimized vector drawing, blending and enlargment)
        /// </summary>
        /// <param name="hdcGraphics">HDC to create native graphics over</param>
        /// <param name="data">structure to store information about the native graphics.</param>
        private void CreateNativeWindowMethodsHelper(IntPtr hdcGraphics, ref NativeMemoryDCData data)
        {
            // The memory bitmap covers from the overall area's left and top to the invalid area's
            // right and bottom. Anything beyond the invalid area is never allocated. For example,
            // overall (10,10) and invalid (20,30,50,40) give a 60 x 60 bitmap (70-10, 70-10).
            int overallWidth = this.invalidArea.Right - this.overallArea.Left;
            int overallHeight = this.invalidArea.Bottom - this.overallArea.Top;

            data.graphics = null;

            try
            {
                // Explicitly specify IntPtr.Zero for the input hdc
                //
                data.hdc = NativeWindowMethods.CreateCompatibleDC( IntPtr.Zero );

                if ( data.hdc != IntPtr.Zero )
                {
                    data.hbitmap = NativeWindowMethods.CreateDibSection( data.hdc, overallWidth, overallHeight );
                    if ( data.hbitmap != IntPtr.Zero )
                    {
                        data.hbitmapOld = NativeWindowMethods.SelectObject(data.hdc, data.hbitmap);
                        data.graphics = Graphics.FromHdcInternal( data.hdc );
                        // Drawing code uses control coordinates, so the transform shifts by the
                        // overall area's origin. The point (overallArea.Left, overallArea.Top)
                        // lands on pixel (0,0) of the memory bitmap. RenderingOrigin is moved the
                        // same way so hatch and dither patterns stay aligned with the screen.
                        if ( overallArea.Left != 0 || overallArea.Top != 0 )
                        {
                            // Translate the top and left into the transform.
                            //
                            Matrix m = new Matrix(1, 0, 0, 1, -overallArea.Left, -overallArea.Top);
                            data.graphics.Transform = m;
                            m.Dispose();

                            data.graphics.RenderingOrigin = new Point( overallArea.Left, overallArea.Top);
                        }
                    }
                }
            } 
            catch (Exception e)
            {
                Trace.WriteLine(e, TraceCategory.ControlLayout, System.Diagnostics.TraceLevel.Info);
            }
        }

        // Initialize graphics, back/surface brushes, and solid brush.
        //
        private void InitializeGraphics( ref UIElementDrawParams drawParams )
        {
            if (this.graphicsInitialized) return;
            this.graphicsInitialized = true;

            // Printing draws straight to the printer Graphics, so no buffers are created.
            if (this.IsPrint)
                return;

            // We should not initialize the native graphics if the staging area
            // is selected (even if it is supportable).
            //
            if (this.AlphaBlendMode == AlphaBlendMode.Standard || drawParams.UsesThemes)
            {
                SecurityPermission securityPermission = null;
                IntPtr graphicsHDC = IntPtr.Zero;

                #region Try to create graphics
                try
                {
                    // Create a graphics object for BitBlt use.
                    //
                    securityPermission = new SecurityPermission( SecurityPermissionFlag.UnmanagedCode );
                    securityPermission.Assert();

                    // Try it
                    this.InitializeAlphaBlendGraphics();

                    // The assert is reverted only when InitializeAlphaBlendGraphics returns
                    // normally. If it throws, the catch handles that case.
                    System.Security.CodeAccessPermission.RevertAssert();
                }
                catch(Exception e)
                {
                    Trace.WriteLine(e, TraceCategory.ControlLayout, System.Diagnostics.TraceLevel.Info);
                }
                #endregion Try to create graphics

                // Fill the background.
                //
                if ( this.consolidatedDC.graphics != null && !this.InitializeGraphicsBackground( ref drawParams, this.consolidatedDC.graphics ) )
                {
                    // There was an exception so clean up and do it the old fashion way.
                    //
                    this.DisposeNativeWindowMethods(ref this.consolidatedDC);
                }

                // If we made it, we are done.
                //
                if (this.consolidatedDC.graphics != null)
                    return;

                // If we couldnt retrieve a graphics, do update.
                // Alpha blending is no longer supported.
                this.isAlphaBlendingSupported = false;
            }

            // Without a double buffer, drawing goes straight to the paint Graphics.
            if (!this.doubleBuffer) return;

            // Perform in a try/catch - if something goes wrong
            // while trying to create the graphics, dispose of 
            // them 
            //
            try
            {
                // Create a graphics buffer and bitmap.
                //
                this.doubleBufferBitmap = new Bitmap(this.invalidArea.Right - this.overallArea.Left, 
                                                     this.invalidArea.Bottom - this.overallArea.Top, 
                                                     this.graphics);

                // Create a graphics object for bitmap use.
                //
                this.doubleBufferGraphics = Graphics.FromImage(this.doubleBufferBitmap);

                // Fill the background.
                //
                this.InitializeGraphicsBackground( ref drawParams, this.doubleBufferGraphics );

                // Offset so that the graphics is at the upper left corner
                // of bitmap.
                //
                // Translate the top and left into the transform.
                //
                Matrix m = new Matrix(1, 0, 0, 1, -this.overallArea.Left, -this.overallArea.Top);
                this.doubleBufferGraphics.Transform = m;
                m.Dispose();


                // Copy the window graphics clip region to the double buffer graphics.
                //
                this.CopyClipRegion( this.doubleBufferGraphics, this.graphics );
                this.doubleBufferGraphics.RenderingOrigin = new Point( overallArea.Left, overallArea.Top );
            }
            catch (Exception)
            {
                // If something failed, destroy the double buffer objects.
                //
                this.DisposeDoubleBuffer();
            }
        }

        /// <summary>
        /// Initializes the background graphics.
        /// </summary>
        /// <param name="drawParams">The <see cref="UIElementDrawParams"/> structure which contains the context.</param>
        /// <param name="g">The <see cref="Graphics"/> to initialize.</param>
        /// <returns>True if successful</returns>
        private bool InitializeGraphicsBackground( ref UIElementDrawParams drawParams, Graphics g )
        {
            Brush parentBrush = null;

            try
            {
				// In .NET 2.0, alpha is now supported at the control level.  If the control
				// has an alpha value other than 255, we need to copy the painted image
				// from the original Graphics.  Otherwise, the background of the parent
				// will shine through.
				if (drawParams.Element is ControlUIElementBase && drawParams.ControlElement != null && drawParams.ControlElement.Control != null)
				{
					Color backColor = drawParams.ControlElement.Control.BackColor;
					// A control back color with alpha below 255 is see-through. The pixels already
					// painted on the screen graphics are copied in so the parent shows through,
					// instead of being painted over with a solid fill.
					if (backColor.A < 255)
					{
						// Copy the image from the original graphics to the staging one.
						//
						Utilities.CopyGraphics(g, invalidArea.Location, this.graphics, invalidArea);
						return true;
					}
				}

				// default the brush to the background color.
				Color backgroundColor = Color.Empty;
                // The parent's back color is preferred so the owner's back color does not show
                // through. The element's BackBrush is used only when there is no parent, or the
                // parent's color is Empty.
                if (drawParams.ControlElement.Control != null && drawParams.ControlElement.Control.Parent != null)
                {
                    backgroundColor = drawParams.ControlElement.Control.Parent.BackColor;
                }

                if ( backgroundColor == Color.Empty )
                    g.FillRectangle(drawParams.BackBrush, this.invalidArea);
                else
                {
                    // Use our parent's back color instead. This will prevent
                    // our owner's back color from leaking through
                    //
                    parentBrush = new SolidBrush(backgroundColor);
                    g.FillRectangle( parentBrush, this.invalidArea );
                }

                return true;
            }
            catch
            {
                // A false result tells the caller to drop the native surface and fall back.
                return false;
            }
            finally
            {
                if ( parentBrush != null )
                    parentBrush.Dispose();
            }
        }


        /// <summary>
        /// Initializes alpha blend graphics objects for the consolidated graphics.
        /// </summary>
        private void InitializeAlphaBlendGraphics()
        {
            IntPtr graphicsHdc = IntPtr.Zero;

            try
            {
                graphicsHdc = this.graphics.GetHdc();

                if( graphicsHdc != IntPtr.Zero )
                {
                    // Create the native api graphics.
                    //
                    this.CreateNativeWindowMethodsHelper(graphicsHdc, ref this.consolidatedDC);

                    if( this.consolidatedDC.graphics == null )
                    {
                        this.DisposeNativeWindowMethods(ref this.consolidatedDC);
                    }
                    else
                    {
                        // If we made it, make sure we aren't in low color.
                        // We will accept anything that is not paletted.
                        //
                        int bpp = NativeWindowMethods.GetDeviceCaps(this.consolidatedDC.hdc, 12 /* BITSPIXEL */);

                        // Dump native api graphics
                        //
                        if( bpp <= 8 )
                        {
                            this.DisposeNativeWindowMethods(ref this.consolidatedDC);
                        }
                    }
                }
            }
            catch( Exception )
            {
                // Dump native api graphics
                this.DisposeNativeWindowMethods(ref this.consolidatedDC);
            }

            // The screen HDC must be released on every path, including after an exception. While
            // it is held, this.graphics cannot be used for GDI+ drawing.
            if( graphicsHdc != IntPtr.Zero )
                this.graphics.ReleaseHdc(graphicsHdc);
        }

        /// <summary>
        /// Initializes alpha blend graphics objects for staging if necessary.
        /// </summary>
        private void InitializeStagingGraphics(ref UIElementDrawParams drawParams)
        {
            // If there is already a staging graphics, then we don't have to reinitialize
            //
            if (this.stagingDC.graphics != null)
                return;

            // We never do staging for print.
            if (this.IsPrint)
                return;

            // if there isn't a consolidated graphics, there isn't any point
            // to staging.  Since we have to read in the dest first for 
            // staging, we won't gain anything by doing staging as
            // we would merely be copying potentially more.  This happens 
            // in situations where the graphics isn't alpha blendable like 
            // printing or when there isn't enough memory to create the 
            // graphics.
            if (null == this.consolidatedDC.graphics)
                return;

            // Initialize and assume that we will do optimized draw next time.
            IntPtr graphicsHdc = IntPtr.Zero;

            // Get the offscreen staging graphics.
            //
            try
            {
                // Try it and delete alpha blending garbage if anything goes wrong
                //
                // Create a graphics object for BitBlt use.
                SecurityPermission securityPermission = new SecurityPermission( SecurityPermissionFlag.UnmanagedCode );
                securityPermission.Assert();

                // Get screen hdc
                //
                graphicsHdc = this.graphics.GetHdc();

                if( graphicsHdc != IntPtr.Zero )
                {
                    // Create the native system graphics.
                    //
                    this.CreateNativeWindowMethodsHelper( graphicsHdc, ref this.stagingDC );
                }
            }
            catch( Exception )
            {
                // Dump native api graphics
                this.DisposeNativeWindowMethods(ref this.stagingDC);
            }

            // Free the screen DC
            if( graphicsHdc != IntPtr.Zero )
                this.graphics.ReleaseHdc(graphicsHdc);

            // Test AlphaBlend to see if we really can use it
            //
            if (this.stagingDC.graphics != null)
            {
                try
                {
                    // A 1 x 1 trial AlphaBlend checks whether the native blend call works on this
                    // system. If it throws, the static flag turns alpha blending off for every
                    // later DrawCache instance, not only this one.
                    NativeWindowMethods.AlphaBlend(
                            this.stagingDC.hdc,
                            this.invalidArea.Left,
                            this.invalidArea.Top,
                            1, 1,
                            this.consolidatedDC.hdc,
                            this.invalidArea.Left,
                            this.invalidArea.Top,
                            1, 1,
                            100 * 65536 );
                }
                catch( Exception )
                {
                    this.DisposeNativeWindowMethods(ref this.stagingDC);
                    // Native alpha blending is not usable.
                    //
                    isAlphaBlendingPossible = false;
                }
            }

            // If something went wrong in the optimized setup, then dump the optimized staging
            // area.
            if (this.stagingDC.graphics == null)
            {
                this.isAlphaBlendingSupported = false;
                this.DisposeNativeWindowMethods(ref this.stagingDC);
            }
        }


        /// <summary>
        /// Gets the graphics object used for drawing.
        /// </summary>
        /// <param name="drawParams">The <see cref="UIElementDrawParams"/> structure which contains the context.</param>
        /// <returns>The <see cref="Graphics"/> object.</returns>
        internal Graphics GetGraphics(ref UIElementDrawParams drawParams)
        {
            // Buffers are built lazily on the first request, once InitAreas has supplied the
            // areas.
            if (!this.graphicsInitialized) this.InitializeGraphics(ref drawParams);

            // Optimized mode, print and unsupported blending all draw straight to the main surface
            // with no per-element staging.
            if ( this.IsPrint || !this.IsAlphaBlendingSupported || this.AlphaBlendMode == Win.AlphaBlendMode.Optimized )
                return this.MainGraphics;

            // The invalid area is converted into bitmap-relative coordinates, because the staging
            // and consolidated DCs are addressed by raw BitBlt and AlphaBlend calls.
            Rectangle invalidRTL = new Rectangle(
				this.invalidArea.Left - this.overallArea.Left, 
				this.invalidArea.Top - this.overallArea.Top, 
				this.invalidArea.Width, 
				this.invalidArea.Height);

            StagingContext newContext = new StagingContext(ref drawParams, invalidRTL );

            // Handle overlapped regions.
            if ( this.stagingDC.graphics != null && !this.stagingContext.IsCompatible( ref newContext ) )
            {
                this.CommitStagingArea();
            }

            // Alpha levels above 254 are fully opaque, so staging is skipped. This check runs
            // after any pending staging area has been committed, so earlier translucent drawing is
            // not lost when an opaque element follows.
            if (newContext.AlphaLevel > 254)
                return this.MainGraphics;

            // Initialize graphics for staging.
            if (this.stagingDC.graphics == null)
            {
                // Setup the native api graphics.
                //
                this.InitializeStagingGraphics( ref drawParams );

                if ( this.stagingDC.graphics == null )
                    return this.MainGraphics;

                // A newly created staging surface holds nothing to blend yet, so it starts
                // committed. The code below then copies the destination pixels into it before it
                // is handed out.
                this.stagingContext.Committed = true;
            }

            // Return the current staging graphics if it has not been committed.
            //
            if ( !this.stagingContext.Committed )
                return this.stagingDC.graphics;

            // Save the context info.
            //
            this.stagingContext = newContext;

            // Both native DCs are required for the copy and blend that follow. If either is
            // missing, drawing falls back to the main graphics.
            if ( this.stagingDC.hdc == IntPtr.Zero || this.consolidatedDC.hdc == IntPtr.Zero )
                return this.MainGraphics;

            // Return the updated staging graphics.
            //
            return this.GetNativeGraphics(ref newContext);
        }

        // Get the native api graphics.
        //
        private Graphics GetNativeGraphics(ref StagingContext newContext)
        {
            // Create a graphics object for BitBlt use.
            SecurityPermission securityPermission = new SecurityPermission( SecurityPermissionFlag.UnmanagedCode );
            securityPermission.Assert();

            // Copy the pixels from the consolidated DC to the staging DC.
            // There will be some invalid pixels in this area but they
            // will be overwritten by the element being painted - unless
            // it is opaque, but then we don't care what the invalid pixels
            // are.
            Rectangle newRect = newContext.Rect;
            // The staging DC is seeded with the current consolidated pixels for the same rect.
            // When the staging area is later alpha-blended back, unpainted pixels then blend with
            // themselves and stay unchanged.
            NativeWindowMethods.BitBltApi(
                this.stagingDC.hdc, 
                newRect.Left, 
                newRect.Top, 
                newRect.Width, 
                newRect.Height,
                this.consolidatedDC.hdc,
                newRect.Left,
                newRect.Top,
                0x00CC0020 /* SRCCOPY */);

            // Copy the Graphics clip region to the staging Graphics.
            this.CopyClipRegion( this.stagingDC.graphics, this.consolidatedDC.graphics );

            return this.stagingDC.graphics;
        }


        // Copy the graphics region from the source to the target.
        //
        private void CopyClipRegion(Graphics target, Graphics source)
        {
            // Copy the Graphics clip region to the staging Graphics.
            //
            try
            {
                // The Clip getter returns a copy, so the region is disposed after it is assigned.
                // A failure is only traced, and the target keeps its previous clip.
                Region clipRegion = source.Clip;
                target.Clip = clipRegion;
                if (clipRegion != null)
                    clipRegion.Dispose();
            }
            catch (Exception e)
            {
                Trace.WriteLine(e, TraceCategory.ControlLayout, System.Diagnostics.TraceLevel.Info);
            }
        }

        /// <summary>
        /// These areas must be set before the first GetGraphics call. Every buffer size and offset
        /// is derived from them.
        /// </summary>
        internal void InitAreas(Rectangle overallArea, Rectangle invalidArea)
        {
            this.overallArea = overallArea;
            this.invalidArea = invalidArea;
        }


        // Helper to flush cached graphics to get native graphics
        // and GDI+ graphics drawn properly
        //
        private void FlushCachedGraphics()
        {
            // For print, nothing was buffered, because InitializeGraphics returns early and
            // staging is never created.
            if (this.IsPrint)
                return;

            // When a double buffer exists, the consolidated DC was never created, because
            // InitializeGraphics returns before the double buffer is made whenever consolidation
            // succeeds. Copying the bitmap is therefore the only flush needed on that path.
            if( null != this.doubleBufferBitmap )
            {
                this.graphics.DrawImage( this.doubleBufferBitmap, this.invalidArea,
                    this.invalidArea.Left  - this.overallArea.Left,
                    this.invalidArea.Top   - this.overallArea.Top,
                    this.invalidArea.Width, 
                    this.invalidArea.Height, 
                    GraphicsUnit.Pixel );
                
                return;
            }

            // Any pending staging area must be blended into the consolidated DC before that DC is
            // copied to the screen. Otherwise the last translucent element would be missing from
            // the output.
            this.CommitStagingArea();

            if( this.consolidatedDC.hdc == IntPtr.Zero )
                return;

            this.FlushNativeCachedGraphics();
        }


        // Flush cached graphics to get native graphics and GDI+ graphics drawn properly
        //
        private void FlushNativeCachedGraphics()
        {
            IntPtr screenDC = IntPtr.Zero;

            // BitBlt can throw if security manager does not grant AllPermissions permission.
            // Protect us
            try
            {
                SecurityPermission securityPermission = new SecurityPermission( SecurityPermissionFlag.UnmanagedCode );
                securityPermission.Assert();

                // We want to draw each element into the main dc without any
                // scaling.
                //
                Point[] points = new Point[] { invalidArea.Location };
                // Only the destination point goes through the screen graphics' transform. BitBlt
                // copies pixels one-to-one with no scaling, and the source offset is relative to
                // the memory bitmap.
                Matrix t = this.graphics.Transform;
                t.TransformPoints( points );
                t.Dispose( );
                // GetHdc is taken after reading the Transform, because the Graphics cannot be used
                // while its HDC is held. The finally block releases it even if BitBltApi throws.
                screenDC = this.graphics.GetHdc();

                // We need to use the BitBltApi since this call is going to be causing
                // a bitmap to be stretched.
                NativeWindowMethods.BitBltApi(
                    screenDC,
                    points[ 0 ].X,
                    points[ 0 ].Y,
                    this.invalidArea.Width, 
                    this.invalidArea.Height,
                    this.consolidatedDC.hdc,
                    this.invalidArea.Left  - this.overallArea.Left, 
                    this.invalidArea.Top   - this.overallArea.Top, 
                    0x00CC0020 /* SRCCOPY */);
            }
            finally
            {
                // Release the screen DC.
                //
                if (screenDC != IntPtr.Zero)
                    this.graphics.ReleaseHdc(screenDC);
            }
        }


        /// <summary>
        /// Blends the staging surface into the consolidated surface once and marks it committed. It
        /// returns early for print, when there is no staging DC, or when the area is already
        /// committed, so calling it repeatedly is harmless. A zero alpha level only sets the
        /// committed flag and copies nothing, so the staged pixels are dropped.
        /// </summary>
        private void CommitStagingArea()
        {
            // Quick out
            if (this.IsPrint ||
                this.stagingDC.hdc == IntPtr.Zero ||
                this.stagingContext.Committed )
                return;

            // We should only commit the staging area if color staging is used.
            if ( this.stagingDC.hdc != IntPtr.Zero )
            {
                if ( this.stagingContext.AlphaLevel > 0 )
                {
                    SecurityPermission securityPermission = new SecurityPermission( SecurityPermissionFlag.UnmanagedCode );
                    securityPermission.Assert();

                    // Use native windowing commit area
                    //
                    this.CommitNativeStagingArea();
                }
            }

            this.stagingContext.Committed = true;
        }


        // Blend the staging area into the consolidated graphics.
        //
        private void CommitNativeStagingArea()
        {
            // The staging rect is already relative to the memory bitmap, because GetGraphics
            // subtracts overallArea from invalidArea. Source and destination therefore use the
            // same coordinates. The alpha level is shifted left 16 bits into the blend-function
            // value passed to AlphaBlend. For example, a level of 128 is passed as 128 * 65536 =
            // 8388608.
            Rectangle newRect = this.stagingContext.Rect;

            // Copy the staging graphics contents to the target.
            NativeWindowMethods.AlphaBlend(this.consolidatedDC.hdc, 
                newRect.Left, 
                newRect.Top,
                newRect.Width,
                newRect.Height,
                this.stagingDC.hdc,
                newRect.Left,
                newRect.Top,
                newRect.Width,
                newRect.Height,
                this.stagingContext.AlphaLevel * 65536 );

            // Copy the Graphics clip region to the target Graphics.
            this.CopyClipRegion( this.consolidatedDC.graphics, this.stagingDC.graphics );
        }
        #region DisposeDoubleBffer
        // Free the double buffer resources.
        //
        private void DisposeDoubleBuffer() 
        {
            if (this.doubleBufferGraphics != null)
            {
                this.doubleBufferGraphics.Dispose();
                this.doubleBufferGraphics = null;
            }

            if (this.doubleBufferBitmap != null)
            {
                this.doubleBufferBitmap.Dispose();
                this.doubleBufferBitmap = null;
            }
        }
        #endregion DisposeDoubleBffer

        #region DisposeNativeWindowMethods

        private void DisposeNativeWindowMethods(ref NativeMemoryDCData data)
        {
            if (data.graphics != null)
            {
                data.graphics.Dispose();
                data.graphics = null;
            }

            if (data.hdc != IntPtr.Zero)
            {
                // The original bitmap is selected back into the DC before the DC is deleted. The
                // DIB section is deleted after that, once it is no longer selected.
                if(data.hbitmapOld != IntPtr.Zero)
                    NativeWindowMethods.SelectObject(data.hdc, data.hbitmapOld);

                NativeWindowMethods.DeleteDC(data.hdc);
                data.hdc = IntPtr.Zero;
            }

            if (data.hbitmap != IntPtr.Zero)
            {
                NativeWindowMethods.DeleteObject(data.hbitmap);
                data.hbitmap = IntPtr.Zero;
            }
        }
        #endregion DisposeNativeWindowMethods

        // Get the background brush.
        //
        internal Brush GetBackBrush( Color color ) 
        {
            // The backBrush is always solid.
            //
            if (this.backBrush == null || color != this.backBrushColor )
            {
                // An existing SolidBrush is recolored in place rather than replaced. Callers
                // holding the returned brush will see its color change on the next call.
                if ( (this.backBrush is SolidBrush) )
                {
                    this.backBrushColor = color;
                    // Transparent is kept exactly, so that GetNearestColor does not turn it into
                    // an opaque color.
                    if ( this.backBrushColor == Color.Transparent )
                        ((SolidBrush)this.backBrush).Color = color;
                    else
                        ((SolidBrush)this.backBrush).Color = this.MainGraphics.GetNearestColor( color );
                }
                else
                {
                    if (this.backBrush != null) this.backBrush.Dispose();

                    this.backBrushColor = color;
                    if ( this.backBrushColor == Color.Transparent )
                        this.backBrush = new SolidBrush(Color.Transparent);
                    else
                        this.backBrush = new SolidBrush( this.MainGraphics.GetNearestColor(this.backBrushColor) );
                }
            }

            return this.backBrush;
        }

        // Draw back color.
        //
        internal void DrawBackColor( 
            Control control,
            Graphics graphics, 
            ref AppearanceData appearanceData,
            Rectangle rect, 
            Rectangle invalidRect, 
            bool enabled, 
            AlphaBlendMode alphaBlendMode )
        {
            DrawUtility.DrawBackColor( control, graphics, ref appearanceData, rect,
                invalidRect, enabled, this, alphaBlendMode );
        }

        // Get the hatch brush.
        //
        internal HatchBrush GetHatchBrush(HatchStyle style, Color color1, Color color2) 
        {
            // The stored hatch colors are the converted ones, but the comparison uses the raw
            // arguments. A color that GetNearestColor changes will therefore rebuild the brush on
            // every call.
            if (    this.hatchBrush == null || 
                    this.hatchStyle != style ||
                    this.hatchBrushColor1 != color1 ||
                    this.hatchBrushColor2 != color2 )
            {
                if (this.hatchBrush != null) 
                    this.hatchBrush.Dispose();

                Color convertedColor1;

                if (color1 == Color.Transparent)
                    convertedColor1 = Color.Transparent;
                else
                    convertedColor1 = this.MainGraphics.GetNearestColor(color1);

                Color convertedColor2;

                if (color2 == Color.Transparent)
                    convertedColor2 = Color.Transparent;
                else
                    convertedColor2 = this.MainGraphics.GetNearestColor(color2);

                this.hatchBrushColor1 = convertedColor1;
                this.hatchBrushColor2 = convertedColor2;
                this.hatchStyle = style;
                this.hatchBrush = new HatchBrush(style, convertedColor1, convertedColor2);
            }

            return this.hatchBrush;
        }

        // Get the text brush.
        //
        internal Brush GetTextBrush(Color color) 
        {
            if  (   this.textBrush == null || color != this.textBrushColor )
            {
                if (this.textBrush != null) this.textBrush.Dispose();

                this.textBrushColor = color;
                if ( this.textBrushColor == Color.Transparent )
                    this.textBrush = new SolidBrush( Color.Transparent );
                else
                    this.textBrush = new SolidBrush( this.MainGraphics.GetNearestColor(this.textBrushColor) );
            }

            return this.textBrush;
        }

        // Get the pen.
        //
        internal Pen GetPen(PenType penType, Color color) 
        {
            // For color-derived types the cache key is the input color. The stored pen holds the
            // derived color. For example, a Dark pen keyed on Red draws in DrawUtility.Dark(Red).
            Color penTypeColor = color;

            // If there is already a pen of the specified type, we don't need
            // to check the state of existing pens or whether we should use a
            // system pen. We only need to update the pen color
            //
            if (this.pen[(int)penType] == null || color != this.penColor[(int)penType])
            {
                switch( penType )
                {
                    case PenType.Dark:
                        penTypeColor = DrawUtility.Dark( color );
                        break;
                    case PenType.DarkDark:
                        penTypeColor = DrawUtility.DarkDark( color );
                        break;
                    case PenType.Light:
                        penTypeColor = DrawUtility.Light( color );
                        break;
                    case PenType.LightLight:
                        penTypeColor = DrawUtility.LightLight( color );
                        break;
                    case PenType.Control:
                        // For a fully opaque color, the shared system pen is returned and never
                        // cached. For a translucent color, the system color is used with the
                        // caller's alpha.
                        if (color.A != 255)
                            penTypeColor = Color.FromArgb(color.A, SystemColors.Control);
                        else
                            return SystemPens.Control;

                        break;
                    case PenType.ControlLight:
                        if (color.A != 255)
                            penTypeColor = Color.FromArgb(color.A, SystemColors.ControlLight);
                        else
                            return SystemPens.ControlLight;

                        break;
                    case PenType.ControlLightLight:
                        if (color.A != 255)
                            penTypeColor = Color.FromArgb(color.A, SystemColors.ControlLightLight);
                        else
                            return SystemPens.ControlLightLight;

                        break;
                    case PenType.ControlDark:
                        if (color.A != 255)
                            penTypeColor = Color.FromArgb(color.A, SystemColors.ControlDark);
                        else
                            return SystemPens.ControlDark;

                        break;
                    case PenType.ControlDarkDark:
                        if (color.A != 255)
                            penTypeColor = Color.FromArgb(color.A, SystemColors.ControlDarkDark);
                        else
                            return SystemPens.ControlDarkDark;

                        break;
                }
            }

            // A new pen is only corrected with GetNearestColor. A recolored existing pen takes
            // penTypeColor as is.
            if ( this.pen[(int)penType] == null )
            {
                this.penColor[(int)penType] = color;
                this.pen[(int)penType] = new Pen( 
                    penTypeColor == Color.Transparent ? penTypeColor : this.MainGraphics.GetNearestColor(penTypeColor) );
                // Dash and dot styles are set only when the pen is created. Recoloring keeps them,
                // because each PenType has its own slot.
                if (penType == PenType.Dashed)
                    this.pen[(int)penType].DashStyle = DashStyle.Dash;
                else if (penType == PenType.Dotted)
                    this.pen[(int)penType].DashStyle = DashStyle.Dot;
            }
            else if (color != this.penColor[(int)penType])
            {
                this.pen[(int)penType].Color = penTypeColor;
                this.penColor[(int)penType] = color;
            }

            return this.pen[(int)penType];
        }

        /// <summary>
        /// Draws a border or boundary.
        /// </summary>
        /// <param name="gr">Graphics object to use for drawing.</param>
        /// <param name="style">Border Style.</param>
        /// <param name="sides">Sides on which to draw the border.</param>
        /// <param name="borderColor">Color of the border.</param>
        /// <param name="borderColor3DBase">Alternate color used for 3D drawing.</param>
        /// <param name="rect">Rectangle to enclose the border.</param>
        /// <param name="invalidRect">Invalid rectangle.</param>
        /// <param name="flatMode">Flat Mode.</param>
		internal void DrawBorders( Graphics gr, UIElementBorderStyle style, Border3DSide sides, 
            Color borderColor, Color borderColor3DBase, Rectangle rect, 
            Rectangle invalidRect, bool flatMode ) 
        {
            Pen penLeftTop = null;
            Pen penRightBottom = null;
            Pen penLeftTopAlt = null;
            Pen penRightBottomAlt = null;

            // Zero sides, a None style, or a zero style value draws nothing.
            if ( sides == (Border3DSide)0 ) return;

            if ( style == UIElementBorderStyle.None || style == 0)
                return;

            // Flat mode and print map the style through AdjustBorderStyle before the pens are
            // chosen.
            style = DrawUtility.AdjustBorderStyle( style, flatMode || this.IsPrint );

            switch ( style )
            {
                case UIElementBorderStyle.Solid:
                    penLeftTop = this.GetPen( PenType.Solid, borderColor );
                    penRightBottom = penLeftTop;
                    break;
                case UIElementBorderStyle.Dashed:
                    penLeftTop = this.GetPen( PenType.Dashed, borderColor );
                    penRightBottom = penLeftTop;
                    break;
                case UIElementBorderStyle.Dotted:
                    penLeftTop = this.GetPen( PenType.Dotted, borderColor );
                    penRightBottom = penLeftTop;
                    break;
                case UIElementBorderStyle.InsetSoft:
                    // in the control color region these pens should be system known pens
                    if ( borderColor3DBase == SystemColors.Control )
                    {
                        penLeftTop = this.GetPen( PenType.ControlDark, borderColor3DBase );
                        penRightBottom = this.GetPen( PenType.ControlLightLight, borderColor3DBase );
                    }
                    else
                    {
                        penLeftTop = this.GetPen( PenType.Dark, borderColor3DBase );
                    penRightBottom = this.GetPen( PenType.LightLight, borderColor3DBase );
                    }
                    break;
                case UIElementBorderStyle.RaisedSoft:
                    // in the control color region these pens should be system known pens
                    if ( borderColor3DBase == SystemColors.Control )
                    {
                        penLeftTop = this.GetPen( PenType.ControlLightLight, borderColor3DBase );
                        penRightBottom = this.GetPen( PenType.ControlDark, borderColor3DBase );
                    }
                    else
                    {
                        penLeftTop = this.GetPen( PenType.LightLight, borderColor3DBase );
                        penRightBottom = this.GetPen( PenType.Dark, borderColor3DBase );
                    }
                    break;
                case UIElementBorderStyle.Inset:
                    // in the control color region these pens should be system known pens
                    if ( borderColor3DBase == SystemColors.Control )
                    {
                        penLeftTop = this.GetPen( PenType.ControlDark, borderColor3DBase );
                        penRightBottom = this.GetPen( PenType.ControlLightLight, borderColor3DBase );
                        penLeftTopAlt = this.GetPen( PenType.ControlDarkDark, borderColor3DBase );
                        penRightBottomAlt = this.GetPen( PenType.ControlLight, borderColor3DBase );
                    }
                    else
                    {
                        penLeftTop = this.GetPen( PenType.Dark, borderColor3DBase );
                        penRightBottom = this.GetPen( PenType.LightLight, borderColor3DBase );
                        penLeftTopAlt = this.GetPen( PenType.DarkDark, borderColor3DBase );
                        penRightBottomAlt = this.GetPen( PenType.Light, borderColor3DBase );
                    }
                    break;
                case UIElementBorderStyle.Raised:
                    // in the control color region these pens should be system known pens
                    if ( borderColor3DBase == SystemColors.Control )
                    {
                        penLeftTop = this.GetPen( PenType.ControlLight, borderColor3DBase );
                        penRightBottom = this.GetPen( PenType.ControlDarkDark, borderColor3DBase );
                        penLeftTopAlt = this.GetPen( PenType.ControlLightLight, borderColor3DBase );
                        penRightBottomAlt = this.GetPen( PenType.ControlDark, borderColor3DBase );
                    }
                    else
                    {
                        penLeftTop = this.GetPen( PenType.Light, borderColor3DBase );
                        penRightBottom = this.GetPen( PenType.DarkDark, borderColor3DBase );
                        penLeftTopAlt = this.GetPen( PenType.LightLight, borderColor3DBase );
                        penRightBottomAlt = this.GetPen( PenType.Dark, borderColor3DBase );
                    }
                    break;
                case UIElementBorderStyle.Etched:
                    // in the control color region these pens should be system known pens
                    if ( borderColor3DBase == SystemColors.Control )
                    {
                        penLeftTop = this.GetPen( PenType.ControlDark, borderColor3DBase );
                        penRightBottom = this.GetPen( PenType.ControlLightLight, borderColor3DBase );
                        penLeftTopAlt = this.GetPen( PenType.ControlLightLight, borderColor3DBase );
                        penRightBottomAlt = this.GetPen( PenType.ControlDark, borderColor3DBase );
                    }
                    else
                    {
                        penLeftTop = this.GetPen( PenType.Dark, borderColor3DBase );
                        penRightBottom = this.GetPen( PenType.LightLight, borderColor3DBase );
                        penLeftTopAlt = this.GetPen( PenType.LightLight, borderColor3DBase );
                        penRightBottomAlt = this.GetPen( PenType.Dark, borderColor3DBase );
                    }
                    break;
                default:
                    break;
            }

            // For two-line styles, the inner line is drawn one pixel inside the outer line and
            // before it.
            if ( penLeftTopAlt != null )
            {
                Rectangle rectAlt = rect;
                rectAlt.Inflate( -1, -1 );
                this.DrawBordersHelper( gr, sides, penLeftTopAlt, penRightBottomAlt, rectAlt, invalidRect );
            }

            this.DrawBordersHelper( gr, sides, penLeftTop, penRightBottom, rect, invalidRect );
        }

        /// <summary>
        /// Draws button border.
        /// </summary>
        /// <param name="gr">Graphics object.</param>
        /// <param name="buttonStyle">Button style.</param>
        /// <param name="buttonState">Button state.</param>
        /// <param name="sides">Sides of the border to be drawn.</param>
        /// <param name="borderColor3DBase">Base color used for 3D drawing.</param>
        /// <param name="borderColor">Border color.</param>
        /// <param name="rect">Rectangle to be drawn in.</param>
        /// <param name="invalidRect">Invalid rectangle.</param>
        /// <param name="flatMode">Flat Mode.</param>        
		internal void DrawButtonBorders( Graphics gr, UIElementButtonStyle buttonStyle,
            UIElementButtonState buttonState, Border3DSide sides, Color borderColor3DBase,
            Color borderColor, Rectangle rect, Rectangle invalidRect, bool flatMode ) 
		{
			Pen penLeftTop = null;
			Pen penRightBottom = null;
			Pen penLeftTopAlt = null;
			Pen penRightBottomAlt = null;
            Pen penIndicator = null;

			// always check to see if the borderColor is the
            // same as the Control color as we will then want to use Pens that
            // are known at design time
            //
            bool controlColorExists = ( borderColor3DBase == SystemColors.Control );

			if ( (int)sides == 0 ) return;

			// A zero button style is treated as Button.
			if ( (int)buttonStyle == 0 ) 
				buttonStyle = UIElementButtonStyle.Button;

			buttonStyle = DrawUtility.AdjustedButtonStyle( buttonStyle, flatMode || this.IsPrint);

            bool isStateButtonDown = ((buttonState & UIElementButtonState.StateButtonDown) == UIElementButtonState.StateButtonDown);
            bool isIndetminate = ((buttonState & UIElementButtonState.Indeterminate) == UIElementButtonState.Indeterminate );
            bool isInactive = ((buttonState & UIElementButtonState.Inactive) == UIElementButtonState.Inactive );
            // The Inactive bit is cleared so it cannot affect border selection.
            if ( isInactive )
            {
                // The inactive element state is not intended to be used with borders.
                buttonState &= ~UIElementButtonState.Inactive;
            }
			bool isMouseDown = ((buttonState & UIElementButtonState.MouseDown) == UIElementButtonState.MouseDown );
			bool isMouseOver = ((buttonState & UIElementButtonState.MouseOver) == UIElementButtonState.MouseOver );

			// Toggled-down and indeterminate states are drawn as pressed, with the mouse down and
			// over it.
			if ( isStateButtonDown || isIndetminate )
			{
                isMouseDown = isMouseOver = true;
			}

			switch ( buttonStyle ) 
			{
				case UIElementButtonStyle.Borderless:
					return;
					
				case UIElementButtonStyle.Button3D: 
				{
					if (isMouseDown && isMouseOver)
					{
                        Pen pen = controlColorExists ? SystemPens.ControlDark : this.GetPen( PenType.Dark, borderColor3DBase );
                        penLeftTop = pen;
                        penRightBottom = pen;
					}
					else
					{
                        // in the control color region these pens should be system known pens
                        penLeftTop = controlColorExists ? SystemPens.ControlLight : this.GetPen( PenType.Light, borderColor3DBase );
                        penRightBottom = controlColorExists ? SystemPens.ControlDarkDark : this.GetPen( PenType.DarkDark, borderColor3DBase );
                        penLeftTopAlt = controlColorExists ? SystemPens.ControlLightLight : this.GetPen( PenType.LightLight, borderColor3DBase );
                        penRightBottomAlt = controlColorExists ? SystemPens.ControlDark : this.GetPen( PenType.Dark, borderColor3DBase );
					}

					break;
				}
				case UIElementButtonStyle.Button:
                case UIElementButtonStyle.Popup:
				case UIElementButtonStyle.PopupBorderless:
				case UIElementButtonStyle.Button3DOldStyle:
				{
					if (isMouseDown && isMouseOver)
					{
						// Down
                        // in the control color region these pens should be system known pens
                        if ( buttonStyle == UIElementButtonStyle.Button3DOldStyle )
                        {
                            penLeftTop = controlColorExists ? SystemPens.ControlDarkDark : this.GetPen( PenType.DarkDark, borderColor3DBase );
                            penRightBottom = controlColorExists ? SystemPens.ControlLightLight : this.GetPen( PenType.LightLight, borderColor3DBase );
                            penLeftTopAlt = controlColorExists ? SystemPens.ControlDark : this.GetPen( PenType.Dark, borderColor3DBase );
                            penRightBottomAlt = controlColorExists ? SystemPens.ControlLight : this.GetPen( PenType.Light, borderColor3DBase );
                        }
                        else
                        {
                            Pen pen = controlColorExists ? SystemPens.ControlDark : this.GetPen( PenType.Dark, borderColor3DBase );
                            penLeftTop = pen;
                            penRightBottom = pen;
                        }
					}
					else if ((buttonStyle == UIElementButtonStyle.Button || buttonStyle == UIElementButtonStyle.Button3DOldStyle) || isMouseOver || isMouseDown)
					{
						// Up
                        // in the control color region these pens should be system known pens
                        penLeftTop = controlColorExists ? SystemPens.ControlLightLight : this.GetPen( PenType.LightLight, borderColor3DBase );
                        penRightBottom = controlColorExists ? SystemPens.ControlDarkDark : this.GetPen( PenType.DarkDark, borderColor3DBase );
                        penLeftTopAlt = controlColorExists ? SystemPens.ControlLight : this.GetPen( PenType.Light, borderColor3DBase );
                        penRightBottomAlt = controlColorExists ? SystemPens.ControlDark : this.GetPen( PenType.Dark, borderColor3DBase );
					}
					else if ( buttonStyle == UIElementButtonStyle.Popup )
					{
                        // in the control color region these pens should be system known pens
                        Pen pen = controlColorExists ? SystemPens.ControlDark : this.GetPen( PenType.Dark, borderColor3DBase );
                        penLeftTop = pen;
                        penRightBottom = pen;
					}
					else
					{
						// return here if we don't draw the border
						return;
					}

					break;
				}
				case UIElementButtonStyle.ButtonSoft:
                case UIElementButtonStyle.PopupSoft:
				case UIElementButtonStyle.PopupSoftBorderless:
				{
					if (isMouseDown && isMouseOver)
					{
						// Down
                        // in the control color region these pens should be system known pens
                        penLeftTop = controlColorExists ? SystemPens.ControlDark : this.GetPen( PenType.Dark, borderColor3DBase );
                        penRightBottom = controlColorExists ? SystemPens.ControlLightLight : this.GetPen( PenType.LightLight, borderColor3DBase );
					}
					else if ( buttonStyle == UIElementButtonStyle.ButtonSoft || isMouseOver || isMouseDown )
					{
						// Up
                        // in the control color region these pens should be system known pens
                        penLeftTop = controlColorExists ? SystemPens.ControlLightLight : this.GetPen( PenType.LightLight, borderColor3DBase );
                        penRightBottom = controlColorExists ? SystemPens.ControlDark : this.GetPen( PenType.Dark, borderColor3DBase );
					}
					else if ( buttonStyle == UIElementButtonStyle.PopupSoft)
					{
                        // in the control color region these pens should be system known pens
                        Pen pen = controlColorExists ? SystemPens.ControlDark : this.GetPen( PenType.Dark, borderColor3DBase );
                        penLeftTop = pen;
                        penRightBottom = pen;
					}
					else
					{
						// return here if we don't draw the border
						return;
					}

					break;
				}
				case UIElementButtonStyle.Flat:
				case UIElementButtonStyle.FlatBorderless:
				{
					if( buttonStyle == UIElementButtonStyle.Flat || isMouseDown || isMouseOver )
					{
						penLeftTop = this.GetPen( PenType.Solid, borderColor );					
						penRightBottom = penLeftTop;
					}
					else
					{
						// return here if we don't draw the border
						return;
					}
				}
				break;
				case UIElementButtonStyle.OfficeXPToolbarButton:
				{
					if( isMouseDown || isMouseOver )
					{
						// These pens are created for this call rather than cached. They are
						// disposed through penIndicator after drawing.
						penLeftTop = new Pen(Shared.XPItemColor.HighlightBorder);					
						penRightBottom = penLeftTop;
						penIndicator = penLeftTop;
					}
					else
					{
						// return here if we don't draw the border
						return;
					}
				}
				break;
				case UIElementButtonStyle.Office2003ToolbarButton:
				{
					if( isMouseDown || isMouseOver )
					{
						penLeftTop = new Pen(Office2003Colors.ToolBorder);					
						penRightBottom = penLeftTop;
						penIndicator = penLeftTop;
					}
					else
					{
						return;
					}
				}
				break;
				case UIElementButtonStyle.WindowsXPCommandButton:
				{
					Color controlFrameColor = XPItemColor.ColorFromHLS(borderColor3DBase.GetHue(), (borderColor3DBase.GetBrightness() * 0.896f), (borderColor3DBase.GetSaturation() * 0.554f));
					Color controlHighlightColor = XPItemColor.ColorFromHLS(borderColor3DBase.GetHue(), (borderColor3DBase.GetBrightness() * 0.967f), (borderColor3DBase.GetSaturation() * 0.807f));
					Color controlHighlightColorAlt = SystemColors.ControlLightLight;
                    Color shadowFrameColor = XPItemColor.ColorFromHLS(SystemColors.Highlight.GetHue() * 0.87f, (SystemColors.Highlight.GetBrightness() / 0.67f), (SystemColors.Highlight.GetSaturation() * 0.167f));
					Color shadowEdgeColor = (XPThemes.IsThemeActive == true ) ? XPThemes.Button.ButtonAccentColor : Color.FromArgb(248, 178, 48);
					Color shadowEdgeColor2 = XPItemColor.ColorFromHLS(shadowEdgeColor.GetHue(), (shadowEdgeColor.GetBrightness() * 0.776f), (shadowEdgeColor.GetSaturation() * 1.071f));
					Color shadowHighlightColor = XPItemColor.ColorFromHLS(shadowEdgeColor.GetHue(), (shadowEdgeColor.GetBrightness() * 1.323f), (shadowEdgeColor.GetSaturation() * 1.323f));
					Pen pen = null;

					// Segment 1 is the outer top-left line, skipped while the mouse is down.
					// Segment 2 is the outer bottom-right line. Segments 3 and 4 are inner rings,
					// drawn only when not flat and not pressed. When the mouse is over the button,
					// those two segments reuse the previous pen and sides on the inset rect.
					for ( int segment = 1; segment <= 4; segment++ )
					{
						Rectangle region = rect;
						if ( segment == 1 )
						{
							if ( isMouseDown )
								continue;
							else
							{
								if ( flatMode )
									pen = this.GetPen(PenType.Solid, controlFrameColor);
								else
									pen = this.GetPen(PenType.Solid, controlHighlightColorAlt);
							}
							sides = Border3DSide.Left | Border3DSide.Top;
						}
						else if ( segment == 2 )
						{
							if ( flatMode )
								pen = this.GetPen(PenType.Solid, controlFrameColor);
							else
								pen = this.GetPen(PenType.Solid, shadowFrameColor);
							sides = Border3DSide.Right | Border3DSide.Bottom;
						}
						else if ( !flatMode && segment == 3 )
						{
							if ( !isMouseDown )
							{
								region.Inflate(-1, -1);
								if ( !isMouseOver )
								{
									pen = this.GetPen(PenType.Solid, controlFrameColor);
									sides = Border3DSide.Right | Border3DSide.Bottom;
								}
							}
						}
						else if ( !flatMode && segment == 4 )
						{
							if ( !isMouseDown )
							{
								region.Inflate(-2, -2);
								if ( !isMouseOver )
								{
									pen = this.GetPen(PenType.Solid, controlHighlightColor);
									sides = Border3DSide.Right | Border3DSide.Bottom;
								}
							}
						}

						this.DrawBordersHelper(gr, sides, pen, pen, region, invalidRect);
					}

					// The hover accent draws lines just inside the top and bottom edges, plus
					// gradient side strips. These are two pixels wide, or one pixel in flat mode.
					if ( isMouseOver && !isMouseDown )
					{
						Rectangle framingRectangle = rect;
						framingRectangle.Inflate(-1, -1);
						pen = this.GetPen(PenType.Solid, shadowEdgeColor2);
						Point p1 = new Point(framingRectangle.Left, framingRectangle.Bottom - 1);
						Point p2 = new Point(framingRectangle.Right - 1, framingRectangle.Bottom - 1);
						gr.DrawLine(pen, p1, p2);
						if ( !flatMode )
						{
							p1 = new Point(framingRectangle.Left, framingRectangle.Bottom - 2);
							p2 = new Point(framingRectangle.Right - 1, framingRectangle.Bottom - 2);
							gr.DrawLine(pen, p1, p2);
						}
						pen = this.GetPen(PenType.Solid, shadowHighlightColor);
						p1 = new Point(framingRectangle.Left, framingRectangle.Top);
						p2 = new Point(framingRectangle.Right - 1, framingRectangle.Top);
						gr.DrawLine(pen, p1, p2);
						if ( !flatMode )
						{
							p1 = new Point(framingRectangle.Left, framingRectangle.Top + 1);
							p2 = new Point(framingRectangle.Right - 1, framingRectangle.Top + 1);
							gr.DrawLine(pen, p1, p2);
						}
            
						Brush graduateBrush = new System.Drawing.Drawing2D.LinearGradientBrush(rect, shadowHighlightColor, shadowEdgeColor2, System.Drawing.Drawing2D.LinearGradientMode.Vertical);
						if ( !flatMode )
						{
							framingRectangle = new Rectangle(rect.Left + 1, rect.Top + 2, 2, rect.Height - 4);
							gr.FillRectangle(graduateBrush, framingRectangle);
							framingRectangle = new Rectangle(rect.Right - 3, rect.Top + 2, 2, rect.Height - 4);
							gr.FillRectangle(graduateBrush, framingRectangle);
						}
						else
						{
							framingRectangle = new Rectangle(rect.Left + 1, rect.Top + 1, 1, rect.Height - 2);
							gr.FillRectangle(graduateBrush, framingRectangle);
							framingRectangle = new Rectangle(rect.Right - 2, rect.Top + 1, 1, rect.Height - 2);
							gr.FillRectangle(graduateBrush, framingRectangle);
						}
						graduateBrush.Dispose();
					}
					return;
				}
				case UIElementButtonStyle.ButtonSoftExtended:
				{
					if (isMouseDown && isMouseOver)
					{
						// Down
                        // in the control color region these pens should be system known pens
                        penLeftTop = controlColorExists ? SystemPens.ControlDarkDark : this.GetPen( PenType.DarkDark, borderColor3DBase );
                        penRightBottom = controlColorExists ? SystemPens.ControlLightLight : this.GetPen( PenType.LightLight, borderColor3DBase );
                        penLeftTopAlt = controlColorExists ? SystemPens.ControlDark : this.GetPen( PenType.Dark, borderColor3DBase );
                        penRightBottomAlt = controlColorExists ? SystemPens.ControlLight : this.GetPen( PenType.Light, borderColor3DBase );
					}
					else if ( isMouseOver ^ isMouseDown )
					{
						// Up or Selected
                        // in the control color region these pens should be system known pens
                        penLeftTop = controlColorExists ? SystemPens.ControlLightLight : this.GetPen( PenType.LightLight, borderColor3DBase );
                        penRightBottom = controlColorExists ? SystemPens.ControlDarkDark : this.GetPen( PenType.DarkDark, borderColor3DBase );
                        penLeftTopAlt = controlColorExists ? SystemPens.ControlLight : this.GetPen( PenType.Light, borderColor3DBase );
                        penRightBottomAlt = controlColorExists ? SystemPens.ControlDark : this.GetPen( PenType.Dark, borderColor3DBase );

					}
					else
					{
						// in the control color region these pens should be system known pens
                        penLeftTop = controlColorExists ? SystemPens.ControlLightLight : this.GetPen( PenType.LightLight, borderColor3DBase );
                        penRightBottom = controlColorExists ? SystemPens.ControlDark : this.GetPen( PenType.Dark, borderColor3DBase );
					}

					break;
				}
			}

			if ( penLeftTopAlt != null ) 
			{
				Rectangle rectAlt = rect;
				rectAlt.Inflate( -1, -1 );
				this.DrawBordersHelper( gr, sides, penLeftTopAlt, penRightBottomAlt, rectAlt, invalidRect );
			}

			this.DrawBordersHelper( gr, sides, penLeftTop, penRightBottom, rect, invalidRect );

            if ( penIndicator != null )
            {
                penIndicator.Dispose();
            }
        }


        /// <summary>
        /// Internal helper function to draw border lines.
        /// </summary>
        /// <param name="gr">Graphics object.</param>
        /// <param name="sides">Sides of the border to draw.</param>
        /// <param name="leftTopPen">Pen to use for drawing the top and left sides.</param>
        /// <param name="rightBottomPen">Pen to use for drawing right and bottom sides.</param>
        /// <param name="rect">Rectangle to be drawn in.</param>
        /// <param name="invalidRect">Invalid rectangle.</param>
        private void DrawBordersHelper( Graphics gr, Border3DSide sides, Pen leftTopPen, Pen rightBottomPen, 
                                        Rectangle rect, Rectangle invalidRect ) 
        {
            // Each side is drawn only if the invalid rect reaches that edge. Lines use an
            // inclusive width and height minus one. For example, a rect of (0,0,10,10) draws the
            // right side at x = 9.
            Rectangle drawRect = Rectangle.Intersect( rect, invalidRect );
            Rectangle rr = rect;
            rr.Width -= 1;
            rr.Height -= 1;

            if ( (sides & Border3DSide.Left) != 0 && invalidRect.Left <= rr.Left )
                gr.DrawLine(leftTopPen, rr.Left, rr.Bottom, rr.Left, rr.Top); // Left
            if ( (sides & Border3DSide.Top) != 0 && invalidRect.Top <= rr.Top )
                gr.DrawLine(leftTopPen, rr.Left, rr.Top, rr.Right, rr.Top); // Top
            if ( (sides & Border3DSide.Right) != 0 && invalidRect.Right >= (rr.Right - 1) )
                gr.DrawLine(rightBottomPen, rr.Right, rr.Top, rr.Right, rr.Bottom); // Right
            if ( (sides & Border3DSide.Bottom) != 0 && invalidRect.Bottom >= (rr.Bottom - 1) )
                gr.DrawLine(rightBottomPen, rr.Right, rr.Bottom, rr.Left, rr.Bottom); // Bottom
        }

        /// <summary>
        /// Draws arrow indicator for scroll region buttons.
        /// </summary>
        /// <param name="g">Graphics object.</param>
        /// <param name="rect">Rectangle to be drawn in.</param>
        /// <param name="maxArrowSize">Maximum arrow size.</param>
        /// <param name="direction">Direction.</param>
        /// <param name="offsetSize">Offset size. This is used to implement sunken state.</param>
        /// <param name="edgeColor">Color of the border.</param>
        /// <param name="fillColor">Fill color.</param>
        /// <param name="minMax">Height or Width of the fill area is determined by comparing the dimensions of the
        ///                      specified rect and the maxArrowSize.</param>
        public void DrawArrowIndicator( Graphics g, Rectangle rect, Size maxArrowSize, 
            ScrollButton direction, Size offsetSize, Color edgeColor, Color fillColor, bool minMax ) 
        {
            Point[] points = null;

            Rectangle bounds = new Rectangle( rect.Location, maxArrowSize );
            // The arrow box is maxArrowSize shrunk by a quarter on each side. For example, 16 x 16
            // becomes 8 x 8. Too small a size draws nothing.
            int inflateX = bounds.Width / -4;
            int inflateY = bounds.Height / -4;
            bounds.Inflate( inflateX, inflateY );

            // Adjust bounds so that it fits properly.
            //
            if ( bounds.Width <= 0 || bounds.Height <= 0 )
                return;

            switch ( direction )
            {
            case ScrollButton.Up:
            case ScrollButton.Down:
                // For a vertical arrow the base is made even, the height set to half of it, and
                // the base then made odd so the arrow has a center pixel. For example, a width of
                // 8 gives a height of 4 and a width of 7.
                bounds.Width = Math.Min( bounds.Width, bounds.Height );
                if ( bounds.Width % 2 != 0 )
                    bounds.Width = bounds.Width - 1;
                bounds.Height = bounds.Width / 2;
                bounds.Width -= (bounds.Width + 1) % 2;
                break;

            case ScrollButton.Left:
            case ScrollButton.Right:
                bounds.Height = Math.Min( bounds.Width, bounds.Height );
                if ( bounds.Height % 2 != 0 )
                    bounds.Height = bounds.Height - 1;
                bounds.Width = bounds.Height / 2;
                bounds.Height -= (bounds.Height + 1) % 2;
                break;
            }

            // The box is centered in rect, then shifted by the sunken-state offset.
            bounds.X = (rect.Width - bounds.Width) / 2 + rect.Left;
            bounds.Y = (rect.Height - bounds.Height) / 2 + rect.Top;
            bounds.Offset( offsetSize.Width, offsetSize.Height );

            // Determine points
            //

            switch ( direction )
            {
            case ScrollButton.Down:
                points = new Point[] { 
                new Point( bounds.Left, bounds.Top ),
                new Point( bounds.Right - 1, bounds.Top ),
                new Point( bounds.Width / 2 + bounds.Left, bounds.Bottom - 1)
            };
                break;

            case ScrollButton.Up:
                points = new Point[] { 
                        new Point(bounds.Left, bounds.Bottom - 1),
                        new Point(bounds.Right - 1, bounds.Bottom - 1),
                        new Point(bounds.Width / 2 + bounds.Left, bounds.Top) 
                    };
                break;

            case ScrollButton.Left:
                points = new Point[] { 
                        new Point(bounds.Right - 2, bounds.Top),
                        new Point(bounds.Right - 2, bounds.Bottom - 1),
                        new Point(bounds.Left - 1, bounds.Height / 2 + bounds.Top)
                    };
                break;

            case ScrollButton.Right:
                points = new Point[] { 
                        new Point(bounds.Left, bounds.Top),
                        new Point(bounds.Left, bounds.Bottom - 1),
                        new Point(bounds.Right - 1, bounds.Height / 2 + bounds.Top) 
                    };
                break;
            }

            // Draw edges
            //
            Pen edgePen = this.GetPen( PenType.Solid, edgeColor );
            g.DrawPolygon( edgePen, points );

            // Determine points
            //

            switch ( direction )
            {
            case ScrollButton.Down:
                points = new Point[] { 
                new Point( bounds.Left + 2, bounds.Top + 1 ),
                new Point( bounds.Right - 2, bounds.Top + 1 ),
                new Point( bounds.Width / 2 + bounds.Left, bounds.Bottom - 1)
            };
                break;

            case ScrollButton.Up:
                points = new Point[] { 
                        new Point(bounds.Left + 1, bounds.Bottom - 1),
                        new Point(bounds.Right - 2, bounds.Bottom - 1),
                        new Point(bounds.Width / 2 + bounds.Left, bounds.Top) 
                    };
                break;

            case ScrollButton.Left:
                points = new Point[] { 
                        new Point(bounds.Right - 2, bounds.Top + 1),
                        new Point(bounds.Right - 2, bounds.Bottom - 1),
                        new Point(bounds.Left, bounds.Height / 2 + bounds.Top)
                    };
                break;

            case ScrollButton.Right:
                points = new Point[] { 
                        new Point(bounds.Left + 1, bounds.Top + 1),
                        new Point(bounds.Left + 1, bounds.Bottom - 2),
                        new Point(bounds.Right - 1, bounds.Height / 2 + bounds.Top) 
                    };
                break;
            }

            // Fill interior
            //
            g.FillPolygon( this.GetTextBrush( fillColor ), points );

            // Check to see if help bars are needed due to a high arrow.
            //
            if ( !minMax )
                return;

            // Add help bar indicators
            //

            switch ( direction )
            {
            case ScrollButton.Down:
                points = new Point[] { 
                new Point( bounds.Left, bounds.Bottom ),
                new Point( bounds.Right - 1, bounds.Bottom )
            };
                break;

            case ScrollButton.Up:
                points = new Point[] { 
                    new Point(bounds.Left, bounds.Top - 1),
                    new Point(bounds.Right - 1, bounds.Top - 1)
                };
                break;

            case ScrollButton.Left:
                points = new Point[] { 
                    new Point(bounds.Left - 2, bounds.Top),
                    new Point(bounds.Left - 2, bounds.Bottom - 1)
                };
                break;

            case ScrollButton.Right:
                points = new Point[] { 
                    new Point(bounds.Right, bounds.Top),
                    new Point(bounds.Right, bounds.Bottom - 1)
                };
                break;
            }

			g.DrawLine(edgePen, points[0], points[1]);
        }


        /// <summary>
        /// Draws arrow indicator for scroll region buttons.
        /// </summary>
        /// <param name="g">Graphics object.</param>
        /// <param name="rect">Rectangle to be drawn in.</param>
        /// <param name="direction">Direction.</param>
        /// <param name="offset">Offset size. This is used to implement sunken state.</param>
        /// <param name="color">Color of the border.</param>
        public void DrawXPStyleArrowIndicator(Graphics g, Rectangle rect, ScrollButton direction, Size offset, Color color)
        {
			Rectangle bounds = System.Drawing.Rectangle.Empty;
			// The XP arrow uses a fixed 9 x 6 box, or 6 x 9 for left and right, centered in rect.
			// Its three pairs of diagonal lines make a chevron two to three pixels thick.
			if ( direction == ScrollButton.Up || direction == ScrollButton.Down )
			{
				bounds = new Rectangle(rect.Left + ( rect.Width / 2 ) - 4,
					rect.Top + (rect.Height / 2 ) - 3, 9, 6); 
			}
			else if ( direction == ScrollButton.Left || direction == ScrollButton.Right )
			{
				bounds = new Rectangle(rect.Left + ( rect.Width / 2 ) - 3,
					rect.Top + (rect.Height / 2 ) - 4, 6, 9); 
			}
			bounds.Offset(offset.Width, offset.Height);

            Pen pen = this.GetPen( PenType.Solid, color );

			Point startPoint = new Point(0,0);
			Point endPoint = new Point(0,0);
            switch ( direction )
            {
				case ScrollButton.Up:
					startPoint = new Point(bounds.Left, bounds.Bottom - 1);
					endPoint = new Point(startPoint.X + 4, startPoint.Y - 4);
					g.DrawLine(pen, startPoint, endPoint);

					startPoint = new Point(bounds.Right - 1, bounds.Bottom - 1);
					endPoint = new Point(startPoint.X - 4, startPoint.Y - 4);
					g.DrawLine(pen, startPoint, endPoint);

					startPoint = new Point(bounds.Left + 1, bounds.Bottom - 1);
					endPoint = new Point(startPoint.X + 3, startPoint.Y - 3);
					g.DrawLine(pen, startPoint, endPoint);

					startPoint = new Point(bounds.Right - 2, bounds.Bottom - 1);
					endPoint = new Point(startPoint.X - 3, startPoint.Y - 3);
					g.DrawLine(pen, startPoint, endPoint);

					startPoint = new Point(bounds.Left + 1, bounds.Bottom );
					endPoint = new Point(startPoint.X + 3, startPoint.Y - 3);
					g.DrawLine(pen, startPoint, endPoint);

					startPoint = new Point(bounds.Right - 2, bounds.Bottom );
					endPoint = new Point(startPoint.X - 3, startPoint.Y - 3);
					g.DrawLine(pen, startPoint, endPoint);
					break;
				case ScrollButton.Down:
					startPoint = new Point(bounds.Left, bounds.Top + 1);
					endPoint = new Point(startPoint.X + 4, startPoint.Y + 4);
					g.DrawLine(pen, startPoint, endPoint);

					startPoint = new Point(bounds.Right - 1, bounds.Top + 1);
					endPoint = new Point(startPoint.X - 4, startPoint.Y + 4);
					g.DrawLine(pen, startPoint, endPoint);

					startPoint = new Point(bounds.Left + 1, bounds.Top + 1);
					endPoint = new Point(startPoint.X + 3, startPoint.Y + 3);
					g.DrawLine(pen, startPoint, endPoint);

					startPoint = new Point(bounds.Right - 2, bounds.Top + 1);
					endPoint = new Point(startPoint.X - 3, startPoint.Y + 3);
					g.DrawLine(pen, startPoint, endPoint);

					startPoint = new Point(bounds.Left + 1, bounds.Top );
					endPoint = new Point(startPoint.X + 3, startPoint.Y + 3);
					g.DrawLine(pen, startPoint, endPoint);

					startPoint = new Point(bounds.Right - 2, bounds.Top );
					endPoint = new Point(startPoint.X - 3, startPoint.Y + 3);
					g.DrawLine(pen, startPoint, endPoint);
					break;
				case ScrollButton.Left:
					startPoint = new Point(bounds.Left, bounds.Top + 4);
					endPoint = new Point(startPoint.X + 4, bounds.Top);
					g.DrawLine(pen, startPoint, endPoint);

					startPoint = new Point(bounds.Left, bounds.Top + 4);
					endPoint = new Point(startPoint.X + 4, bounds.Bottom - 1);
					g.DrawLine(pen, startPoint, endPoint);

					startPoint = new Point(bounds.Left + 1, bounds.Top + 4);
					endPoint = new Point(startPoint.X + 3, bounds.Top + 1);
					g.DrawLine(pen, startPoint, endPoint);

					startPoint = new Point(bounds.Left + 1, bounds.Top + 4);
					endPoint = new Point(startPoint.X + 3, bounds.Bottom - 2);
					g.DrawLine(pen, startPoint, endPoint);

					startPoint = new Point(bounds.Left + 2, bounds.Top + 4);
					endPoint = new Point(startPoint.X + 3, bounds.Top + 1);
					g.DrawLine(pen, startPoint, endPoint);

					startPoint = new Point(bounds.Left + 2, bounds.Top + 4);
					endPoint = new Point(startPoint.X + 3, bounds.Bottom - 2);
					g.DrawLine(pen, startPoint, endPoint);
					break;
				case ScrollButton.Right:
					startPoint = new Point(bounds.Right - 1, bounds.Top + 4);
					endPoint = new Point(startPoint.X - 4, bounds.Top);
					g.DrawLine(pen, startPoint, endPoint);

					startPoint = new Point(bounds.Right - 1, bounds.Top + 4);
					endPoint = new Point(startPoint.X - 4, bounds.Bottom - 1);
					g.DrawLine(pen, startPoint, endPoint);

					startPoint = new Point(bounds.Right - 2, bounds.Top + 4);
					endPoint = new Point(startPoint.X - 3, bounds.Top + 1);
					g.DrawLine(pen, startPoint, endPoint);

					startPoint = new Point(bounds.Right - 2, bounds.Top + 4);
					endPoint = new Point(startPoint.X - 3, bounds.Bottom - 2);
					g.DrawLine(pen, startPoint, endPoint);

					startPoint = new Point(bounds.Right - 3, bounds.Top + 4);
					endPoint = new Point(startPoint.X - 3, bounds.Top + 1);
					g.DrawLine(pen, startPoint, endPoint);

					startPoint = new Point(bounds.Right - 3, bounds.Top + 4);
					endPoint = new Point(startPoint.X - 3, bounds.Bottom - 2);
					g.DrawLine(pen, startPoint, endPoint);
					break;
			}
        }

        /// <summary>
        /// Sets the Image Offset for a given button.
        /// </summary>
        /// <param name="buttonState">Current Button State.</param>
        /// <param name="buttonStyle">Button style.</param>
        /// <param name="buttonType">Button type.</param>
        /// <returns> Offset size to be used for drawing the buttons Image or Text.</returns>
        public static Size GetButtonImageOffset( UIElementButtonState buttonState, 
            UIElementButtonStyle buttonStyle, UIElementButtonType buttonType ) 
        {
            return DrawCache.GetButtonImageOffset( buttonState, buttonStyle, buttonType, false );
        }

        /// <summary>
        /// Sets the Image Offset for a given button.
        /// </summary>
        /// <param name="buttonState">Current Button State.</param>
        /// <param name="buttonStyle">Button style.</param>
        /// <param name="buttonType">Button type.</param>
        /// <param name="maxOffset">Whether to return the maximum offset</param>
        /// <returns> Offset size to be used for drawing the buttons Image or Text.</returns>
        public static Size GetButtonImageOffset( UIElementButtonState buttonState, 
            UIElementButtonStyle buttonStyle, UIElementButtonType buttonType, bool maxOffset ) 
        {
            bool isMouseDown = ((buttonState & UIElementButtonState.MouseDown) == UIElementButtonState.MouseDown );
            bool isMouseOver = ((buttonState & UIElementButtonState.MouseOver) == UIElementButtonState.MouseOver );
            bool isStateButtonDown = ((buttonState & UIElementButtonState.StateButtonDown) == UIElementButtonState.StateButtonDown );
            bool isIndeterminate = ((buttonState & UIElementButtonState.Indeterminate) == UIElementButtonState.Indeterminate );
            // The toggle offset applies only to Toggle buttons that are down or indeterminate.
            bool isToggle = (buttonType == UIElementButtonType.Toggle) && (isStateButtonDown || isIndeterminate);

            switch ( buttonStyle ) 
            {
                case UIElementButtonStyle.Flat:
                    if (maxOffset)
                        return new Size(1,1);
                    else
                       return isToggle ? new Size(1,1) : new Size(0,0);

                case UIElementButtonStyle.Borderless:
                case UIElementButtonStyle.ButtonSoftExtended:
                    return new Size(0,0);

			case UIElementButtonStyle.FlatBorderless:
				return new Size(0,0);

				case UIElementButtonStyle.Button3D:
                    if (maxOffset)
                        return new Size(1,1);
                    else
                        return ((isMouseDown && isMouseOver) || isToggle) ? new Size(1,1) : new Size(0,0);

				case UIElementButtonStyle.OfficeXPToolbarButton:
				case UIElementButtonStyle.Office2003ToolbarButton:
					return new Size(0,0);
					
				// Styles not listed otherwise move the content by 1,1 only while pressed.
				default:
                    if (maxOffset)
                        return new Size(1,1);
                    else
                        return (isMouseDown && isMouseOver) ? new Size(1,1) : new Size(0,0);
                
                case UIElementButtonStyle.ButtonSoft:
                case UIElementButtonStyle.PopupSoft:
                    if (maxOffset)
                        return new Size(1,1);
                    else
                        return ( (isMouseDown && isMouseOver) || isToggle ) ?  new Size(1,1) : new Size(0,0);

                // For PopupSoftBorderless, a pressed toggle moves by 2,2. With maxOffset,
                // PushButton gives 1,1 and other types give 2,2.
                case UIElementButtonStyle.PopupSoftBorderless:
                    if (maxOffset)
					{
                        return buttonType == UIElementButtonType.PushButton ? new Size(1,1) : new Size(2,2);
					}
                    else
                    {
                        if (isToggle)
							return (isMouseDown && isMouseOver) ? new Size(2,2) : new Size(1,1);
                        else
                            return (isMouseDown && isMouseOver) ? new Size(1,1) : new Size(0,0);
                    }
            }
		}

        /// <summary>
        /// Gets the Text Offset for a given button.
        /// </summary>
        /// <param name="buttonState">Current Button State.</param>
        /// <param name="buttonStyle">Button style.</param>
        /// <param name="buttonType">Button type.</param>
        /// <returns> Offset size to be used for drawing the buttons Image or Text.</returns>
        public static Size GetButtonTextOffset( UIElementButtonState buttonState, 
            UIElementButtonStyle buttonStyle, UIElementButtonType buttonType ) 
        {
            return DrawCache.GetButtonTextOffset( buttonState, buttonStyle, buttonType, false );
        }

        /// <summary>
        /// Gets the Text Offset for a given button.
        /// </summary>
        /// <param name="buttonState">Current Button State.</param>
        /// <param name="buttonStyle">Button style.</param>
        /// <param name="buttonType">Button type.</param>
        /// <param name="maxOffset">Whether to return the maximum offset</param>
        /// <returns> Offset size to be used for drawing the buttons Image or Text.</returns>
        public static Size GetButtonTextOffset( UIElementButtonState buttonState, 
            UIElementButtonStyle buttonStyle, UIElementButtonType buttonType, bool maxOffset ) 
		{
			if (buttonStyle == UIElementButtonStyle.FlatBorderless)
				return new Size(0,0);

			// Toolbar and FlatBorderless styles never move text. Every other style uses the image
			// offset.
			if (buttonStyle == UIElementButtonStyle.OfficeXPToolbarButton || buttonStyle == UIElementButtonStyle.Office2003ToolbarButton)
				return new Size(0,0);

            return DrawCache.GetButtonImageOffset( buttonState, buttonStyle, buttonType, maxOffset );
        }

        internal AlphaBlendMode AlphaBlendMode
        {
            get
            {
                if (this.IsPrint)
                    return Infragistics.Win.AlphaBlendMode.Disabled;

                return this.alphaBlendMode;
            }
        }

        internal StringFormat GetCachedStringFormat(StringFormatFlags stringFormatFlags, 
            StringAlignment alignment, 
            StringAlignment lineAlignment, 
            StringTrimming textTrimming, 
            System.Drawing.Text.HotkeyPrefix hotKeyPrefix)
        {
            // figure out the hash value
            uint curHash = 
                (uint)stringFormatFlags |          // use the lower 16 bits
                ((uint)alignment) << 16 |          // use the next 3 bits (19 total)
                ((uint)lineAlignment) << 19 |      // use the next 3 bits (22 total)
                ((uint)hotKeyPrefix) << 22 |       // use the next 4 bits (26 total)
                ((uint)textTrimming) << 26;        // use the last bits

            // use the optimized method first
            if (this.lastStringFormatHash == curHash && this.lastStringFormat != null)
                return this.lastStringFormat;

            if (this.stringFormats == null)
            {
                // keep in mind that once flags are used only 268 combos are possible
                // so this shouldn't ever get to 300 entries
                this.stringFormats = new Hashtable(100, 0.25f);
            }


            // now see if the cache has one already created
            StringFormat stringFormat = (StringFormat)this.stringFormats[curHash];
            if (stringFormat != null)
            {
                this.lastStringFormat = stringFormat;
                this.lastStringFormatHash = curHash;
                return stringFormat;
            }

            // if this set of strings has built up over time we need to
            // clear it out since it could have every permutation possible.
            if ( this.stringFormats.Count > 100 )
            {
                // Reuse a single shared entry for all further combinations
                curHash = uint.MaxValue;
                stringFormat = ( StringFormat ) this.stringFormats[ curHash ];
            }

            // if the format was never created, create it now
            if (stringFormat == null)
            {
                stringFormat = new StringFormat(stringFormatFlags);
                this.stringFormats[curHash] = stringFormat;

                // cache off the values
                //
                this.lastStringFormatHash = curHash;
                this.lastStringFormat = stringFormat;
            }

            // update the format
            stringFormat.Alignment = alignment;
            stringFormat.LineAlignment = lineAlignment;
            stringFormat.Trimming = textTrimming;
            stringFormat.HotkeyPrefix = hotKeyPrefix;

            return stringFormat;
        }
    }
}
