using System;
using Infragistics.Shared;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Security;
using System.Security.Permissions;
using Act.Shared.Diagnostics;

namespace Infragistics.Win
{
	/// <summary>
	/// The DrawUtility can be used by derived classes to draw borders, background colors, etc.
	/// </summary>
	public class DrawUtility
	{
		private const double squareRootOfTwo = 1.4142136;

		/// <summary>
		/// Scrolls the contents of the specified rectangle of the control.
		/// </summary>
		/// <returns>The return value indicates the type of scrolling that was actually done.</returns>
		public static int ScrollControl(Control control, int xAmount, int yAmount, Rectangle scrollRect, Rectangle clipRect, ref Rectangle updateRect, bool eraseBackground, bool invalidate, bool scrollChildren, short smoothScrollAmount) 
		{
			// If the permission demand or the native scroll fails, the catch below invalidates the
			// scrolled area instead. The caller still gets a repaint, just without the blit.
			try
			{
				// The native scroll call requires the unmanaged code permission.
				SecurityPermission perm = new SecurityPermission( SecurityPermissionFlag.UnmanagedCode );
				// Demand walks the call stack and throws unless every caller has unmanaged code
				// permission. Only after that does Assert stop further checks for the native call.
				perm.Demand( );
				perm.Assert( );

				// ScrollWindowEx takes native RECTs. The update rectangle starts empty and is
				// filled in by the call.
				NativeWindowMethods.RECT scrollRECT = NativeWindowMethods.RECT.FromRectangle( scrollRect );
				NativeWindowMethods.RECT clipRECT = NativeWindowMethods.RECT.FromRectangle( clipRect );
				NativeWindowMethods.RECT updateRECT = new NativeWindowMethods.RECT( 0, 0, 0, 0 );
				// Flags stay zero unless a caller option sets one. With no flags, the window
				// scrolls without erasing, invalidating or moving child windows.
				int flags = 0;

				if ( eraseBackground )
					flags |= NativeWindowMethods.SW_ERASE;

				if ( invalidate )
					flags |= NativeWindowMethods.SW_INVALIDATE;

				if ( scrollChildren )
					flags |= NativeWindowMethods.SW_SCROLLCHILDREN;

				#region Smooth Scrolling


				// Zero or a negative value leaves smooth scrolling off. The animation time only
				// applies together with SW_SMOOTHSCROLL.
				if ( smoothScrollAmount > 0 )
				{
					// The milliseconds-per-pixel value goes in the high word of the flags. For
					// example, 50 becomes 50 * 65536 = 0x00320000, which is then ORed with the
					// other flags.
					int smoothFlag = smoothScrollAmount;

					// Quote from the SDK:
					// Specifies the speed, in milliseconds per pixel, of the scrolling animation.
					// For example, you should use 50 milliseconds per pixel. In addition to this
					// flag, you must specify the SW_SMOOTHSCROLL flag; otherwise, this flag will
					// be ignored.
					//
					// and also
					//
					// The speed of the scrolling animation is set by the wParam parameter, which
					// represents the time, in milliseconds, that the window should spend scrolling
					// its contents by one pixel. So the value of smoothScrollAmount indicate the
					// number of milliseconds per pixel.
					smoothFlag *= ( 0x1 << 16 );

					// smoothScrollAmount is a short, so the largest positive value (32767) shifted
					// left 16 bits still fits in an int without overflow.
					flags |= NativeWindowMethods.SW_SMOOTHSCROLL | smoothFlag;
				}


				#endregion // Smooth Scrolling
				
				
				// Scrolls the window's pixels directly. The handle is created here if it did not
				// exist yet.
				int result = NativeWindowMethods.ScrollWindowExApi( control.Handle,
					xAmount,
					yAmount,
					ref scrollRECT,
					ref clipRECT,
					IntPtr.Zero,
					ref updateRECT,
					flags );
            
				// Converts the native right and bottom edges back to width and height. For
				// example, left 10 and right 60 give a width of 50.
				updateRect = new Rectangle( updateRECT.left,
					updateRECT.top,
					updateRECT.right - updateRECT.left,
					updateRECT.bottom - updateRECT.top );

				return result;
			}
			catch
			{
				// Grows the area by the scroll distance on each axis so that both the old and new
				// positions of the content are repainted. For example, a 100x100 rect scrolled by
				// 20 vertically becomes 100x140, 20 taller on each side.
				scrollRect.Inflate( System.Math.Abs( xAmount ), System.Math.Abs( yAmount ) );
				control.Invalidate( scrollRect, eraseBackground );

				// Callers get 2 whenever this fallback path is taken instead of the native result.
				return 2;
			}
		}

		/// <summary>
		/// Maps each thread to the hidden form created on it. Access is guarded by the class type
		/// lock.
		/// </summary>
		private static System.Collections.Specialized.HybridDictionary s_threadReferenceForms = new System.Collections.Specialized.HybridDictionary();
		/// <summary>
		/// These two fields cache the last thread/form pair. A repeated call from the same thread
		/// then returns without taking the lock.
		/// </summary>
		private static System.Windows.Forms.Form s_lastReferenceForm = null;
		private static System.Threading.Thread s_lastReferenceFormThread = null;
		/// <summary>
		/// Returns a hidden form owned by the calling thread. It is used for creating graphics when
		/// no usable control is available. Forms have thread affinity, so one form is kept per
		/// thread rather than one shared form. The result is null if the form could not be created.
		/// </summary>
		private static System.Windows.Forms.Form s_ReferenceForm
		{
			get
			{
				// Use one reference form per thread.
				//
				System.Threading.Thread currentThread = System.Threading.Thread.CurrentThread;
				// Fast path without the lock: it reads the cached thread and form outside the
				// monitor.
				if ( currentThread == s_lastReferenceFormThread )
					return s_lastReferenceForm;

				// Locks on the type object so that every caller in the process uses the same
				// monitor for the dictionary and the cache fields.
				System.Threading.Monitor.Enter( typeof(Infragistics.Win.DrawUtility) );
				try
				{
					// The cache thread is set before the form is looked up or created. If creation
					// fails, this thread keeps a cached form that is null or stale, and later
					// calls on this thread return it through the fast path.
					s_lastReferenceFormThread = currentThread;

					if ( s_threadReferenceForms.Contains( currentThread ) )
					{
						// Reuses the form already created for this thread.
						s_lastReferenceForm = s_threadReferenceForms[currentThread] as Form;
					}
					else
					{
						// Remove any references to dead threads
						//
						if ( s_threadReferenceForms.Count > 0 )
						{
							System.Collections.ICollection keysCollection = s_threadReferenceForms.Keys;

							// The keys are copied to an array first because removing entries while
							// enumerating the live key collection would invalidate the
							// enumeration.
							object[] keysArray = new object[ keysCollection.Count ];
							keysCollection.CopyTo( keysArray, 0 );

							for ( int i = 0; i < keysArray.Length; i++ )
							{
								System.Threading.Thread key = keysArray[i] as System.Threading.Thread;
								// Only dead threads are removed. Their forms stay referenced until
								// this point.
								if ( key != null && !key.IsAlive )
									s_threadReferenceForms.Remove( key );
							}
						}
					
						// Create a new form, and add it to our dictionary
						//
						try
						{
							// Creating a top-level window needs this UI permission when partially
							// trusted code is on the stack.
							UIPermission uiPermWin = new UIPermission( UIPermissionWindow.SafeTopLevelWindows );
							uiPermWin.Assert();
						
							// If the constructor or CreateControl throws, s_lastReferenceForm may
							// still hold the previous thread's form or a form without a handle.
							// The exception is only traced.
							s_lastReferenceForm = new System.Windows.Forms.Form();

							// Create the handle so the resulting reference
							// graphics are in sync with the dpi that we will
							// generally use with our controls.
							//
							s_lastReferenceForm.CreateControl();

							// Add throws on a duplicate key. Contains was checked above, and this
							// runs under the lock.
							s_threadReferenceForms.Add( s_lastReferenceFormThread, s_lastReferenceForm );
						}
						catch ( Exception ex ) 
						{
							Trace.WriteLine( ex, TraceCategory.Controls, System.Diagnostics.TraceLevel.Info );
						}
					}
				}
				finally
				{
					// Exit is in finally so that an exception inside cannot leave the type lock
					// held.
					System.Threading.Monitor.Exit( typeof(Infragistics.Win.DrawUtility) );
				}

				// Can be null if the form could not be created. Callers must handle that.
				return s_lastReferenceForm;

			}
		}

		/// <summary>
		/// Creates a graphics object for the specified control
		/// </summary>
		/// <param name="control">The control on which the graphics object will be created</param>
		/// <returns>A combatible grapics object to be used.</returns>
		public static Graphics CreateReferenceGraphics( Control control )
		{
			// If the control was just created but yet not shown, then don't use it
			// for creating its graphics.
			// 
			if ( control != null && control.Created && control.IsHandleCreated )
				return control.CreateGraphics( );

			// Fallback order: reference form, then desktop graphics, then the control's own form,
			// then the control itself. Each step runs only if the previous one produced nothing.
			Graphics g = null;

			try
			{
				// Reading the property may create the per-thread form on first use.
				System.Windows.Forms.Form refForm = s_ReferenceForm;
				
				// A null form means creation failed, so graphics for the desktop window are used
				// instead.
				if ( refForm != null )
					g = refForm.CreateGraphics();
				else
				{
					// IntPtr.Zero gives graphics for the whole screen (desktop) device context.
					g = Graphics.FromHwnd( IntPtr.Zero );
				}
			}
			catch( Exception ex ) 
			{
				// The exception is only traced. g stays null and the next fallback is tried.
				Trace.WriteLine( ex, TraceCategory.Controls, System.Diagnostics.TraceLevel.Info );
			}

			// Reached only when both the reference form and the desktop route failed.
			if ( g == null )
			{
				try
				{
					g = control.FindForm().CreateGraphics();
				}
				catch ( Exception ex ) 
				{
					// Also covers a control without a parent form, where FindForm returns null.
					Trace.WriteLine( ex, TraceCategory.Controls, System.Diagnostics.TraceLevel.Info );
				}
			}

			// Last resort. This can create the control's handle.
			if ( g == null && control != null )
				g = control.CreateGraphics( );

			// May still be null. The caller owns the returned Graphics and must dispose it.
			return g;
		}

		/// <summary>
		/// Calculates the sum of the border widths for a border style.
		/// </summary>
		/// <param name="style">Style for which the calculaion is being done.</param>		
		public static UIElementBorderWidths CalculateBorderWidths(UIElementBorderStyle style)
		{
			// Uses all four sides and no element, so no flat-mode adjustment is applied.
			return DrawUtility.CalculateBorderWidths(style, Border3DSide.All, null );
		}

		/// <summary>
		/// Calculates the sum of the border widths for a border style.
		/// </summary>
		/// <param name="style">Style for which the calculaion is being done.</param>		
		/// <param name="sides">One or more of the element edges for which the border widths need to be calculated.</param>
		public static UIElementBorderWidths CalculateBorderWidths(UIElementBorderStyle style, Border3DSide sides)
		{
			// No element is passed, so the style is used exactly as given.
			return DrawUtility.CalculateBorderWidths(style, sides, null );
		}

		/// <summary>
		/// Calculates the sum of the border widths for a border style.
		/// </summary>
		/// <param name="style">Style for which the calculaion is being done.</param>		
		/// <param name="sides">One or more of the element edges for which the border widths need to be calculated.</param>
		/// <param name="element">Element whose control decides whether flat borders are used.</param>
		public static UIElementBorderWidths CalculateBorderWidths(UIElementBorderStyle style, Border3DSide sides, UIElement element)
		{
			// With an element whose control is flat or printing, 3D styles become Solid first. For
			// example, Raised gives 1 on each side instead of 2.
			style = DrawUtility.AdjustBorderStyle( style, element );

			UIElementBorderWidths widths = new UIElementBorderWidths();

			// Styles not listed below, such as None, keep 0 on every side.
			int normalBorders = 0;
			int softBorders = 0;

			switch (style)
			{
				// Single-pixel line styles are 1 wide on every side.
				case UIElementBorderStyle.Dotted:
				case UIElementBorderStyle.Dashed:
				case UIElementBorderStyle.Solid:
					normalBorders = 1;
					softBorders = 1;
					break;

				// Two-pixel 3D styles draw two lines on each edge.
				case UIElementBorderStyle.Inset:
				case UIElementBorderStyle.Raised:
				case UIElementBorderStyle.Etched:
					normalBorders = 2;
					softBorders= 2;
					break;

				case UIElementBorderStyle.InsetSoft:
					normalBorders = 1;
					softBorders = 1;
					break;

				case UIElementBorderStyle.RaisedSoft:
					normalBorders = 1;
					softBorders = 1;
					break;
			}

			// Left and top use normalBorders, right and bottom use softBorders. The two values are
			// currently equal for every style, but the split keeps the shadow edges separate.
			if ( (sides & Border3DSide.Left) != 0 )	
				widths.Left = normalBorders;
			else
				widths.Left = 0;

			if ( (sides & Border3DSide.Top) != 0 )	
				widths.Top = normalBorders;
			else
				widths.Top = 0;

			if ( (sides & Border3DSide.Right) != 0 )	
				widths.Right = softBorders;
			else
				widths.Right = 0;

			if ( (sides & Border3DSide.Bottom) != 0 )	
				widths.Bottom = softBorders;
			else
				widths.Bottom = 0;
			
			return widths;
		}

		/// <summary>
		/// Calculates the border widths before a button is drawn
		/// </summary>
		public static UIElementBorderWidths CalculateButtonBorderWidths(UIElementButtonStyle buttonStyle, UIElementButtonState buttonState)
		{
			// Normal state with all sides, no element and no smallest-rect option.
			return DrawUtility.CalculateButtonBorderWidths(buttonStyle, buttonState, Border3DSide.All, null, false);
		}

		/// <summary>
		/// Calculates the border widths required for a button element.
		/// Takes into consideration the button style and the state of the button.
		/// </summary>
		/// <param name="buttonStyle">Style of the button for which the calculation is being done.</param>
		/// <param name="buttonState">State of the button. Mouse down, mouse over etc.</param>
		/// <param name="sides">One or more of the element edges for which the border widths need to be calculated.</param>
		/// <param name="element">Element for which the widths are being calculated.</param>
		/// <param name="smallestInsideRect">If true the border widths are calculated based on the smallest rect inside the element's borders.</param>
		public static UIElementBorderWidths CalculateButtonBorderWidths(UIElementButtonStyle buttonStyle, UIElementButtonState buttonState, Border3DSide sides, UIElement element, bool smallestInsideRect)
		{
			// Flat or print mode maps 3D button styles to Flat or FlatBorderless before the widths
			// are looked up.
			buttonStyle = DrawUtility.AdjustedButtonStyle( buttonStyle, element );

			UIElementBorderWidths widths = new UIElementBorderWidths();

			int normalBorders = 0;
			int softBorders = 0;

			// Inactive is checked before the mouse flags are read, so that an inactive button
			// never shows the hover or pressed widths.
			bool inactive = ( buttonState & UIElementButtonState.Inactive ) == UIElementButtonState.Inactive;

			// Ignore mouse state if the button is not active
			//
			if ( inactive )
				buttonState = UIElementButtonState.Normal;

			// Both flags are read after the possible reset, so both are false for an inactive
			// button.
			bool mouseDown = ( buttonState & UIElementButtonState.MouseDown ) == UIElementButtonState.MouseDown;
			bool mouseOver = ( buttonState & UIElementButtonState.MouseOver ) == UIElementButtonState.MouseOver;

			switch (buttonStyle)
			{
				case UIElementButtonStyle.Button3DOldStyle:
					// The old-style 3D button always has 2-pixel borders, whatever the state.
					normalBorders = softBorders = 2;

					break;

				case UIElementButtonStyle.Button:
				case UIElementButtonStyle.Button3D:
				{
					// smallestInsideRect asks for the largest border the style can draw, so that
					// content laid out inside stays clear in every state.
					if ( smallestInsideRect )
						normalBorders = softBorders = 2;
					else
					{
						// If mouse is down and also over the button, then the button gets sunken
						//
						if ( mouseDown && mouseOver )
						{
							// A pressed button is drawn sunken with a single border line. The
							// content area therefore grows by one pixel on each side.
							normalBorders = softBorders = 1;
						}
						else
						{
							normalBorders = softBorders = 2;
						}
					}

					break;
				}
				case UIElementButtonStyle.Popup:
				{
					if ( smallestInsideRect )
						normalBorders = softBorders = 2;
					else
					{
						// Pressed while over the button gives 1. Hot or pressed-elsewhere gives a
						// 2-pixel raised border. The idle state gives a 1-pixel flat border.
						if ( mouseDown && mouseOver )
						{
							normalBorders = softBorders = 1;
						}
						else if ( mouseDown || mouseOver )
						{
							normalBorders = softBorders = 2;
						}
						else
						{
							normalBorders = softBorders = 1;
						}
					}

					break;
				}

				case UIElementButtonStyle.PopupBorderless:
				{
					// With the mouse away and no smallest-rect option, no branch matches and the
					// widths stay 0 (borderless).
					if ( smallestInsideRect )
						normalBorders = softBorders = 2;
					else if ( mouseDown && mouseOver )
					{
						normalBorders = softBorders = 1;
					}
					else if ( mouseDown || mouseOver )
					{
						normalBorders = softBorders = 2;
					}

					break;
				}
				case UIElementButtonStyle.ButtonSoft:
					normalBorders = softBorders = 1;
					break;

				case UIElementButtonStyle.Flat:
					normalBorders = softBorders = 1;
					break;

				case UIElementButtonStyle.FlatBorderless:
					// Borderless styles only get their 1-pixel border while hot or pressed.
					if ( smallestInsideRect || mouseDown || mouseOver )
						normalBorders = softBorders = 1;
					break;

				case UIElementButtonStyle.PopupSoft:
					normalBorders = softBorders = 1;
					break;

				case UIElementButtonStyle.PopupSoftBorderless:
					if ( smallestInsideRect || mouseDown || mouseOver )
						normalBorders = softBorders = 1;
					break;

				case UIElementButtonStyle.ButtonSoftExtended:
					// Grows from 1 to 2 pixels when hot or pressed.
					if ( smallestInsideRect || mouseDown || mouseOver )
						normalBorders = softBorders = 2;
					else
						normalBorders = softBorders = 1;
					break;

				case UIElementButtonStyle.OfficeXPToolbarButton:
				case UIElementButtonStyle.Office2003ToolbarButton:
					// Toolbar buttons have no border until hot or pressed. smallestInsideRect is
					// ignored here, so the idle width is 0.
					if ( mouseDown || mouseOver )
						normalBorders = softBorders = 1;
					break;

				case UIElementButtonStyle.WindowsXPCommandButton:
					// Command buttons reserve 3 pixels only while hot or pressed.
					if ( mouseDown || mouseOver )
						normalBorders = softBorders = 3;
					break;


			} // end of swith ( buttonStyle)

			// The same side masking as CalculateBorderWidths: left and top take normalBorders,
			// right and bottom take softBorders.
			if ( (sides & Border3DSide.Left) != 0 )	
				widths.Left = normalBorders;
			else
				widths.Left = 0;

			if ( (sides & Border3DSide.Top) != 0 )	
				widths.Top = normalBorders;
			else
				widths.Top = 0;

			if ( (sides & Border3DSide.Right) != 0 )	
				widths.Right = softBorders;
			else
				widths.Right = 0;

			if ( (sides & Border3DSide.Bottom) != 0 )	
				widths.Bottom = softBorders;
			else
				widths.Bottom = 0;


			return widths;
		}

		/// <summary>
		/// Returns the smallest rect inside of the rect passed in. Returns a copy of the rect passed in if the
		/// element is null.
		/// </summary>
		public static Rectangle CalculateSmallestButtonClientRect(UIElementButtonStyle	buttonStyle, Rectangle rect, UIElement element)
		{
			// Without an element there are no sides or flat mode to consult, so the rect is
			// returned unchanged.
			if (element == null)
				return rect;

			// Uses the element's own border sides and the smallest-rect option, so the result is
			// the inner area that stays clear in every button state.
			UIElementBorderWidths borderWidths = DrawUtility.CalculateButtonBorderWidths(buttonStyle, UIElementButtonState.Normal, element.BorderSides, element, true);

			// Symmetric borders shrink evenly. For example, 2 on every side turns a 50x20 rect
			// into 46x16 at an offset of (2,2).
			if (borderWidths.Left == borderWidths.Right && borderWidths.Top == borderWidths.Bottom)
			{
				rect.Inflate(-borderWidths.Left, -borderWidths.Top);
			}
			else
			{
				// Asymmetric borders are trimmed one side at a time. Left and top also move the
				// origin, while right and bottom only reduce the size.
				if (borderWidths.Left > 0)
				{
					rect.Width -= borderWidths.Left;
					rect.X += borderWidths.Left;
				}

				if (borderWidths.Top > 0)
				{
					rect.Height -= borderWidths.Top;
					rect.Y += borderWidths.Top;
				}

				if (borderWidths.Right > 0)
					rect.Width -= borderWidths.Right;

				if (borderWidths.Bottom > 0)
					rect.Height -= borderWidths.Bottom;
			}

			return rect;
		}
		/// <summary>
		/// Converts appropriate border styles to the requested style.
		/// </summary>
		public static UIElementBorderStyle AdjustBorderStyle(UIElementBorderStyle borderStyle, UIElement element )
		{
			if ( element != null )
			{
				// The flat decision comes from the element's control element. An element without
				// one keeps its style.
				ControlUIElementBase ceElement = element.ControlElement;
				if ( ceElement != null )
				{
					//Means all solid borders for raised/sunk and soft styles
					return DrawUtility.AdjustBorderStyle( borderStyle, ceElement.IsPrint || ceElement.UltraControl.IsFlatMode );
				}
			}

			return borderStyle;
		}
		//Rules:
  //		BorderStyle:
  //			flat = true converts Raised/Inset/Soft styles to solid
  //		ButtonStyle:
  //			flat = true converts Default/Ultraflat/Button/ButtonSoft/Flat styles to Flat and Popup/PopupBorderless to FlatBorderless
  //
		public static UIElementBorderStyle AdjustBorderStyle( UIElementBorderStyle borderStyle,
			bool flat )
		{
			// The non-flat path returns every style unchanged. Dotted, Dashed, Solid and None are
			// not changed in flat mode either.
			if ( flat )
			{
				switch ( borderStyle )
				{
					case UIElementBorderStyle.Inset:
					case UIElementBorderStyle.Raised:
					case UIElementBorderStyle.InsetSoft:
					case UIElementBorderStyle.RaisedSoft:
					case UIElementBorderStyle.Etched:
						return UIElementBorderStyle.Solid;
				}
			}

			return borderStyle;
		}

		/// <summary>
		/// Converts appropriate border styles to the requested style.
		/// </summary>
		public static UIElementButtonStyle AdjustedButtonStyle(UIElementButtonStyle buttonStyle, UIElement element)
		{
			if ( element != null )
			{
				ControlUIElementBase ceElement = element.ControlElement;
				if ( ceElement != null )
				{
					// Print output also gets the flat button styles.
					return DrawUtility.AdjustedButtonStyle( buttonStyle, ceElement.IsPrint || ceElement.UltraControl.IsFlatMode );
				}
			}

			return buttonStyle;

		}

		//Rules:
  //		BorderStyle:
  //			flat = true converts Raised/Inset/Soft styles to solid
  //		ButtonStyle:
  //			flat = true converts Default/Ultraflat/Button/ButtonSoft/Flat styles to Flat and Popup/PopupBorderless to FlatBorderless
  //
		public static UIElementButtonStyle AdjustedButtonStyle( 
			UIElementButtonStyle buttonStyle,
			bool flat) 
		{
			// The mapping below only applies in flat mode.
			if ( !flat )
				return buttonStyle;

			// 3D and popup styles become Flat. Flat and PopupSoft drop further to FlatBorderless.
			// Styles not listed, such as the toolbar styles, are kept.
			switch ( buttonStyle )
			{
				case UIElementButtonStyle.Default:
				case UIElementButtonStyle.Button:
				case UIElementButtonStyle.ButtonSoft:
					return UIElementButtonStyle.Flat;
				case UIElementButtonStyle.Popup:
				case UIElementButtonStyle.Button3D:
				case UIElementButtonStyle.Button3DOldStyle:
					return UIElementButtonStyle.Flat;
				case UIElementButtonStyle.Flat:
				case UIElementButtonStyle.PopupSoft:
					return UIElementButtonStyle.FlatBorderless;
				case UIElementButtonStyle.PopupBorderless:
					return UIElementButtonStyle.FlatBorderless;
			}

			return buttonStyle;
		}
	
		/// <summary>
		/// Adjusts horizontal alignment based on a parent rectangle.  For example, the 
		/// caller can create a left aligned, vertically centered rectangle and then 
		/// adjust the rectangle to be horizontally centered by adjusting center horizontally.  
		/// Then the caller can apply the same rectangle to multiple images and be assured 
		/// that they will all be centered.
		/// </summary>
		/// <param name="hAlign">Requested horizontal alignment.</param>
		/// <param name="innerRect">Rectangle to be adjusted.</param>
		/// <param name="outerRect">Rectangle being aligned within.</param>
		public static void AdjustHAlign(HAlign hAlign, ref Rectangle innerRect, Rectangle outerRect)
		{
			// Only X is changed. Width, Y and Height are kept.
			switch (hAlign) 
			{
				case HAlign.Center:
					// Integer division leaves any odd spare pixel on the right. For example, outer
					// X 10 and width 100 with inner width 31 give X = 10 + 69 / 2 = 44.
					innerRect.X = outerRect.Left + (outerRect.Width-innerRect.Width)/2;
					break;

				case HAlign.Right:
					// A negative gap is allowed. An inner rect wider than the outer rect starts
					// left of it.
					innerRect.X = outerRect.Right - innerRect.Width;
					break;

				default:
					// Left and any other value align to the outer left edge.
					innerRect.X = outerRect.X;
					break;
			} 
		}

		/// <summary>
		/// Adjusts vertical alignment based on a parent rectangle.  For example, the 
		/// caller can create a left aligned, vertically centered rectangle and then 
		/// adjust the rectangle to be horizontally centered by adjusting center horizontally.  
		/// Then the caller can apply the same rectangle to multiple images and be assured 
		/// that they will all be centered.
		/// </summary>
		/// <param name="vAlign">Requested vertical alignment.</param>
		/// <param name="innerRect">Rectangle to be adjusted.</param>
		/// <param name="outerRect">Rectangle being aligned within.</param>
		public static void AdjustVAlign(VAlign vAlign, ref Rectangle innerRect, Rectangle outerRect)
		{
			switch (vAlign) 
			{
				case VAlign.Middle:
					// Any odd spare pixel goes to the bottom. For example, outer Y 0 and height 21
					// with inner height 10 give Y = 5.
					innerRect.Y = outerRect.Y + (outerRect.Height - innerRect.Height)/2;
					break;

				case VAlign.Bottom:
					innerRect.Y = outerRect.Bottom - innerRect.Height;
					break;

				default:
					// Top and any other value align to the outer top edge.
					innerRect.Y = outerRect.Y;
					break;
			}		
		}

		/// <summary>
		/// Draws the background color of the specified appearance data.
		/// </summary>
		/// <param name="graphics">The Graphics object used to fill the background.</param>
		/// <param name="appearanceData">The AppearanceData</param>
		/// <param name="rect">The physical rectangle which the background alignment and gradient mode are drawn relative to.</param>
		/// <param name="invalidRect">The invalidated area</param>
		/// <param name="enabled">Whether the enabled or disabled colors are used.</param>
		[ EditorBrowsable(EditorBrowsableState.Never) ]
		[ Obsolete("Use overload that takes a Control as its 1st parameter. This is required to support the new GradientAlignment property on Appearance.", false) ]
		public static void DrawBackColor( Graphics graphics,
			ref AppearanceData appearanceData,
			Rectangle rect,
			Rectangle invalidRect,
			bool enabled)
		{

			// Without a control, any gradient is aligned to rect itself rather than to the client,
			// container or form.
			DrawUtility.DrawBackColor( null, graphics, ref appearanceData, rect, invalidRect, enabled, null, AlphaBlendMode.Disabled );
		}

		/// <summary>
		/// Draws the background color of the specified appearance data.
		/// </summary>
        /// <param name="control">The control used to align the gradient.</param>
        /// <param name="graphics">The Graphics object used to fill the background.</param>
		/// <param name="appearanceData">The AppearanceData</param>
		/// <param name="rect">The physical rectangle which the background alignment and gradient mode are drawn relative to.</param>
		/// <param name="invalidRect">The invalidated area</param>
		/// <param name="enabled">Whether the enabled or disabled colors are used.</param>
		public static void DrawBackColor( 
            Control control,
            Graphics graphics,
			ref AppearanceData appearanceData,
			Rectangle rect,
			Rectangle invalidRect,
			bool enabled)
		{
			// Passing no draw cache means that brushes are created and disposed per call.
			DrawUtility.DrawBackColor( control, graphics, ref appearanceData, rect, invalidRect, enabled, null, AlphaBlendMode.Disabled );
		}

		/// <summary>
		/// Draws the background color of the specified appearance data.
		/// </summary>
		/// <param name="graphics">The Graphics object used to fill the background.</param>
		/// <param name="appearanceData">The AppearanceData</param>
		/// <param name="rect">The physical rectangle which the background alignment and gradient mode are drawn relative to.</param>
		/// <param name="invalidRect">The invalidated area</param>
		/// <param name="enabled">Whether the enabled or disabled colors are used.</param>
		/// <param name="alphaBlendMode">The way in which alpha is applied to the colors.</param>
		[ EditorBrowsable(EditorBrowsableState.Never) ]
		[ Obsolete("Use overload that takes a Control as its 1st parameter. This is required to support the new GradientAlignment property on Appearance.", false) ]
		public static void DrawBackColor(
			Graphics graphics,
			ref AppearanceData appearanceData,
			Rectangle rect,
			Rectangle invalidRect,
			bool enabled,
			AlphaBlendMode alphaBlendMode)
		{
			DrawUtility.DrawBackColor( null, graphics, ref appearanceData, rect, invalidRect, enabled, null, alphaBlendMode );
		}

		/// <summary>
		/// Draws the background color of the specified appearance data.
		/// </summary>
        /// <param name="control">The control used to align the gradient.</param>
        /// <param name="graphics">The Graphics object used to fill the background.</param>
		/// <param name="appearanceData">The AppearanceData</param>
		/// <param name="rect">The physical rectangle which the background alignment and gradient mode are drawn relative to.</param>
		/// <param name="invalidRect">The invalidated area</param>
		/// <param name="enabled">Whether the enabled or disabled colors are used.</param>
		/// <param name="alphaBlendMode">The way in which alpha is applied to the colors.</param>
		public static void DrawBackColor(
            Control control,
            Graphics graphics,
			ref AppearanceData appearanceData,
			Rectangle rect,
			Rectangle invalidRect,
			bool enabled,
			AlphaBlendMode alphaBlendMode)
		{
			DrawUtility.DrawBackColor( control, graphics, ref appearanceData, rect, invalidRect, enabled, null, alphaBlendMode );
		}

		/// <summary>
		/// Fills the specified rectangle with the background color as specified in the appearance data.
		/// </summary>
        /// <param name="control">The control used to align the gradient.</param>
		/// <param name="graphics">The Graphics object used to fill the background.</param>
		/// <param name="appearanceData">The AppearanceData</param>
		/// <param name="rect">The rectangle to fill.</param>
		/// <param name="invalidRect">The invalidated area</param>
		/// <param name="enabled">Whether the enabled or disabled colors are used.</param>
		/// <param name="drawCache">Optional cache providing the brushes.</param>
		/// <param name="alphaBlendMode">The way in which alpha is applied to the colors.</param>
		internal static void DrawBackColor(
            Control control,
			Graphics graphics,
			ref AppearanceData appearanceData,
			Rectangle rect,
			Rectangle invalidRect,
			bool enabled,
			DrawCache drawCache,
			AlphaBlendMode alphaBlendMode)
		{
			// graphics is checked first because every branch below draws with it.
			if ( graphics == null )
				throw new System.ArgumentNullException( SR.GetString("LE_ArgumentNullException_9")  );

			// The enabled flag selects between the normal and disabled colour sets.
			Color backColor1 = appearanceData.GetBackColor( enabled );
			Color backColor2 = appearanceData.GetBackColor2( enabled );

			// The alpha level is applied to both colours before they are compared. Two colours
			// that differ only in alpha can become equal here and then skip the gradient.
			short alphaLevel = DrawUtility.GetAlphaLevel( alphaBlendMode, appearanceData.BackColorAlpha, appearanceData.AlphaLevel );
			// The short alpha level is cast to byte. GetAlphaLevel returns values within 0..255
			// for the Opaque, Transparent and Default-with-non-positive-level cases.
			backColor1 = DrawUtility.GetAlphaBlendColor( backColor1, (byte)alphaLevel );
			backColor2 = DrawUtility.GetAlphaBlendColor( backColor2, (byte)alphaLevel );

			// A solid or hatch fill is used when there is no gradient style, when the second
			// colour is empty, or when both colours match, because a gradient between equal
			// colours would look the same as a solid fill.
			if ( appearanceData.BackGradientStyle == GradientStyle.None || appearanceData.BackGradientStyle == GradientStyle.Default
				 || backColor1 == backColor2 || backColor2 == Color.Empty )
			{
				// The hatch is skipped under the same conditions, since a hatch with equal colours
				// is invisible.
				if ( appearanceData.BackHatchStyle == BackHatchStyle.None || appearanceData.BackHatchStyle == BackHatchStyle.Default
					 || backColor1 == backColor2 || backColor2 == Color.Empty )
				{
					Brush brush = null;

					if ( drawCache != null )
					{
						// A cached brush is owned by the cache and must not be disposed here.
						brush = drawCache.GetBackBrush( backColor1 );
					}
					else
					{
						// Transparent bypasses GetNearestColor, which would otherwise map it to an
						// opaque palette colour.
						if ( backColor1 == Color.Transparent )
							brush = new SolidBrush( Color.Transparent );
						else
							brush = new SolidBrush( graphics.GetNearestColor( backColor1 ) );
					}

					if ( brush != null )
					{
						// Only the invalid area is painted, since a solid fill is the same
						// everywhere.
						graphics.FillRectangle( brush, invalidRect );

						// Only a brush created here is disposed. A brush from the cache is left
						// alone.
						if ( drawCache == null )
						{
							brush.Dispose();
							brush = null;
						}
					}
				}
				else
				{
					System.Drawing.Drawing2D.HatchBrush brush = null;
					System.Drawing.Drawing2D.HatchStyle hatchStyle = AppearanceData.ConvertToHatchStyle( appearanceData.BackHatchStyle );

					// Nearest-colour mapping is skipped for Transparent, for the same reason as
					// with the solid brush.
					Color color1 = backColor1 == Color.Transparent ? backColor1 : graphics.GetNearestColor( backColor1 );
					Color color2 = backColor2 == Color.Transparent ? backColor2 : graphics.GetNearestColor( backColor2 );

					if ( drawCache != null )
						brush = drawCache.GetHatchBrush( hatchStyle, color1, color2 );
					else
						brush = new System.Drawing.Drawing2D.HatchBrush( hatchStyle, color1, color2 );

					if ( brush != null )
					{
						graphics.FillRectangle( brush, invalidRect );
						if ( drawCache == null )
							brush.Dispose();
					}
				}
				// The solid and hatch paths end here and never reach the gradient code.
				return;
			}

            // Use the same logic as DrawImageBackground that takes
            // the GradientAlignment into account
            if (control != null)
            {
                // Client, Container and Form have matching background origins. Any other value
                // stays Relative, which keeps rect as it is.
                GradientAlignment gradientAlignment = appearanceData.BackGradientAlignment;

                ImageBackgroundOrigin origin = ImageBackgroundOrigin.Relative;

                switch (gradientAlignment)
                {
                    case GradientAlignment.Client:
                        origin = ImageBackgroundOrigin.Client;
                        break;

                    case GradientAlignment.Container:
                        origin = ImageBackgroundOrigin.Container;
                        break;

                    case GradientAlignment.Form:
                        origin = ImageBackgroundOrigin.Form;
                        break;
                }

                // The gradient spans the chosen origin area (for example, the whole form client
                // area), so that adjacent controls share one continuous gradient.
                rect = DrawUtility.GetImageBackgroundRect(control, rect, origin);
            }

			Brush brushGradient = null;
			Brush brushOverlay = null;

			// rect1 keeps the un-inflated area that is actually filled.
			Rectangle rect1 = rect;
			// rect2 and brushOverlay stay empty and null in every branch shown. The overlay fill
			// below is therefore skipped.
			Rectangle rect2 = Rectangle.Empty;

			GraphicsPath path = null;

			try
			{
				// The default case returns, but the finally block still runs and finds nothing to
				// dispose.
				switch (appearanceData.BackGradientStyle) 
				{
					default:
						return;

					case GradientStyle.BackwardDiagonal:
						// The brush rect is grown by one pixel on each side, so the gradient's end
						// colours sit just outside the filled area. This avoids a wrapped colour
						// line at the edges. The rect is shrunk back right after.
						rect.Inflate(1,1);
						brushGradient = new LinearGradientBrush(rect, backColor1, backColor2, LinearGradientMode.BackwardDiagonal);
						rect.Inflate(-1,-1);
						break;

					case GradientStyle.ForwardDiagonal:
						rect.Inflate(1,1);
						brushGradient = new LinearGradientBrush(rect, backColor1, backColor2, LinearGradientMode.ForwardDiagonal);
						rect.Inflate(-1,-1);
						break;

					case GradientStyle.Horizontal:
						rect.Inflate(1,1);
						brushGradient = new LinearGradientBrush(rect, backColor1, backColor2, LinearGradientMode.Horizontal);
						rect.Inflate(-1,-1);
						break;

					case GradientStyle.Vertical:
						rect.Inflate(1,1);
						brushGradient = new LinearGradientBrush(rect, backColor1, backColor2, LinearGradientMode.Vertical);
						rect.Inflate(-1,-1);
						break;

					case GradientStyle.VerticalBump:
						rect.Inflate(1,1);
						// The bump styles build their gradient from rect1 with a triangular blend.
						// backColor2 peaks at the centre (0.5) and backColor1 is at both ends.
						brushGradient = new LinearGradientBrush(rect1, backColor1, backColor2, 90.0F, true);
						((LinearGradientBrush)brushGradient).SetBlendTriangularShape( 0.5f, 1.0f );
						rect.Inflate(-1,-1);
						break;

					case GradientStyle.HorizontalBump:
						rect.Inflate(1,1);
						brushGradient = new LinearGradientBrush( rect1, backColor1, backColor2, 0.0F, true);
						((LinearGradientBrush)brushGradient).SetBlendTriangularShape( 0.5f, 1.0f );
						rect.Inflate(-1,-1);
						break;

					case GradientStyle.Circular:
					case GradientStyle.Rectangular:
					case GradientStyle.Elliptical:

						// The path for the radial styles is disposed in finally after the brush
						// has been used.
						path = new GraphicsPath();

						switch (appearanceData.BackGradientStyle) 
						{
							case GradientStyle.Circular:
							{
								// draw the ellipse so that the 4 corners are touching the rect
								//
								double radius = Math.Sqrt(((double)rect.Width * rect.Width) + ((double)rect.Height * rect.Height));
								// The circle diameter is the rect's diagonal plus 2, so all four
								// corners fall inside the circle. For example, a 30x40 rect has a
								// diagonal of 50, giving a size of 52 and an inflate of (11, 6),
								// which makes a 52x52 square.
								int circleSize = (int)(radius + 2);
								Rectangle circleRect = rect;
	
								// Integer division can make the circle one pixel smaller than
								// circleSize when the difference is odd.
								circleRect.Inflate((circleSize - rect.Width) / 2, (circleSize - rect.Height) / 2);

								path.AddEllipse(circleRect);

								break;
							}
							case GradientStyle.Rectangular:

								// The rectangular style follows the rect edges exactly. The
								// surround colour is therefore at the border and the centre colour
								// is in the middle.
								path.AddRectangle( rect );

								break;

							case GradientStyle.Elliptical:

								// draw the ellipse so that the 4 corners are touching the rect
								//
								Rectangle ellipseRect = rect;
								// Each axis is scaled by the square root of two plus 2, so the
								// ellipse passes just outside the corners. For example, 100x50
								// gives 143x72, an inflate of (21, 11), and a 142x72 ellipse.
								int easeSize = (int)( rect.Height * DrawUtility.squareRootOfTwo ) + 2;
								int easwSize = (int)( rect.Width * DrawUtility.squareRootOfTwo ) + 2;
								
								ellipseRect.Inflate( ( easwSize - rect.Width ) / 2, ( easeSize - rect.Height ) / 2 );

								path.AddEllipse(ellipseRect);

								break;
						}

						// The path gradient fades from CenterColor at the centre point to the
						// single surround colour along the whole path.
						PathGradientBrush pathGradientBrush = new PathGradientBrush(path);
						brushGradient = pathGradientBrush;

						pathGradientBrush.CenterColor = backColor1;
							
						pathGradientBrush.SurroundColors = new Color[]{ backColor2 };
							
						// The centre is set to the middle of rect, which is also the middle of the
						// inflated shape.
						pathGradientBrush.CenterPoint = new Point(rect.Left + rect.Width/2 , rect.Top + rect.Height/2);

						break;
				}

				// The fill is limited to the part of the rect that was invalidated. The brush
				// still spans the full area, so the colours line up with the neighbouring parts.
				rect1.Intersect( invalidRect );
				if ( !rect1.IsEmpty )
					graphics.FillRectangle( brushGradient, rect1 );

				if ( null != brushOverlay )
				{
					rect2.Intersect( invalidRect );
					if ( !rect2.IsEmpty )
						graphics.FillRectangle( brushOverlay, rect2 );
				}
			}
			finally
			{
				// The brushes and the path are disposed here even when the default case returns
				// early.
				if (null != brushGradient)
					brushGradient.Dispose();

				if (null != brushOverlay)
					brushOverlay.Dispose();

				if (null != path)
					path.Dispose();
			}
		}

		/// <summary>
		/// Indicates whether the ultra window control
		/// passed in represents the UI-Active window.
		/// </summary>
		/// <remarks>
		/// <p class="body">This method checks for owner relationship and mdi children relationship.</p>
		/// </remarks>
		internal static bool IsUIActive(Control control)
		{
			// A null control throws instead of returning false.
			if (control == null)
				throw new ArgumentNullException( SR.GetString("LE_System.ArgumentNullException_10")  );

			try
			{
				// No active form in this application means that nothing counts as UI active.
				Form active = Form.ActiveForm;
				if (active == null)
					return false;

				// The control's own form. This can be null for a control that is not on a form.
				Form uw = control.FindForm();
				if (object.ReferenceEquals(active, uw) == true)
					return true;

					// remember that this active form might be an MDI child.
				// just trying to use properties instead of casting.
				if (active.IsMdiContainer && (active != null) && object.ReferenceEquals(active.ActiveMdiChild, uw) == true)
					return true;

				// For an MDI parent, only the active child's chain is checked. The owner and child
				// checks below are skipped.
				if (active.IsMdiContainer) 
				{
					Form child = active.ActiveMdiChild;

					// Walks up from the control's form. It matches when some ancestor's parent is
					// the active MDI child, which covers forms nested inside that child.
					for (Form w = uw; w != null; w = w.ParentForm) 
					{
						if (object.ReferenceEquals(w.ParentForm, child) == true)
							return true;
					}

					return false;
				}

				// check for child forms
				for (Form w = uw; w != null; w = w.ParentForm)
				{
					if (object.ReferenceEquals(w.ParentForm, active) == true)
						return true;
				}

				// check opposite, i.e. if active form is
				// child window of this window
				for (Form w = active; w != null; w = w.ParentForm)
				{
					if (object.ReferenceEquals(w.ParentForm, uw) == true)
						return true;
				}

				return false;

			}
			catch
			{
				// Any exception is treated as active, so the control is painted in its active
				// state rather than its inactive state.
				return true;
			}
		}

		/// <summary>
		/// Translates alignment for vertical rotation.
		/// </summary>
		/// <remarks>
		/// <para>This methods alters the y-direction alignment and moves that
		/// alignment to x-direction. Horizontal alignment is translated to middle vertical
		/// alignment, and middle vertical alignment is translated to middle horizontal alignment.
		/// If not rotated, the values are translated to their opposites.  From left to bottom, etc.</para>
		/// <para>This method is useful for translating alignment that applies on the child element
		/// to what is being applied to the parent.  (For text with image elements.)  It
		/// can also be used to translate alignment on an element that is then used to align its 
		/// single content element.  (Labels in editors.)</para>
		/// </remarks>
		public static void VerticalTranslateAlignment(ref HAlign halign, ref VAlign valign)
		{
			// Not rotated: the alignments are mapped to their opposites.
			DrawUtility.VerticalTranslateAlignment(ref halign, ref valign, false);
		}

		/// <summary>
		/// Translates alignment for vertical rotation.
		/// </summary>
		/// <remarks>
		/// <para>This methods alters the y-direction alignment and moves that
		/// alignment to x-direction. Horizontal alignment is translated to middle vertical
		/// alignment, and middle vertical alignment is translated to middle horizontal alignment.
		/// If not rotated, the values are translated to their opposites.  From left to bottom, etc.</para>
		/// <para>This method is useful for translating alignment that applies on the child element
		/// to what is being applied to the parent.  (For text with image elements.)  It
		/// can also be used to translate alignment on an element that is then used to align its 
		/// single content element.  (Labels in editors.)</para>
		/// </remarks>
		public static void VerticalTranslateAlignment(ref HAlign halign, ref VAlign valign, bool rotated)
		{
			// halign is saved first, because the first switch overwrites it and the second switch
			// needs the original value.
			HAlign oldHAlign = halign;
			// The vertical alignment becomes the horizontal one. Rotation decides which side
			// Bottom and Top map to.
			switch (valign) 
			{
				case VAlign.Bottom:
					if (rotated)
						halign = HAlign.Right;
					else
						halign = HAlign.Left;
					break;
				case VAlign.Top:
					if (rotated)
						halign = HAlign.Left;
					else
						halign = HAlign.Right;
					break;
				case VAlign.Middle:
				// Middle and any other value become Center.
				default:
					halign = HAlign.Center;
					break;
			}

			// The original horizontal alignment becomes the vertical one, again mirrored by
			// rotation.
			switch (oldHAlign) 
			{
				case HAlign.Right:
					if (rotated)
						valign = VAlign.Top;
					else
						valign = VAlign.Bottom;
					break;
				case HAlign.Left:
				// Default and unknown values are handled as Left.
				default:
					if (rotated)
						valign = VAlign.Bottom;
					else
						valign = VAlign.Top;
					break;
				case HAlign.Center:
					valign = VAlign.Middle;
					break;
			}
		}

		/// <summary>
		/// Translates text placement relative to the image based on the vertical rotation direction.
		/// </summary>
		/// <remarks>
		/// <para>This method alters the placement for text relative to images based on
		/// it vertical rotation properties.  From above to right, etc.</para>
		/// <para>Used in 'CompositeLabelElement' vertical rotation translation.</para>
		/// </remarks>
		public static void VerticalTranslateTextPlacement( ref TextPlacement placement)
		{
			// Not rotated: for example, text that was above the image ends up left of it.
			DrawUtility.VerticalTranslateTextPlacement( ref placement, false );
		}

		/// <summary>
		/// Translates text placement relative to the image based on the vertical rotation direction.
		/// </summary>
		/// <remarks>
		/// <para>This method alters the placement for text relative to images based on
		/// it vertical rotation properties.  From above to right, etc.</para>
		/// <para>Used in 'CompositeLabelElement' vertical rotation translation.</para>
		/// </remarks>
		public static void VerticalTranslateTextPlacement( ref TextPlacement placement, bool rotated)
		{
			// Each placement turns a quarter. Rotation decides the direction. Default is treated
			// as RightOfImage.
			switch ( placement )
			{
				case TextPlacement.LeftOfImage:
					if (rotated)
						placement = TextPlacement.BelowImage;
					else
						placement = TextPlacement.AboveImage;
					break;
				case TextPlacement.Default:
				case TextPlacement.RightOfImage:
					if (rotated)
						placement = TextPlacement.AboveImage;
					else
						placement = TextPlacement.BelowImage;
					break;
				case TextPlacement.AboveImage:
					if (rotated)
						placement = TextPlacement.RightOfImage;
					else
						placement = TextPlacement.LeftOfImage;
					break;
				case TextPlacement.BelowImage:
					if (rotated)
						placement = TextPlacement.LeftOfImage;
					else
						placement = TextPlacement.RightOfImage;
					break;
			}
		}

		/// <summary>
		/// The image list lets the appearance data resolve an image given by index or key.
		/// </summary>
		internal static Image GetImageFromAppearanceData( AppearanceData appData, ImageList imageList )
		{
			return appData.GetImage(imageList);
		}

			
		/// <summary>
		/// Returns false for fonts that only use the symbol character set. Returns true when the
		/// LOGFONT conversion fails, because success starts as true and the catch only traces.
		/// </summary>
		static internal bool IsFontHumanReadable(string fontName )
		{
			Font tf = null;

			// The FontFamily constructor throws for a name that is not installed. That exception
			// is not caught here.
			FontFamily fontFamily = new FontFamily(fontName);

			// The first available style is used, because creating a Font in a style the family
			// lacks would throw.
			if (fontFamily.IsStyleAvailable(FontStyle.Regular))
				tf = new Font(fontName, 8.25f);
			else if (fontFamily.IsStyleAvailable(FontStyle.Bold))
				tf = new Font(fontName, 8.25f, FontStyle.Bold);
			else if (fontFamily.IsStyleAvailable(FontStyle.Italic))
				tf = new Font(fontName, 8.25f, FontStyle.Italic);

			fontFamily.Dispose();
			
			// A family with none of the three styles is reported as not readable.
			if (tf == null)
				return false;

			// The LOGFONT is filled in by ToLogFont so that the character set can be read.
			NativeWindowMethods.LOGFONT lf = new NativeWindowMethods.LOGFONT(false);
			bool success = true;

			try
			{
				tf.ToLogFont(lf);
				if (lf.lfCharSet == NativeWindowMethods.SYMBOL_CHARSET)
					success = false;
			}
			catch ( Exception ex ) 
			{
				Trace.WriteLine( ex, TraceCategory.Controls, System.Diagnostics.TraceLevel.Info );
			}

			tf.Dispose();

			return success;
		}

		/// <summary>
		/// 'Intensifies' the specified color based on the alphaLevel by adjusting its Alpha value.
		/// </summary>
		/// <param name="color">The color to apply the alpha level to.</param>
		/// <param name="alphaLevel">The alpha level to use with the color.</param>
		/// <returns>A color representing the specified color with the specified alphaLevel</returns>
		public static Color GetAlphaBlendColor( Color color, short alphaLevel )
		{
			// if it's empty, don't change it
			//
			if ( color.IsEmpty )
				return color;

			// if the alpha requested is zero, return a color with an alpha of zero but
			// this also treats the color as if it didn't have an alpha. this is required
			// since setting the alpha to zero will create a completely transparent color
			//
			if ( alphaLevel == 0 )
				return Color.FromArgb( 0, color );
			
			// don't adjust completely transparent colors
			//
			if (alphaLevel == 255 || color.A == 0)
				return color;
			
			// if previously it was completely opaque, override the alpha
			//
			if (color.A == 0xff)
				return Color.FromArgb(alphaLevel, color);

			// try to combine the alpha
			//
			int newAlpha = (int)Math.Min( 255, Math.Max(0, color.A * ( alphaLevel / 255.0 ) ) );

			// Example: a colour with A 128 and alpha level 128 gives 128 * 128 / 255 ≈ 64.25,
			// truncated to 64. An opaque colour would instead take 128 directly. The Math.Min and
			// Math.Max clamp keeps the value within 0..255.
			return Color.FromArgb( newAlpha, color );
		}

		/// <summary>
		/// Draws an image as the background of the specified control.
		/// </summary>
		/// <param name="g">The Graphics object to use</param>
		/// <param name="appearanceData">The AppearanceData providing the image to draw and image background alignment. </param>
		/// <param name="alphaMode">The way in which alpha must be utilized for the image.</param>
		/// <param name="invalidRect">The pysical region in which to redraw the image.</param>
		/// <param name="element">The UIElement representing the element for which the background image is being drawn.</param>
		/// <param name="imgAttributes">Additional attributes for modifying the image with.</param>
		public static void DrawImageBackground( Graphics g,
			ref AppearanceData appearanceData,
			AlphaBlendMode alphaMode,
			Rectangle invalidRect,
			UIElement   element,
			ImageAttributes imgAttributes
			) 
		{ 
			// The element is required because its control and inner rect define where the image
			// goes.
			if ( element == null )
			{ 
				throw new ArgumentNullException("element", SR.GetString("LE_ArgumentNullException_177"));
			}

			// The image is laid out relative to the area inside the element's borders.
			DrawUtility.DrawImageBackground( g, ref appearanceData, alphaMode, invalidRect, element.Control, element.RectInsideBorders, imgAttributes );
		}

		/// <summary>
		/// Draws an image as the background of the specified control.
		/// </summary>
		/// <param name="g">The Graphics object to use</param>
		/// <param name="appearanceData">The AppearanceData providing the image to draw and image background alignment. </param>
		/// <param name="alphaMode">The way in which alpha must be utilized for the image.</param>
		/// <param name="invalidRect">The physical region in which to redraw the image.</param>
		/// <param name="control">The parent control</param>
		/// <param name="relativeRect">The relative rectangle for which to draw the image in</param>
		/// <param name="imgAttributes">The associated image attributes if any - may be null.</param>        
		public static void DrawImageBackground(
			Graphics g,
			ref AppearanceData appearanceData,
			AlphaBlendMode alphaMode,
			Rectangle invalidRect,
			Control control,
			Rectangle relativeRect,
			ImageAttributes imgAttributes
			)
		{
			if ( g == null )
			{
				throw new ArgumentNullException("", SR.GetString("LE_ArgumentNullException_178"));
			}

			// With no background image there is nothing to draw, and the clip is never touched.
			if ( appearanceData.ImageBackground == null ) 
				return;														

			// Nothing to paint when the area lies outside the invalid region. This return also
			// comes before the clip is changed.
			if ( !relativeRect.IntersectsWith( invalidRect ) )
				return;

			// get the clipped bounding rectangle
			Rectangle realInvalidRect = relativeRect;
			// Drawing is clipped to the overlap, so tiled or oversized images never paint outside
			// the invalid part of the relative rect.
			realInvalidRect.Intersect( invalidRect );		

			// get the alignment rect for the image
			//
			Rectangle imageRect = DrawUtility.GetImageBackgroundRect( control, relativeRect, appearanceData.ImageBackgroundOrigin );

			// Temporarily set the clip on the graphics object to just the invalid rect.
			// Save the old clip if we had one so we cal set it back.
			Region oldClip = g.Clip;

			// IntersectClip copies the region, so it can be disposed right away.
			using ( Region region = new Region( realInvalidRect ) )
				g.IntersectClip( region );

			// tile the background if that's what the appearance specifies...
			bool tile = false;
			// Stretched and other styles draw the image scaled into imageRect. Tiled draws it
			// repeatedly from the origin's top left.
			if ( appearanceData.ImageBackgroundStyle == ImageBackgroundStyle.Tiled)
			{
				tile = true;
			}
			else if (appearanceData.ImageBackgroundStyle == ImageBackgroundStyle.Centered)
			{
				// Centred keeps the image's native size and centres it in the origin rect. For
				// example, a 32x32 image in a 100x60 rect is placed at an offset of (34, 14).
				Rectangle centeredRect = new Rectangle( relativeRect.Left, relativeRect.Top, appearanceData.ImageBackground.Width, appearanceData.ImageBackground.Height );
				DrawUtility.AdjustHAlign( HAlign.Center, ref centeredRect, imageRect );
				DrawUtility.AdjustVAlign( VAlign.Middle, ref centeredRect, imageRect );

				imageRect = centeredRect;
			}

			// determine the alpha level
			//
			short alphaLevel = DrawUtility.GetAlphaLevel( alphaMode, appearanceData.ImageBackgroundAlpha, appearanceData.AlphaLevel ); 
			// The whole image is the source. The private DrawImage clips it to the image bounds
			// again.
			Rectangle srcRect = new Rectangle( Point.Empty, appearanceData.ImageBackground.Size );
			DrawUtility.DrawImage( g, appearanceData.ImageBackground, imageRect, srcRect, alphaLevel, imgAttributes, tile );
             
			// restore the original clip.
			if ( null != oldClip )
			{
				// Restores the clip saved before the intersection. g.Clip returned a copy, so that
				// copy is disposed after it has been assigned back.
				g.Clip = oldClip;
				oldClip.Dispose();
			}
		}
		/// <summary>
		/// Draws an image according to the appearance data with the specified alpha blend settings to the scaled rectangle, using additional attributes if required.
		/// </summary>
		/// <param name="g">The Graphics object to use</param>
		/// <param name="appearanceData">The AppearanceData providing the image to draw and image image alignment properties.</param>
		/// <param name="alphaMode">The way in which alpha must be used for the image.</param>
		/// <param name="scaled">Indicates whether the image is to be scaled using the rect provided</param>
		/// <param name="renderRect">The rectangle in which to draw the image</param>
		/// <param name="invalidRect">The rectangle in which to perform clipping.</param>
		/// <param name="imgAttributes">The associated image attributes if any - may be null.</param>
		public static void DrawImage(
			Graphics g,
			ref AppearanceData appearanceData,
			AlphaBlendMode alphaMode,
			bool scaled,
			Rectangle renderRect,
			Rectangle invalidRect,
			ImageAttributes imgAttributes
			)
		{
			// The image comes from the appearance. Anything that is not an Image ends the call
			// without drawing.
			DrawUtility.DrawImage( g, appearanceData.Image as Image, ref appearanceData, alphaMode, scaled,
				renderRect, invalidRect, imgAttributes );
		}

		/// <summary>
		/// Draws the specified image, or the image of the appearance data if none is specified,
		/// using the alignment and alpha settings of the appearance data.
		/// </summary>
		public static void DrawImage(
			Graphics g,
			Image	image,
			ref AppearanceData appearanceData,
			AlphaBlendMode alphaMode,
			bool scaled,
			Rectangle renderRect,
			Rectangle invalidRect,
			ImageAttributes imgAttributes
			)
		{ 
			// An explicit image takes precedence. The appearance image is only used as a fallback.
			if ( image == null )
			{
				if ( appearanceData.Image is Image )
				{
					image = appearanceData.Image as Image;
				}
				else
				{
					return;
				}
			}

			// The full image is the source. Cropping only happens later, at the invalid area
			// check.
			Rectangle srcRect = new Rectangle( Point.Empty, image.Size );
			Rectangle destRect;

			// if this is scaled, the dest rect is the render rect...
			//
			if ( scaled )
			{
				// Scaled mode stretches the image into renderRect and ignores the alignment
				// settings.
				destRect = renderRect;
			}
			else
			{
				// aligh the image based on the Image* properties of the appearance
				// it doesn't matter which rect gets adjusted...
				Rectangle tmpRect = srcRect;
				// Unscaled mode keeps the image's pixel size and only positions it inside
				// renderRect. Because of this, parts can extend outside renderRect when the image
				// is larger.
				DrawUtility.AdjustHAlign( appearanceData.ImageHAlign, ref tmpRect, renderRect );
				DrawUtility.AdjustVAlign( appearanceData.ImageVAlign, ref tmpRect, renderRect );

				// destrect is our adjusted tmpRect...
				//
				destRect = tmpRect;
			}
	
			// determine the alpha level
			//
			short alphaLevel = DrawUtility.GetAlphaLevel( alphaMode, appearanceData.ImageAlpha, appearanceData.AlphaLevel ); 

			// tile is false, so the image is drawn once.
			DrawUtility.DrawImage( g, image, alphaLevel, destRect, srcRect,
				invalidRect, imgAttributes, false );
		}

		/// <summary>
		/// Draws the specified image
		/// </summary>
		/// <param name="g">The graphics object to use</param>
		/// <param name="image">The image to be drawn</param>
		/// <param name="alphaLevel">The alpha level. Nothing is drawn if it is zero or less.</param>
		/// <param name="destRect">The rectangle in which the image is drawn.</param>
		/// <param name="srcRect">The portion of the image to draw.</param>
		/// <param name="invalidRect">The invalidated area.</param>
		/// <param name="imgAttributes">The associated image attributes if any - may be null.</param>
		/// <param name="tile">Whether the image is tiled over the destination rectangle.</param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static void DrawImage(
			Graphics g,
			Image image,
			short alphaLevel,
			Rectangle destRect,
			Rectangle srcRect,
			Rectangle invalidRect,
			ImageAttributes imgAttributes,
			bool tile)
		{
			// The checks below return silently in an order that avoids any work for off-screen or
			// empty images. The null graphics check comes last, so a null g only throws when
			// something would actually be drawn.
			if ( image == null )
				return;

			// check to make sure the destRect falls within our invalidated region
			//
			if ( !destRect.IntersectsWith( invalidRect ) )
				return;

			// A zero-size source would give GDI+ nothing to scale.
			if (srcRect.Width == 0 || srcRect.Height == 0)
				return;

			// A level of 0 is fully transparent, so the image is skipped entirely.
			if (alphaLevel <= 0)
				return;

			if ( g == null )
				throw new ArgumentNullException( "g", SR.GetString("LE_ArgumentNullException_178")  );

			DrawUtility.DrawImage(g, image, destRect, srcRect, alphaLevel,
				imgAttributes, tile );
		}

		/// <summary>
		/// Creates an image the is dithered for an Image disabled state.
		/// </summary>
		/// <param name="original">The original image to dither</param>
		/// <param name="backColor">The backcolor of the image</param>
		/// <returns>The dithered image to be used</returns>
		public static Image CreateDisabledImage( Image original, Color backColor )
		{
			// Without attributes, the original is dithered as it is.
			return CreateDisabledImage( original, backColor, null );
		}

		/// <summary>
		/// Creates an image the is dithered for an Image disabled state.
		/// </summary>
		/// <param name="original">The original image to dither</param>
		/// <param name="backColor">The backcolor of the image</param>
		/// <param name="imgAttributes">The attributes to apply to the original image.</param>
		/// <returns>The dithered image to be used</returns>
		public static Image CreateDisabledImage( Image original, Color backColor, ImageAttributes imgAttributes )
		{
			if ( original == null )
				return null;

			// The result has the original's size. The caller owns the bitmap and the caller's
			// image is not changed.
			Bitmap dithered = new Bitmap( original.Width, original.Height );
			Graphics g = Graphics.FromImage(dithered); 

			// An empty back colour is replaced by Transparent, so the disabled rendering gets a
			// real colour to blend against.
			Color backColorDraw = ( backColor.IsEmpty ) ? Color.Transparent : backColor;

			if (imgAttributes != null)
			{
				// The attributes are applied to a temporary copy first, because DrawImageDisabled
				// takes no ImageAttributes.
				Image tempImage = CopyImage(original, imgAttributes);
				ControlPaint.DrawImageDisabled( g, tempImage, 0, 0, backColorDraw );
				tempImage.Dispose();
			}
			else
			{
				ControlPaint.DrawImageDisabled( g, original, 0, 0, backColorDraw );
			}
			g.Dispose();

			return dithered;
		}

		/// <summary>
		/// Creates a copy of the specified image using the image attributes passed in.
		/// </summary>
		/// <param name="original">The image to copy</param>
		/// <param name="imgAttributes">The attributes to use</param>
		/// <returns>A copy of the image using the image attributes to modify the pixel data.</returns>
		public static Image CopyImage(Image original, ImageAttributes imgAttributes)
		{
			// Reads the size of original, so a null image throws here.
			Size size = original.Size;

			// A new 32-bit ARGB bitmap of the same size. The caller owns and disposes it.
			Bitmap bitmap = new Bitmap(size.Width, size.Height);
			Graphics g = Graphics.FromImage(bitmap); 

			// Pixel units with the full source rect make this a 1:1 copy, with the attributes
			// (colour matrix, remap and so on) applied to each pixel.
			g.DrawImage(original, new Rectangle(Point.Empty, size), 0, 0, size.Width, size.Height, GraphicsUnit.Pixel, imgAttributes);
			g.Dispose();			

			return bitmap;
		}

		/// <summary>
		/// Creates a shadow image from the specified image by drawing the image with a two pixel shadow
		/// 'behind' it and then drawing the image over it again.
		/// </summary>
		/// <param name="original">The to use when creating</param>
		/// <param name="backColor">The backcolor of the image</param>
		/// <param name="imgAttributes">The attributes to use when drawing the shadowed image</param>
		/// <returns>A shadowed version of the image.</returns>
		public static Image CreateShadowImage( Image original, Color backColor, ImageAttributes imgAttributes )
		{
			if ( original == null )
				return null;

			// store the size of the original image
			Size originalSize = original.Size;

			// create the target image, slightly larger to have room for the shadow
			Size shadowSize = originalSize;
			// originalSize grows by 2 for the canvas while shadowSize keeps the image's own size.
			// For example, a 16x16 image gives an 18x18 bitmap.
			originalSize.Width += 2;
			originalSize.Height += 2;
			Bitmap shadowImage = new Bitmap( originalSize.Width, originalSize.Height );
			Graphics g = Graphics.FromImage(shadowImage); 

			Color backColorDraw = ( backColor.IsEmpty ) ? Color.Transparent : backColor;

			if (imgAttributes != null)
			{
				Image tempImage = CopyImage(original, imgAttributes);
				// The disabled (grey) version is drawn 2 pixels right and down as the shadow.
				ControlPaint.DrawImageDisabled( g, tempImage, 2, 2, backColorDraw );
				if (tempImage != null)
					tempImage.Dispose();
			}
			else
			{
				ControlPaint.DrawImageDisabled( g, original, 2, 2, backColorDraw );
			}

			// The image is drawn again at the origin on top of the shadow. The shadow is therefore
			// only visible along the right and bottom.
			g.DrawImage(original, new Rectangle(Point.Empty, shadowSize), 0, 0, shadowSize.Width, shadowSize.Height, GraphicsUnit.Pixel, imgAttributes);
			g.Dispose();	

			return shadowImage;
		}

		/// <summary>
		/// Creates a scaled image from the source image using the destination size.
		/// </summary>
		/// <param name="original">The original image</param>
		/// <param name="destinationSize">The scale size</param>
		/// <param name="srcRect">The source rectangle representing the portion of the original image to scale</param>
		/// <returns>A scaled image with the specified size</returns>
		public static Image CreateScaledImage( Image original, Size destinationSize, Rectangle srcRect )
        {
			if ( original == null )
				return null;

			// A zero or negative target size gives null rather than an exception from the Bitmap
			// constructor.
			if ( destinationSize.Width <= 0 || destinationSize.Height <= 0 )
				return null;

			// check to make sure we have something to scale from
			Rectangle originalBounds = new Rectangle(Point.Empty, original.Size);
			// The source is clipped to the image. For example, srcRect (10,10,50,50) on a 40x40
			// image becomes (10,10,30,30).
			originalBounds.Intersect( srcRect );

			// A source entirely outside the image leaves nothing to scale.
			if ( originalBounds.Width == 0 || originalBounds.Height == 0 )
				return null;
				
			// create a new scaled bitmap using the destination size
			Image scaledImage = new Bitmap(original, destinationSize);

			// set the destination rect and scale the graphics object
			Rectangle destRect = new Rectangle(Point.Empty, destinationSize);
			Graphics g = Graphics.FromImage(scaledImage); 
			// The clipped source area is stretched over the whole destination size.
			g.DrawImage(original, destRect, originalBounds.X, originalBounds.Y, originalBounds.Width, originalBounds.Height, GraphicsUnit.Pixel );
			g.Dispose();

			return scaledImage;
		}

		/// <summary>
		/// Calculates an AlphaLevel based on the mode, the alpha property and the alphaLevel.
		/// </summary>
		/// <param name="mode">The AlphaBlendMode indicating the rule.</param>
		/// <param name="alpha">The Alpha property evaluated.</param>
		/// <param name="alphaLevel">The AlphaLevel to use.</param>
		/// <returns>The calculated level of alpha for the given data.</returns>
		public static short GetAlphaLevel( AlphaBlendMode mode, Alpha alpha, short alphaLevel )
		{
			// An explicit Opaque or Transparent setting wins over the mode and the level.
			switch ( alpha )
			{
				case Alpha.Opaque:
					return 255;
				
				case Alpha.Transparent:
					return 0;

				default: //Alpha.Default
					// Default alpha only uses alphaLevel in a blending mode. Mode 0 and Standard
					// are always drawn opaque.
					if ( mode == 0 || mode == AlphaBlendMode.Standard )
						return 255;

					// A level of zero or less is read as "not set" and gives full opacity, not
					// invisibility.
					if ( alphaLevel <= 0 )
						return 255;
					else
						return alphaLevel;
			}
		}

		#region Private Methods

		// if we have image attributes, create a copy of
		// the imageattributes and add the alpha level to it
		// then draw the actual image
		private static void DrawImage( Graphics g, Image image,
			Rectangle destRect,	
			Rectangle srcRect,
			short alphaLevel,
			ImageAttributes imgAttributes,
			bool tile)
		{
			// Draws the image with the given alpha level applied. Attributes are only created, and
			// disposed, when alpha or tiling needs them. The caller's attributes are never
			// disposed here.
			if ( image == null )
				return;

			// A negative level draws nothing. 0 still goes through and gives a fully transparent
			// colour matrix.
			if ( alphaLevel < 0 )
				return;

          	// Levels above 255 are clamped to fully opaque.
          	if ( alphaLevel > 255 )
				alphaLevel = 255;

			Rectangle imageBounds = new Rectangle(Point.Empty, image.Size);
			// A source area that misses the image entirely would fail in GDI+, so nothing is
			// drawn.
			if ( !srcRect.IntersectsWith( imageBounds ) )
				return;

			// The source rect is trimmed to the image bounds. For example, (20,20,50,50) on a
			// 40x40 image becomes (20,20,20,20).
			srcRect.Intersect( imageBounds );

			ImageAttributes newImageAttributes = imgAttributes;
			bool paramsCreated = false;
			// At 255 the caller's attributes are used unchanged and no colour matrix is needed.
			if ( alphaLevel < 255 )
			{
				if ( imgAttributes == null )
				{
					newImageAttributes = new ImageAttributes();
					paramsCreated = true;
				}
                
				// This is an identity matrix except for the alpha scale. For example, level 128
				// gives Matrix33 = 128 / 255 ≈ 0.502, which halves each pixel's alpha.
				ColorMatrix colorMatrix = new ColorMatrix();
				colorMatrix.Matrix00 = 1.0f;
				colorMatrix.Matrix11 = 1.0f;
				colorMatrix.Matrix22 = 1.0f;
				colorMatrix.Matrix33 =  (float)alphaLevel / (float)255; 
				colorMatrix.Matrix44 = 1.0f;

				// When the caller passed attributes, this colour matrix is set on the caller's own
				// object and replaces any matrix it had.
				newImageAttributes.SetColorMatrix(colorMatrix);
			}

			// Tiling needs attributes with WrapMode.Tile for the texture brush.
			if (tile)
			{
				if (!paramsCreated)
				{
					if (imgAttributes == null)
					{
						newImageAttributes = new ImageAttributes();
						paramsCreated = true;
					}
				}
				// WrapMode.Tile makes the texture brush repeat the source area across the fill.
				newImageAttributes.SetWrapMode(System.Drawing.Drawing2D.WrapMode.Tile);
				
				Rectangle clipRect = srcRect;
				
				// Place the texture at the actual target top left.
				TextureBrush brush = new TextureBrush(image, clipRect, newImageAttributes);
				// The brush is moved so that the first tile starts at destRect's top left instead
				// of the Graphics origin.
				brush.TranslateTransform(destRect.Left, destRect.Top);

				// fill the area
				g.FillRectangle( brush, destRect);
				brush.Dispose();
			}
			else
			{
				// The non-tiled path scales the source area into destRect in pixel units.
				g.DrawImage( image, 
					destRect, 
					srcRect.X, srcRect.Y, srcRect.Width,srcRect.Height, 
					GraphicsUnit.Pixel, newImageAttributes );
			}

			// Disposes only the attributes created here.
			if ( paramsCreated )
				if (newImageAttributes!=null)
					newImageAttributes.Dispose();
		}

		// return false if this method can't be used or if failed
		private static bool AlphaBlendImageAPI( Graphics g, Image image,
			Rectangle destRect,	
			Rectangle srcRect,
			int alphaLevel )
		{ 
			// Any failure, including a refused permission assert, returns false so that the caller
			// can fall back.
			try
			{
				// The native alpha blend requires the unmanaged code permission.
				SecurityPermission perm = new SecurityPermission( SecurityPermissionFlag.UnmanagedCode );
				perm.Assert();

				return DrawUtility.UnsafeAlphaBlendImage( g, image, destRect, srcRect, alphaLevel );
			}
			catch
			{
				return false;
			}
		}

		// return false if this method can't be used or if failed
		private static bool UnsafeAlphaBlendImage( Graphics gDest,
			Image image,
			Rectangle destRect,	
			Rectangle srcRect,
			int alphaLevel )
		{
			// The alpha level goes in the third byte of the BLENDFUNCTION value
			// (SourceConstantAlpha). For example, 128 << 16 = 0x800000. A level of 0 is sent as
			// 255, fully opaque.
			int alphaLevelPos = (alphaLevel == 0) ? 0xff0000 : alphaLevel << 16; 

			Graphics gSrc = null;
			IntPtr aHdcSrc = IntPtr.Zero;
			IntPtr aHdcDest = IntPtr.Zero;

			try
			{
				// Graphics.FromImage throws for indexed-pixel images. The catch then returns
				// false.
				gSrc = Graphics.FromImage( image );
        
				// This will call to the unmanaged code
				aHdcSrc = gSrc.GetHdc();

				// Get DC handle of destination Graphics
				aHdcDest = gDest.GetHdc();

				// Convert the coordinates to screen coordinates before
				// calling AlphaBlend.
				Point[] pts = new Point[] { destRect.Location };
				// The destination point is mapped through the Graphics transform, because the HDC
				// ignores GDI+ transforms.
				System.Drawing.Drawing2D.Matrix gt = gDest.Transform;
				gt.TransformPoints( pts );
				gt.Dispose();
				gDest.Transform.TransformPoints( pts );

				// actually perform the alpha blend
				NativeWindowMethods.AlphaBlend(
					aHdcDest,
					pts[0].X,
					pts[0].Y,
					destRect.Width,
					destRect.Height,
					aHdcSrc,
					srcRect.X,
					srcRect.Y,
					srcRect.Width,
					srcRect.Height,
					alphaLevelPos );

				// success
				return true;
			}
			catch 
			{
			}
			finally
			{
				// clean up
				if ( aHdcDest != IntPtr.Zero ) 
					gDest.ReleaseHdc( aHdcDest );

				// Each HDC is released before its Graphics is disposed, and only if it was
				// obtained.
				if ( gSrc != null )
				{
					if ( aHdcSrc != IntPtr.Zero )
						gSrc.ReleaseHdc( aHdcSrc );

					gSrc.Dispose();
				}
			}

			// Reached only after an exception, because the try block returns true on success.
			return false;
		}
		
		#endregion Private Methods

		#region GetImageBackgroundRect

		// Returns the rectangle that the background image or gradient is aligned to.
		internal static Rectangle GetImageBackgroundRect( Control control, Rectangle relativeRect, ImageBackgroundOrigin origin )
		{
			// Needs the control for Client, Container and Form origins. It is checked up front
			// even for Relative.
			if ( control == null )
				throw new ArgumentNullException( "control", SR.GetString("LE_ArgumentNullException_179") );

			Rectangle rect;

			switch ( origin )
			{
				case ImageBackgroundOrigin.Form:
					try
					{
						// FindForm needs this permission under partial trust. The assert is
						// reverted right after the call.
						UIPermission perm = new UIPermission( UIPermissionWindow.SafeTopLevelWindows );
						perm.Assert();
						Form form = control.FindForm();
						CodeAccessPermission.RevertAssert();

						// without a form, align to the container
						if ( form == null )
							rect = DrawUtility.GetImageBackgroundRect( control, relativeRect, ImageBackgroundOrigin.Container );
						else
						{
							// The form's client area is converted into control coordinates. It
							// usually has a negative offset, because the form starts above and to
							// the left of the control.
							Rectangle formRect = form.RectangleToScreen( form.ClientRectangle );
							rect = control.RectangleToClient( formRect );
						}
					}
					catch
					{
						// Any failure falls back to the control's own client area.
						rect = DrawUtility.GetImageBackgroundRect( control, relativeRect, ImageBackgroundOrigin.Client );
					}
					break;

				case ImageBackgroundOrigin.Container:
					try
					{
						UIPermission perm = new UIPermission( UIPermissionWindow.SafeTopLevelWindows );
						perm.Assert();
						// The parent is read under the same assert.
						Control parent = control.Parent;
						CodeAccessPermission.RevertAssert();

						// A control without a parent throws a null reference exception here, which
						// the catch turns into Client alignment.
						Rectangle parentRect = parent.RectangleToScreen( parent.ClientRectangle );
						rect = control.RectangleToClient( parentRect );
					}
					catch
					{
						rect = DrawUtility.GetImageBackgroundRect( control, relativeRect, ImageBackgroundOrigin.Client );
					}
					break;

				case ImageBackgroundOrigin.Relative:
					// Relative keeps the caller's rect exactly.
					return relativeRect;

				case ImageBackgroundOrigin.Client:
				default:
					// Client and unknown origins use the control's client rectangle.
					return control.ClientRectangle;
			}

			return rect;
		}

		#endregion GetImageBackgroundRect

		#region Colors

		/// <summary>
		/// Returns the dark dark version of the color, keeping the alpha of the base color.
		/// </summary>
		/// <param name="baseColor">The color to darken.</param>
		public static Color DarkDark( Color baseColor )
		{
			// ControlPaint can return a fully opaque colour, so the original alpha is put back. A
			// semi-transparent base therefore stays semi-transparent.
			Color color = ControlPaint.DarkDark( baseColor );

			if ( baseColor.A != color.A )
				return Color.FromArgb( baseColor.A, color );

			return color;
		}

		/// <summary>
		/// Returns the dark version of the color, keeping the alpha of the base color.
		/// </summary>
		/// <param name="baseColor">The color to darken.</param>
		public static Color Dark( Color baseColor )
		{
			// Keeps the base alpha, as DarkDark does.
			Color color = ControlPaint.Dark( baseColor );

			if ( baseColor.A != color.A )
				return Color.FromArgb( baseColor.A, color );

			return color;
		}

		/// <summary>
		/// Returns the light light version of the color, keeping the alpha of the base color.
		/// </summary>
		/// <param name="baseColor">The color to lighten.</param>
		public static Color LightLight( Color baseColor )
		{
			// Keeps the base alpha, as DarkDark does.
			Color color = ControlPaint.LightLight( baseColor );

			if ( baseColor.A != color.A )
				return Color.FromArgb( baseColor.A, color );

			return color;
		}

		/// <summary>
		/// Returns the light version of the color, keeping the alpha of the base color.
		/// </summary>
		/// <param name="baseColor">The color to lighten.</param>
		public static Color Light( Color baseColor )
		{
			// Keeps the base alpha, as DarkDark does.
			Color color = ControlPaint.Light( baseColor );

			if ( baseColor.A != color.A )
				return Color.FromArgb( baseColor.A, color );

			return color;
		}

		#endregion Colors

		#region GetRoundedRectPath

		/// <summary>
		/// Returns a path describing the rectangle with all of its corners rounded.
		/// </summary>
		/// <param name="rect">The rectangle to describe.</param>
		/// <param name="radius">The radius of the corners.</param>
		public static GraphicsPath GetRoundedRectPath( Rectangle rect, int radius )
		{
			// Every corner is rounded with the same radius.
			return DrawUtility.GetRoundedRectPath( rect, radius, Corners.All );
		}

		/// <summary>
		/// Returns a path describing the rectangle with the specified corners rounded.
		/// </summary>
		/// <param name="rect">The rectangle to describe.</param>
		/// <param name="radius">The radius of the corners.</param>
		/// <param name="corners">The corners that are rounded.</param>
		public static GraphicsPath GetRoundedRectPath( Rectangle rect, int radius, Corners corners )
		{
			// A negative radius is treated as square corners.
			if ( radius < 0 )
				radius = 0;

			// the radius can't be more than half of the smaller side
			int maxRadius = Math.Min( rect.Width / 2, rect.Height / 2 );
			int actualRadius = radius;

			if ( radius > maxRadius )
				actualRadius = maxRadius;

			GraphicsPath path = new GraphicsPath();

			// A zero radius, which includes any rect under 2 pixels on a side, or no rounded
			// corners, gives a plain rectangle.
			if ( actualRadius == 0 || corners == Corners.None )
			{
				path.AddRectangle( rect );
				return path;
			}

			bool topLeft, topRight, bottomLeft, bottomRight;
			int topLeftRadius, topRightRadius, bottomLeftRadius, bottomRightRadius;
			// One diameter serves every rounded corner. Square corners use a radius of 0 in the
			// line offsets instead.
			int diameter = actualRadius * 2;

			if ( corners == Corners.All )
			{
				topLeft = topRight = bottomLeft = bottomRight = true;
				topLeftRadius = topRightRadius = bottomLeftRadius = bottomRightRadius = actualRadius;
			}
			else
			{
				// Each flag is tested separately, so any combination of corners can be rounded.
				topLeft = ( corners & Corners.TopLeft ) == Corners.TopLeft;
				topRight = ( corners & Corners.TopRight ) == Corners.TopRight;
				bottomLeft = ( corners & Corners.BottomLeft ) == Corners.BottomLeft;
				bottomRight = ( corners & Corners.BottomRight ) == Corners.BottomRight;

				topLeftRadius = topLeft ? actualRadius : 0;
				topRightRadius = topRight ? actualRadius : 0;
				bottomLeftRadius = bottomLeft ? actualRadius : 0;
				bottomRightRadius = bottomRight ? actualRadius : 0;
			}

			// Edges and arcs go clockwise from the top edge, so consecutive figures connect at
			// their shared corner points.
			path.AddLine( rect.Left + topLeftRadius, rect.Top, rect.Right - topRightRadius, rect.Top );

			// The top-right arc sweeps from 270 to 360 degrees, from the top edge down to the
			// right edge.
			if ( topRight )
				path.AddArc( rect.Right - diameter, rect.Top, diameter, diameter, 270f, 90f );

			// The right edge runs between the top-right and bottom-right corner offsets.
			path.AddLine( rect.Right, rect.Top + topRightRadius, rect.Right, rect.Bottom - bottomRightRadius );

			if ( bottomRight )
				path.AddArc( rect.Right - diameter, rect.Bottom - diameter, diameter, diameter, 0f, 90f );

			// The bottom edge is added right to left so that it continues from the bottom-right
			// corner.
			path.AddLine( rect.Right - bottomRightRadius, rect.Bottom, rect.Left + bottomLeftRadius, rect.Bottom );

			if ( bottomLeft )
				path.AddArc( rect.Left, rect.Bottom - diameter, diameter, diameter, 90f, 90f );

			// The left edge is added top to bottom, even though the path is travelling upward at
			// this point. GraphicsPath joins it with a connecting line to the previous end point.
			path.AddLine( rect.Left, rect.Top + topLeftRadius, rect.Left, rect.Bottom - bottomLeftRadius );

			if ( topLeft )
				path.AddArc( rect.Left, rect.Top, diameter, diameter, 180f, 90f );

			// The figure is left open. Fill closes it implicitly, and a caller that draws an
			// outline may need CloseFigure. The caller owns and disposes the path.
			return path;
		}

		#endregion GetRoundedRectPath
    }
}
