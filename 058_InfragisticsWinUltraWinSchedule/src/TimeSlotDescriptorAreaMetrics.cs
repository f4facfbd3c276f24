/*
 * Lazily computes the size of the time slot descriptor area. Width comes from measuring hour and
 * minute sample text in the resolved hour and minute fonts; height is the control's area inside
 * its borders less the heading area. Each value is cached behind its own dirty flag, which callers
 * set through WidthDirty and HeightDirty so that the next property read recomputes it. When the
 * area is hidden the width is zero.
 */
using System;
using System.Drawing;
using System.Globalization;

namespace Infragistics.Win.UltraWinSchedule
{
	internal class TimeSlotDescriptorAreaMetrics
	{
		// ************************************************************************
		// Private members
		// ************************************************************************
		private UltraDayView dayView;
		/// <summary>
		/// Padding used on both outer edges of the area and added to the short divider line length.
		/// </summary>
		internal static readonly int DIVIDER_LINE_EDGE_PADDING = 5;
		private int width;
		private int height;
		private Size hourSize;
		private Size minuteSize;
		private int shortDividerLineLength;
		private bool heightDirty = true;
		private bool widthDirty = true;

		// ************************************************************************
		// Constructor
		// ************************************************************************
		internal TimeSlotDescriptorAreaMetrics( UltraDayView dayView )
		{
			this.dayView = dayView;
		}

		// ************************************************************************
		// Private methods
		// ************************************************************************
		private void VerifyWidth()
		{
			if ( this.widthDirty )
			{
				if ( this.dayView.HideTimeSlotDescriptorArea )
				{
					this.width = 0;
					this.widthDirty = false;
					return;
				}

				// This reference Graphics is disposed after all measuring is done.
				Graphics g = DrawUtility.CreateReferenceGraphics( this.dayView );

				Font hourBoldFont;
				Font minuteRegularFont;
				

				DateTimeFormatInfo dtInfo = new DateTimeFormatInfo();
				bool disposeHourBoldFont;
				bool disposeMinuteRegularFont;
				AppearanceData appearance;
				AppearancePropFlags requestedFlags;

				appearance =new AppearanceData();
				requestedFlags = (AppearancePropFlags)17179869183L; //all
				this.dayView.ResolveHourElementAppearance(	ref appearance,	ref requestedFlags	);

				// CreateFont may return null; the control's own font is used then and must not be
				// disposed here.
				hourBoldFont = appearance.CreateFont( this.dayView.Font );
				if ( hourBoldFont == null )
				{
					disposeHourBoldFont = false;
					hourBoldFont = this.dayView.Font;
				}
				else
					disposeHourBoldFont = true;
					
				// SizeF.ToSize truncates fractions, unlike the Size.Ceiling used for the minute
				// measurements.
				hourSize = g.MeasureString( "12W", hourBoldFont ).ToSize();

				appearance = new AppearanceData();
				requestedFlags = (AppearancePropFlags)17179869183L; //all
				this.dayView.ResolveMinuteElementAppearance( 
					ref appearance,
					ref requestedFlags );

				// With one time slot per descriptor the hour font is used for minutes. In that
				// case the shared font is disposed only through the hour font flag.
				minuteRegularFont = this.dayView.TimeSlotsPerDescriptor > 1 ? appearance.CreateFont( this.dayView.Font ) : hourBoldFont;
				if ( minuteRegularFont == null )
				{
					disposeMinuteRegularFont = false;
					minuteRegularFont = this.dayView.Font;
				}
				else
					disposeMinuteRegularFont = !object.ReferenceEquals( minuteRegularFont, hourBoldFont );

				// For am and pm designators use the culture settings rather than
				// manually hard code am and pm values.
				string amDesignator = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.AMDesignator;
				string pmDesignator = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.PMDesignator;

				// This local shadows the minuteSize field; the field is set from the combined
				// maximum below.
				Size minuteSize      = Size.Ceiling( g.MeasureString( "00", minuteRegularFont ) );
				Size amDesignatorSize = Size.Ceiling( g.MeasureString( amDesignator, minuteRegularFont ) );
				Size pmDesignatorSize = Size.Ceiling( g.MeasureString( pmDesignator, minuteRegularFont ) );

				// The minute cell must fit the widest and tallest of "00" and both designators,
				// e.g. an empty designator leaves "00" deciding the size.
				int width = Math.Max(
					minuteSize.Width,
					Math.Max( amDesignatorSize.Width, pmDesignatorSize.Width ) );

				int height = Math.Max(
					minuteSize.Height,
					Math.Max( amDesignatorSize.Height, pmDesignatorSize.Height ) );

				this.minuteSize = new Size( width, height );
				this.shortDividerLineLength = this.minuteSize.Width + DIVIDER_LINE_EDGE_PADDING ;
				
				// Worked example: hour width 30 and minute width 20 give a short divider of 25 and
				// 5+30+25+5 = 65, then 40 with more than one slot per descriptor or 57 otherwise.
				this.width = this.DividerLineEdgePadding + this.hourSize.Width + this.shortDividerLineLength + this.DividerLineEdgePadding;
				if ( this.dayView.TimeSlotsPerDescriptor > 1 )
					this.width -= 25;
				else
					this.width -= 8;

				// dispose of resources
				//
				g.Dispose();

				// Only fonts created in this method are disposed.
				if ( disposeHourBoldFont )
					hourBoldFont.Dispose();

				if ( disposeMinuteRegularFont )
					minuteRegularFont.Dispose();

				this.widthDirty = false;
			}
		}

		private void VerifyHeight()
		{
			if ( this.heightDirty )
			{
				this.heightDirty = false;
				// Clamped at zero, so a heading taller than the inner area gives height 0 rather
				// than a negative value.
				this.height = Math.Max( ((UIElement)this.dayView.UIElement).RectInsideBorders.Height - this.dayView.HeadingAreaHeight, 0 );
			}
		}

		// ************************************************************************
		// Public properties
		// ************************************************************************
		internal int DividerLineEdgePadding 
		{
			get
			{
				return DIVIDER_LINE_EDGE_PADDING;
			}
		}

		internal int Height 
		{
			get
			{
				VerifyHeight();
				return this.height;
			}
		}

		internal bool HeightDirty 
		{
			get
			{
				return this.heightDirty;
			}
			// Setting true forces VerifyHeight to recompute on the next Height read.
			set
			{
				this.heightDirty = value;
			}
		}

		internal Size HourSize 
		{
			get
			{
				// Both caches are verified here, although the hour size itself comes only from the
				// width pass.
				this.VerifyWidth();
				this.VerifyHeight();
				return this.hourSize;
			}
		}

		internal Size MinuteSize 
		{
			get
			{
				this.VerifyWidth();
				this.VerifyHeight();
				return this.minuteSize;
			}
		}

		internal int ShortDividerLineLength 
		{
			get
			{
				this.VerifyWidth();
				return this.shortDividerLineLength;
			}
		}

		internal int Width 
		{
			get
			{
				this.VerifyWidth();
				return this.width;
			}
		}

		internal bool WidthDirty 
		{
			get
			{
				return this.widthDirty;
			}
			set
			{
				this.widthDirty = value;
			}
		}
	}
}
