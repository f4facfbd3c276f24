using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

using Infragistics.Shared;

namespace Infragistics.Win
{
	/// <summary>
	/// Class used to access the themed explorer parts.
	/// </summary>
	public class ThemedExplorer : ThemeItemBase
	{
		#region Enums

		/// <summary>
		/// The header type.
		/// </summary>
		public enum BackgroundType
		{
			/// <summary>
			/// The header area.
			/// </summary>
			Header				= 0,

			/// <summary>
			/// The normal group area.
			/// </summary>
			NormalGroup			= 1,

			/// <summary>
			/// A special group area.
			/// </summary>
			SpecialGroup		= 2,

			/// <summary>
			/// The normal group header area.
			/// </summary>
			NormalGroupHeader	= 3,

			/// <summary>
			/// A special group header area.
			/// </summary>
			SpecialGroupHeader	= 4
		}

		/// <summary>
		/// The explorer bar button type.
		/// </summary>
		public enum ExplorerButtonType
		{
			/// <summary>
			/// The header close button.
			/// </summary>
			HeaderClose = 0,

			/// <summary>
			/// A normal group expand button.
			/// </summary>
			NormalGroupExpand = 1,

			/// <summary>
			/// A normal group collapse button.
			/// </summary>
			NormalGroupCollapse = 2,

			/// <summary>
			/// A special group expand button.
			/// </summary>
			SpecialGroupExpand = 3,

			/// <summary>
			/// A special group collapse button.
			/// </summary>
			SpecialGroupCollapse = 4,

			/// <summary>
			/// An IE style menu (page) button.
			/// </summary>
			IEBarMenu = 5
		}

		/// <summary>
		/// The explorer bar button state.
		/// </summary>
		public enum ExplorerButtonState
		{
			/// <summary>
			/// The button is in the normal state.
			/// </summary>
			Normal	= 0,

			/// <summary>
			/// The button is in the hot state.
			/// </summary>
			Hot		= 1,

			/// <summary>
			/// The button is in the pressed state.
			/// </summary>
			Pressed	= 2
		}

		/// <summary>
		/// Selects how a bundled image is post-processed and drawn: headers are stretched in three
		/// slices, buttons get their edges faded.
		/// </summary>
		private enum ExplorerBarResourceImage
		{
			Header,
			Button,
		}

		#endregion // Enums

		/// <summary>
		/// Maps a resource name to a WeakReference to its loaded image, so an image can be
		/// collected while no drawing holds it.
		/// </summary>
		private Hashtable imageHash = null;
		/// <summary>
		/// Keyed like imageHash; keeps the stream each image was loaded from, because an image made
		/// by Image.FromStream needs its stream left open.
		/// </summary>
		private Hashtable imageStreamHash = null;

		/// <summary>
		/// The class string passed to the base selects the explorer bar theme data.
		/// </summary>
		internal ThemedExplorer() : base("EXPLORERBAR") { }

		#region DrawPinButton
		/// <summary>
		/// Draws a pin button.
		/// </summary>
		/// <param name="pinned">true to draw the button pushed in, false to draw it as up.</param>
		/// <param name="buttonState">The button state.</param>
		/// <param name="drawParams">The button draw params.</param>
		/// <param name="rect">The area to draw the button in.</param>
		/// <param name="clipRect">The area to draw the button in.</param>
		/// <param name="scale">Specifies whether the image should be rendered at the desired size.</param>
		/// <returns>Whether the button was drawn. If false is returned, the operating system drawing function was called instead of using the themed image.</returns>
		public bool DrawPinButton( bool pinned, UIElementButtonState buttonState, ref UIElementDrawParams drawParams, Rectangle rect, Rectangle clipRect, bool scale )
		{
			// The state is picked from the most specific flag first: inactive wins over pressed,
			// and pressed wins over hover.
			int part = ( int )PartType.EXPLORERBAR_PIN;
			int state;
			if ( ( buttonState & UIElementButtonState.Inactive ) == UIElementButtonState.Inactive )
			{
				state = ( pinned ) ? ( int )StateInt.EXPLORERBAR_PIN_INACTIVEPRESSED : ( int )StateInt.EXPLORERBAR_PIN_INACTIVE;
			}
			else if ( ( buttonState & UIElementButtonState.MouseDownAndOver ) == UIElementButtonState.MouseDownAndOver )
			{
				// A pressed unpinned pin uses the second pressed state, so pinned and unpinned
				// look different while held down.
				state = ( pinned ) ? ( int )StateInt.EXPLORERBAR_PIN_PRESSED : ( int )StateInt.EXPLORERBAR_PIN_PRESSED2;
			}
			else if ( ( buttonState & UIElementButtonState.MouseOver ) == UIElementButtonState.MouseOver )
			{
				state = ( pinned ) ? ( int )StateInt.EXPLORERBAR_PIN_FOCUSED : ( int )StateInt.EXPLORERBAR_PIN_KEYBOARDFOCUS;
			}
			else
			{
				// The plain state reuses the inactive pair, so an idle pin looks the same as an
				// inactive one.
				state = ( pinned ) ? ( int )StateInt.EXPLORERBAR_PIN_INACTIVEPRESSED : ( int )StateInt.EXPLORERBAR_PIN_INACTIVE;
			}

			// When scale is set the part is drawn sized to rect instead of at its natural theme
			// size.
			if (scale)
				return DrawSystemSizeItemPart(ref drawParams, part, state, rect);

			return DrawThemeBackground( ref drawParams, part, state, rect, clipRect );
		}
		#endregion // DrawPinButton

		#region GetExplorerButtonPart
		/// <summary>
		/// Unknown button types fall back to the header close part, so a part number is always
		/// returned.
		/// </summary>
		private int GetExplorerButtonPart( ExplorerButtonType type )
		{
			switch ( type )
			{
				case ExplorerButtonType.HeaderClose:
					return ( int )PartType.EXPLORERBAR_HEADERCLOSE;

				case ExplorerButtonType.NormalGroupCollapse:
					return ( int )PartType.EXPLORERBAR_NORMALGROUPCOLLAPSE;

				case ExplorerButtonType.NormalGroupExpand:
					return ( int )PartType.EXPLORERBAR_NORMALGROUPEXPAND;

				case ExplorerButtonType.SpecialGroupCollapse:
					return ( int )PartType.EXPLORERBAR_SPECIALGROUPCOLLAPSE;

				case ExplorerButtonType.SpecialGroupExpand:
					return ( int )PartType.EXPLORERBAR_SPECIALGROUPEXPAND;

				case ExplorerButtonType.IEBarMenu:
					return ( int )PartType.EXPLORERBAR_BACKBUTTON;

				default:
					return ( int )PartType.EXPLORERBAR_HEADERCLOSE;
			}
		}
		#endregion // GetExplorerButtonPart

		#region GetExplorerButtonState
		/// <summary>
		/// Any state that is not Pressed or Hot maps to the normal pushed-state value.
		/// </summary>
		private int GetExplorerButtonState( ExplorerButtonState state )
		{
			switch ( state )
			{
				case ExplorerButtonState.Pressed:
					return ( int )StatePushed.NORMAL_PUSHED;

				case ExplorerButtonState.Normal:
				default:
					return ( int )StatePushed.NORMAL;
					
				case ExplorerButtonState.Hot:
					return ( int )StatePushed.NORMAL_ROLLOVER;
			}
		}
		#endregion // GetExplorerButtonState

		#region DrawButton
		/// <summary>
		/// Draws an explorer button.
		/// </summary>
		/// <param name="buttonType">The button type.</param>
		/// <param name="buttonState">The button state.</param>
		/// <param name="drawParams">The button draw params.</param>
		/// <param name="rect">The area to draw the button in.</param>
		/// <param name="clipRect">The area to draw the button in.</param>
		/// <returns>Whether the button was drawn. If false is returned, the operating system drawing function was called instead of using the themed image.</returns>
		public bool DrawButton( ExplorerButtonType buttonType, ExplorerButtonState buttonState, ref UIElementDrawParams drawParams, Rectangle rect, Rectangle clipRect )
		{
			int part = GetExplorerButtonPart( buttonType );
			int state = GetExplorerButtonState( buttonState );

			// The natural size is read before any early return; it decides at the end between a
			// scaled and a plain draw.
			Size size = GetThemeItemSize( ref drawParams, part, state );

			// The close and menu buttons always use the theme part, even under the two themes that
			// have bundled images.
			if ( buttonType == ExplorerButtonType.HeaderClose || buttonType == ExplorerButtonType.IEBarMenu )
			{
			}
			else
			{
				if ( XPThemes.ThemesSupported == false )
					return false;

				string themeName = XPThemes.CurrentThemeName;
				// These two themes draw group buttons from bundled bitmaps rather than the theme
				// part.
				if ( themeName == "Metallic" || themeName == "HomeStead" )
				{
					string resource = ResourceFormat;
					// Every type other than NormalGroupCollapse is treated as an expand button
					// here, including the special group types.
					if ( buttonType == ExplorerButtonType.NormalGroupCollapse )
					{
						// Only Normal picks the plain image; Hot and Pressed both use the hot
						// image.
						if ( buttonState == ExplorerButtonState.Normal )
							resource = string.Format( resource, themeName, "Collapse" );
						else
							resource = string.Format( resource, themeName, "CollapseHot" );
					}
					else
					{
						if ( buttonState == ExplorerButtonState.Normal )
							resource = string.Format( resource, themeName, "Expand" );
						else
							resource = string.Format( resource, themeName, "ExpandHot" );
					}
					// Color.Empty makes RenderResourceImage use the bitmap's own default
					// transparent colour.
					return RenderResourceImage( ref drawParams, resource, rect, clipRect, Color.Empty, ExplorerBarResourceImage.Button );
				}
			}

			// If rect differs from the theme size, the part is drawn scaled to rect; otherwise it
			// is drawn at its own size.
			if ( size != rect.Size)
				return DrawSystemSizeItemPart(ref drawParams, part, state, rect);

			return DrawThemeBackground( ref drawParams, part, state, rect, clipRect );
		}
		#endregion // DrawButton

		#region GetButtonSize
		/// <summary>
		/// Returns the size of the specified button.
		/// </summary>
		/// <param name="buttonType">The button type.</param>
		/// <param name="buttonState">THe button state.</param>
		/// <param name="drawParams">The draw parameters.</param>
		/// <returns>The size of the button.</returns>
		public Size GetButtonSize( ExplorerButtonType buttonType, ExplorerButtonState buttonState, ref UIElementDrawParams drawParams )
		{
			int part = GetExplorerButtonPart( buttonType );
			int state = GetExplorerButtonState( buttonState );

			return GetThemeItemSize( ref drawParams, part, state );
		}

		/// <summary>
		/// Returns the size of the specified button.
		/// </summary>
		/// <param name="buttonType">The button type.</param>
		/// <param name="buttonState">The button state.</param>
		/// <param name="g">The graphics object.</param>
		/// <returns>The size of the button.</returns>
		public Size GetButtonSize( ExplorerButtonType buttonType, ExplorerButtonState buttonState, Graphics g )
		{
			int part = GetExplorerButtonPart( buttonType );
			int state = GetExplorerButtonState( buttonState );

			return GetThemeItemSize( g, part, state );
		}
		#endregion // GetButtonSize

		#region DrawBackground

		/// <summary>
		/// Draws an explorer bar background image.
		/// </summary>
		/// <param name="type">The background type.</param>
		/// <param name="drawParams">The background draw params.</param>
		/// <param name="rect">The area to draw the background in.</param>
		/// <param name="clipRect">The area to draw the background in.</param>
		/// <returns>Whether the background was drawn. If false is returned, the operating system drawing function was called instead of using the themed image.</returns>
		public bool DrawBackground( BackgroundType type, ref UIElementDrawParams drawParams, Rectangle rect, Rectangle clipRect )
		{
			int state = 0;
			int part;
			switch ( type )
			{
				case BackgroundType.NormalGroup:
					part = ( int )PartType.EXPLORERBAR_NORMALGROUP;
					break;

				case BackgroundType.SpecialGroup:
					part = ( int )PartType.EXPLORERBAR_SPECIALGROUP;
					break;

				case BackgroundType.NormalGroupHeader:
					part = ( int )PartType.EXPLORERBAR_NORMALGROUPHEAD;
					break;

				case BackgroundType.SpecialGroupHeader:
					part = ( int )PartType.EXPLORERBAR_SPECIALGROUPHEAD;
					break;

				default:
					part = ( int )PartType.EXPLORERBAR_HEADER;
					break;
			}

			// Only group areas and group headers need the themes-supported check and the special
			// cases; the main header always goes to the theme part.
			if ( type != BackgroundType.Header )
			{
				if ( XPThemes.ThemesSupported == false )
				{
					return false;
				}
				else
				{
					// Group bodies are filled with the solid theme fill colour rather than the
					// theme background part.
					if ( type == BackgroundType.NormalGroup || type == BackgroundType.SpecialGroup )
					{
						Color color = this.GroupFillColor;
						// Since we are only drawing solid brushes, we use the caching methods on the UIElementDrawParams.
						using ( Brush solidBrush = drawParams.CreateSolidBrush( color ) )
						{
							// The fill is limited to the overlap of rect and clipRect; an empty
							// overlap paints nothing.
							Rectangle fillRect = Rectangle.Intersect( rect, clipRect );
							drawParams.Graphics.FillRectangle( solidBrush, fillRect );
						}
						return true;
					}
					else
					{
						string themeName = XPThemes.CurrentThemeName;
						// Group headers under these two themes are drawn from bundled bitmaps;
						// other themes fall through to the theme part.
						if ( themeName == "Metallic" || themeName == "HomeStead" )
						{
							string resource = ResourceFormat;
							if ( type == BackgroundType.SpecialGroupHeader )
								resource = string.Format( resource, themeName, "SpecialGroupHeader" );
							else
								resource = string.Format( resource, themeName, "GroupHeader" );

							// Magenta in the header bitmaps becomes transparent.
							return RenderResourceImage( ref drawParams, resource, rect, clipRect, Color.Magenta, ExplorerBarResourceImage.Header );
						}
					}
				}
			}

			return DrawThemeBackground( ref drawParams, part, state, rect, clipRect );
		}

		/// <summary>
		/// Loads, caches and draws a bundled bitmap. Returns false, with no exception thrown, when
		/// the resource cannot be loaded or drawn.
		/// </summary>
		private bool RenderResourceImage( ref UIElementDrawParams drawParams, string resource, Rectangle rect, Rectangle clipRect, Color transparentColor, ExplorerBarResourceImage imageType )
		{
			Stream stream = null;
			Region clip = null;

			try
			{
				Image image = null;

				WeakReference streamWeakReference = ImageHashTable[ resource ] as WeakReference;
				// When the cached image has been collected, its entry and its stream are dropped
				// so the image is loaded again below.
				if (streamWeakReference != null && !streamWeakReference.IsAlive)
				{
					ImageHashTable.Remove(resource);
					
					Stream imageStream = ImageStreamHashTable[resource] as Stream;
					
					if (imageStream != null)
					{
						// The stream is closed only after the image behind it is gone, because the
						// image needs its stream while it is alive.
						imageStream.Close();
						ImageStreamHashTable.Remove(resource);
					}

					// Clearing the reference sends control to the load path and to the later cache
					// add, so that add never meets a duplicate key.
					streamWeakReference = null;
				}

				if ( streamWeakReference == null )
				{
					// Load the images from the assembly
					stream = typeof( ThemedExplorer ).Module.Assembly.GetManifestResourceStream( typeof( ThemedExplorer ), resource );
					image = System.Drawing.Image.FromStream( stream );
				}
				else
				{
					image = streamWeakReference.Target as Image;
				}

				Bitmap bitmap = image as Bitmap;
				// Transparency and edge fading run only on a fresh load; cached bitmaps already
				// carry them, and running them again would fade the edges twice.
				if ( bitmap != null && streamWeakReference == null )
				{
					// Make the transparent color transparent. This will only really do anything on the expand
					// and collapse buttons
					if ( transparentColor.IsEmpty )
						bitmap.MakeTransparent();
					else
						bitmap.MakeTransparent( transparentColor );

					if ( imageType == ExplorerBarResourceImage.Button )
					{
						// The buttons need to fade out at their edges. To do this we make a circular path
						// and give all visible pixels on the outside of the path an alpha of 20
						int width = bitmap.Width;
						int height = bitmap.Height;

						using ( GraphicsPath path = new GraphicsPath() )
						{
							// The ellipse is inset, so for a 20x20 bitmap it covers x 1..16 and y
							// 0..15, and pixels outside it are faded.
							path.AddEllipse( 1, 0, width - 4, height - 4 );
							for ( int x = 0; x < width; x++ )
							{
								for ( int y = 0; y < height; y++ )
								{
									if ( path.IsVisible( x, y ) == false )
									{
										Color pixel = bitmap.GetPixel( x, y );
										// Pixels that are already fully transparent stay that way
										// instead of getting alpha 20.
										if ( pixel.A != 0 )
											bitmap.SetPixel( x, y, Color.FromArgb( 20, pixel ) );
									}
								}
							}
						}
					}
				}

				// Set the clip, if any, so we don't paint outside of the area
				if ( clipRect.IsEmpty == false )
				{
					// The current clip is saved so the finally block can restore it after drawing.
					clip = drawParams.Graphics.Clip;
					drawParams.Graphics.IntersectClip( clipRect );
				}

				// Draw header images in three slices so the edges keep their width when the image is stretched
				if ( imageType == ExplorerBarResourceImage.Header && rect.Width > 10 )
				{
					Rectangle drawRect = new Rectangle( rect.X, rect.Y, 3, rect.Height );
					Rectangle imageSrcRect = new Rectangle( 0, 0, 3, image.Height );
					drawParams.DrawImage( image, drawRect, imageSrcRect, null );

					drawRect = new Rectangle( rect.Right - 3, rect.Y, 3, rect.Height );
					imageSrcRect = new Rectangle( image.Width - 3, 0, 3, image.Height );
					drawParams.DrawImage( image, drawRect, imageSrcRect, null );

					// The middle slice stretches: for rect width 100 it covers x+3 to x+97 and
					// takes the source columns between the two 3-pixel edges.
					drawRect = new Rectangle( rect.X + 3, rect.Y, rect.Width - 6, rect.Height );
					imageSrcRect = new Rectangle( 3, 0, image.Width - 6, image.Height );
					drawParams.DrawImage( image, drawRect, imageSrcRect, null );
				}
				else
				{
					drawParams.DrawImage( image, rect, new Rectangle( Point.Empty, image.Size ), null );
				}

				// The image and its stream are cached only once drawing has worked, so a failed
				// load leaves no entry behind.
				if ( streamWeakReference == null )
				{
					streamWeakReference = new WeakReference( image );
					ImageHashTable.Add(resource, streamWeakReference);
					ImageStreamHashTable.Add(resource, stream);
				}

				return true;
			}
			catch
			{
				Debug.Fail( "Resource " + resource + " could not be loaded" );

				return false;
			}
			finally
			{
				// The saved clip is restored whether drawing worked or threw.
				if ( clip != null )
				{
					drawParams.Graphics.SetClip( clip, CombineMode.Replace );
					clip.Dispose();
				}
			}
		}
		#endregion // DrawBackground
		#region ThemeHandleReset
		/// <summary>
		/// Releases hold of all the image resources in the hash table.
		/// </summary>
		protected override void ThemeHandleReset()
		{
			// Nothing has been loaded yet, so there is nothing to release.
			if ( this.imageHash == null )
				return;

			ICollection keys = this.imageHash.Keys;
			foreach ( object key in keys )
			{
				// NOTE: We've added WeakReferences to the hash table in order to allow the images to be deallocated.
				WeakReference weakReference = this.imageHash[ key ] as WeakReference;

				// If this weak reference is still alive, dispose the object
				if ( weakReference.IsAlive )
				{
					// Images still alive are disposed here so they are not reused once the theme
					// handle is reset.
					Image image = weakReference.Target as Image;
					if ( image != null )
						image.Dispose();
				}

				// Close the stream we assigned
				Stream stream = this.imageStreamHash[ key ] as Stream;
				// The streams are closed after their images, because each image depends on its
				// stream.
				if ( stream != null )
					stream.Close();
			}

			// Clear the hash
			ImageHashTable.Clear();
			ImageStreamHashTable.Clear();
		}
		#endregion // ThemeHandleReset

		#region ImageHashTable
		private Hashtable ImageHashTable
		{
			get
			{
				// The table is created on first use; instances that never use bundled images never
				// allocate it.
				if ( this.imageHash == null )
					this.imageHash = new Hashtable( 5 );

				return this.imageHash;
			}
		}
		#endregion ImageHashTable

		#region ImageStreamHashTable

		private Hashtable ImageStreamHashTable
		{
			get
			{
				if ( this.imageStreamHash == null )
					this.imageStreamHash = new Hashtable( 5 );

				return this.imageStreamHash;
			}
		}

		#endregion ImageStreamHashTable

		#region Fore Color Properties
		/// <summary>
		/// Returns the standard group header color.
		/// </summary>
		public Color GroupHeaderColor
		{
			get
			{
				// Without theme support every colour property here returns Color.Empty, which
				// callers can check for.
				if ( XPThemes.ThemesSupported == false )
					return Color.Empty;

				string themeName = XPThemes.CurrentThemeName;

				switch ( themeName )
				{
					case "HomeStead":
						return Color.FromArgb( 86, 102, 45 );

					case "Metallic":
						return Color.FromArgb( 63, 61, 61 );

					// Unknown theme names, like NormalColor, read the text colour from the theme
					// data.
					default:
					case "NormalColor":
					{
						return this.GetThemeColor( ( int )PartType.EXPLORERBAR_NORMALGROUPHEAD,
													this.GetExplorerButtonState( ExplorerButtonState.Normal ),
													ThemeColorProperty.TEXTCOLOR );
					}
				}
			}
		}

		/// <summary>
		/// Returns the active group header color, which usually is used on text items in the group.
		/// </summary>
		public Color ActiveGroupHeaderColor
		{
			get
			{
				if ( XPThemes.ThemesSupported == false )
					return Color.Empty;

				string themeName = XPThemes.CurrentThemeName;

				switch ( themeName )
				{
					case "HomeStead":
						return Color.FromArgb( 114, 146, 29 );

					case "Metallic":
						return Color.FromArgb( 126, 124, 124 );

					case "NormalColor":
						return Color.FromArgb( 66, 142, 255 );

					// Unknown themes brighten the hot text colour by half; a brightness of 0.6
					// becomes 0.9, with hue and saturation kept.
					default:
					{
						Color color = this.GetThemeColor( ( int )PartType.EXPLORERBAR_NORMALGROUPHEAD,
														this.GetExplorerButtonState( ExplorerButtonState.Hot ),
														ThemeColorProperty.TEXTCOLOR );

						// A brightness above 0.67 gives a value over 1 once multiplied; it is
						// passed to ColorFromHLS unclamped.
						float brightness = color.GetBrightness() * 1.5f;
						return XPItemColor.ColorFromHLS( color.GetHue(), brightness, color.GetSaturation() );
					}
				}
			}
		}

		/// <summary>
		/// Returns the standard group header color.
		/// </summary>
		public Color SpecialGroupHeaderColor
		{
			get
			{
				if ( XPThemes.ThemesSupported == false )
					return Color.Empty;

				string themeName = XPThemes.CurrentThemeName;

				switch ( themeName )
				{
					case "HomeStead":
						return Color.FromArgb( 255, 255, 255 );

					case "Metallic":
						return Color.FromArgb( 255, 255, 255 );

					default:
					case "NormalColor":
					{
						return this.GetThemeColor( ( int )PartType.EXPLORERBAR_SPECIALGROUPHEAD,
													this.GetExplorerButtonState( ExplorerButtonState.Normal ),
													ThemeColorProperty.TEXTCOLOR );
					}
				}
			}
		}

		/// <summary>
		/// Returns the active group header color, which usually is used on text items in the group.
		/// </summary>
		public Color ActiveSpecialGroupHeaderColor
		{
			get
			{
				if ( XPThemes.ThemesSupported == false )
					return Color.Empty;

				string themeName = XPThemes.CurrentThemeName;

				switch ( themeName )
				{
					case "HomeStead":
						return Color.FromArgb( 224, 231, 184 );

					case "Metallic":
						return Color.FromArgb( 230, 230, 230 );

					case "NormalColor":
						return Color.FromArgb( 66, 142, 255 );

					default:
					{
						Color color = this.GetThemeColor( ( int )PartType.EXPLORERBAR_SPECIALGROUPHEAD,
														this.GetExplorerButtonState( ExplorerButtonState.Hot ),
														ThemeColorProperty.TEXTCOLOR );

						// Special headers darken instead: a brightness of 0.5 becomes 0.4.
						float brightness = color.GetBrightness() * .8f;
						return XPItemColor.ColorFromHLS( color.GetHue(), brightness, color.GetSaturation() );
					}
				}
			}
		}
		#endregion // Fore Color Properties

		#region Background Color Properties
		/// <summary>
		/// Returns the color of the explorer bar background gradient.
		/// </summary>
		public Color BackgroundGradient
		{
			get
			{
				string colorScheme = XPThemes.CurrentThemeName;
				// BackgroundGradient and BackgroundGradient2 do not check whether themes are
				// supported before reading the theme.
				if ( colorScheme == "NormalColor" )
					return Color.FromArgb( 123, 162, 231 );
				
				// Part 0 with state 0 reads the colour set for the explorer bar class as a whole.
				return this.GetThemeColor( 0, 0, ThemeColorProperty.GRADIENTCOLOR1 );
			}
		}

		/// <summary>
		/// Returns the color of the explorer bar background gradient.
		/// </summary>
		public Color BackgroundGradient2
		{
			get
			{
				string colorScheme = XPThemes.CurrentThemeName;
				if ( colorScheme == "NormalColor" )
					return Color.FromArgb( 99, 117, 214 );

				return this.GetThemeColor( 0, 0, ThemeColorProperty.GRADIENTCOLOR2 );
			}
		}

		/// <summary>
		/// Returns the color used to fill the client area of the groups.
		/// </summary>
		public Color GroupFillColor
		{
			get
			{
				return this.GetThemeColor( ( int )PartType.EXPLORERBAR_NORMALGROUP, 0, ThemeColorProperty.FILLCOLOR );
			}
		}

		/// <summary>
		/// Returns the color used as the group border.
		/// </summary>
		public Color GroupBorderColor
		{
			get
			{
				return this.GetThemeColor( ( int )PartType.EXPLORERBAR_NORMALGROUP, 0, ThemeColorProperty.BORDERCOLOR );
			}
		}

		#endregion // Background Color Properties

		#region ResourceFormat
		/// <summary>
		/// {0} is the theme name and {1} the image kind, so the Metallic hot expand button gives
		/// ExplorerBarMetallicExpandHot.bmp.
		/// </summary>
		private const string ResourceFormat = @"ExplorerBar{0}{1}.bmp";
		#endregion // ResourceFormat
	}
}
