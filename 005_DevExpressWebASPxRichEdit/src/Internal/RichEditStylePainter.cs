using System.Drawing;
using DevExpress.Office.Utils;
using DevExpress.Utils;
using DevExpress.Web.ASPxRichEdit.Internal;
using DevExpress.XtraRichEdit.Model;

namespace DevExpress.Web.ASPxRichEdit.Internal {
	public static class RichEditStylePainter {
		private const string text = "AaBbCcDdEe";
		/// <summary>
		/// Grid of the table preview; with 4 cells of 12 by 8 pixels the grid is 48 by 32 pixels.
		/// </summary>
		private const int rowCount = 4;
		private const int cellCount = 4;
		private const int cellWidth = 12;
		private const int cellHeight = 8;

		/// <summary>
		/// A null style draws nothing; the paragraph's character formatting is first merged with
		/// the document defaults.
		/// </summary>
		public static void DrawParagraphStyle(ParagraphStyle paragraphStyle, Graphics g, Rectangle styleImageBounds) {
			if (paragraphStyle == null)
				return;
			DrawParagraphStyleCore(paragraphStyle.GetMergedWithDefaultCharacterProperties().Info, g, styleImageBounds, paragraphStyle.ParagraphProperties.BackColor, paragraphStyle.DocumentModel);
		}
		public static void DrawCharacterStyle(CharacterStyle characterStyle, Graphics g, Rectangle styleImageBounds) {
			if (characterStyle == null)
				return;
			DrawParagraphStyleCore(characterStyle.GetMergedWithDefaultCharacterProperties().Info, g, styleImageBounds, Color.Empty, characterStyle.DocumentModel);
		}
		public static void DrawTableStyle(TableStyle tableStyle, Graphics g, Rectangle styleImageBounds) {
			if (tableStyle == null)
				return;
			DrawTableStyleCore(tableStyle, g, styleImageBounds);
		}
		static void DrawParagraphStyleCore(CharacterFormattingInfo charInfo, Graphics g, Rectangle styleImageBounds, Color paragraphBackColor, IColorProvider colorProvider) {
			// The paragraph area is the top 75 percent of the bounds, for example 30 of 40 pixels.
			int paragraphHeight = (int)(styleImageBounds.Height * 0.75f);
			int paragraphWidth = styleImageBounds.Width;
			RectangleF rect = new RectangleF(styleImageBounds.Left, styleImageBounds.Top, paragraphWidth, paragraphHeight);
			DrawBackground(paragraphBackColor, g, rect);
			DrawStyle(charInfo, g, rect, styleImageBounds, colorProvider);
		}
		static void DrawStyle(CharacterFormattingInfo charInfo, Graphics g, RectangleF rect, Rectangle imageBounds, IColorProvider colorProvider) {
			FontStyle fontStyle = CalculateFontStyle(charInfo);
			Font font = new Font(charInfo.FontName, charInfo.DoubleFontSize / 2f, fontStyle);
			FontFamily family = font.FontFamily;
			// Font size divided by em height turns the family's design-unit metrics into points,
			// which PointsToPixelsF then converts to pixels at the vertical DPI.
			float emSize = font.Size / family.GetEmHeight(fontStyle);
			float fontHeight = font.GetHeight(g.DpiY);
			float dpi = g.DpiY;
			float cellAscent = Units.PointsToPixelsF(family.GetCellAscent(fontStyle) * emSize, dpi);
			float cellDescent = Units.PointsToPixelsF(family.GetCellDescent(fontStyle) * emSize, dpi);
			float lineSpacing = Units.PointsToPixelsF(family.GetLineSpacing(fontStyle) * emSize, dpi);
			// The leading that remains after ascent and descent are taken from the line spacing.
			float lineGap = lineSpacing - cellAscent - cellDescent;
			// The clip is narrowed to the image bounds within the current clip and restored after
			// drawing, so the text cannot spill outside the image.
			RectangleF initialClip = g.ClipBounds;
			RectangleF clipBounds = new RectangleF(imageBounds.X, imageBounds.Y, imageBounds.Width, imageBounds.Height);
			clipBounds.Intersect(initialClip);
			g.SetClip(clipBounds);
			// Since fontHeight equals the line spacing, Y works out to bottom minus ascent. The
			// baseline lands on the area's bottom edge, and descenders fall into the lower
			// quarter. Example: bottom 30, ascent 11 gives Y = 19.
			rect.Y = rect.Bottom - fontHeight + cellDescent + lineGap;
			rect.Height = fontHeight;
			DrawBackground(ColorHelper.GetBackColor(colorProvider, charInfo, true), g, rect);
			// The brush falls back to black when the fore color is transparent or empty.
			g.DrawString(text, font, CalculateBrush(ColorHelper.GetForeColor(colorProvider, charInfo)), rect, CreateFormat());
			g.SetClip(initialClip);
		}
		static void DrawBackground(Color backgroundColor, Graphics g, RectangleF rect) {
			if (!DXColor.IsTransparentOrEmpty(backgroundColor))
				g.FillRectangle(new SolidBrush(backgroundColor), rect);
		}
		static void DrawTableStyleCore(TableStyle tableStyle, Graphics g, Rectangle imageBounds) {
			// A separate model is used so the real document is not touched; the table is inserted
			// at the document start with 4 rows of 4 cells.
			DocumentModel documentModel = new DocumentModel(tableStyle.DocumentModel.DocumentFormatsDependencies);
			documentModel.ActivePieceTable.InsertTable(documentModel.ActivePieceTable.DocumentStartLogPosition, rowCount, cellCount);
			// Empties the table style collection before the copy, leaving the copied style to be
			// found by name below.
			while (documentModel.TableStyles.Count > 0)
				documentModel.TableStyles.RemoveLastStyle();
			documentModel.BeginUpdate();
			try {
				tableStyle.Copy(documentModel);
			}
			finally {
				documentModel.EndUpdate();
			}
			int styleIndex = documentModel.TableStyles.GetStyleIndexByName(tableStyle.StyleName);
			// Conditional style properties are copied onto the model's style separately, after
			// Copy.
			documentModel.TableStyles[styleIndex].ConditionalStyleProperties.CopyFrom(tableStyle.ConditionalStyleProperties);
			Table table = documentModel.ActivePieceTable.Tables[0];
			table.StyleIndex = styleIndex;
			// Centers the grid. Example: bounds 64 by 40 give left (64 - 48) * 0.5 = 8 and top (40
			// - 32) * 0.5 = 4.
			int leftImageLocation = (int)((imageBounds.Width - rowCount * cellWidth) * 0.5f);
			int topImageLocation = (int)((imageBounds.Height - cellCount * cellHeight) * 0.5f);
			// Backgrounds are painted before borders, so the border lines stay visible over the
			// fills.
			DrawTableBackground(g, table, leftImageLocation, topImageLocation);
			DrawTableBorders(g, table, leftImageLocation, topImageLocation);
		}
		static void DrawTableBackground(Graphics g, Table table, int leftImageLocation, int topImageLocation) {
			TableCellProcessorDelegate processor = delegate(TableCell cell) { DrawTableCellStyleBackground(cell, g, leftImageLocation, topImageLocation); };
			table.ForEachCell(processor);
		}
		static void DrawTableCellStyleBackground(TableCell cell, Graphics g, int leftImageLocation, int topImageLocation) {
			// The cell's column index times 12 and row index times 8, offset by the centered
			// origin.
			int horizontalCellLocation = leftImageLocation + cellWidth * cell.IndexInRow;
			int verticalCellLocation = topImageLocation + cellHeight * cell.RowIndex;
			using (Brush brush = new SolidBrush(ColorHelper.GetBackgroundColor(cell)))
				g.FillRectangle(brush, horizontalCellLocation, verticalCellLocation, cellWidth, cellHeight);
		}
		static void DrawTableBorders(Graphics g, Table table, int leftImageLocation, int topImageLocation) {
			TableCellProcessorDelegate processor = delegate(TableCell cell) { DrawTableCellBorders(cell, g, leftImageLocation, topImageLocation); };
			table.ForEachCell(processor);
		}
		static void DrawTableCellBorders(TableCell cell, Graphics g, int leftImageLocation, int topImageLocation) {
			int horizontalCellLocation = leftImageLocation + cellWidth * cell.IndexInRow;
			int verticalCellLocation = topImageLocation + cellHeight * cell.RowIndex;
			int right = horizontalCellLocation + cellWidth;
			int bottom = verticalCellLocation + cellHeight;
			Point pOne = new Point(horizontalCellLocation, verticalCellLocation);
			Point pTwo = new Point(horizontalCellLocation, bottom);
			Point pThree = new Point(right, verticalCellLocation);
			Point pFour = new Point(right, bottom);
			// Copies of the corners shifted one pixel right and down, used for the second stroke
			// of thick borders.
			Point pOneBold = new Point(horizontalCellLocation + 1, verticalCellLocation + 1);
			Point pTwoBold = new Point(horizontalCellLocation + 1, bottom + 1);
			Point pThreeBold = new Point(right + 1, verticalCellLocation + 1);
			Point pFourBold = new Point(right + 1, bottom + 1);
			// For each side, the table-level cell properties for that border win when present;
			// otherwise the cell's own actual border is used.
			BorderBase[] defaultCellBorders = new BorderBase[] { cell.GetActualLeftCellBorder(), cell.GetActualRightCellBorder(), cell.GetActualTopCellBorder(), cell.GetActualBottomCellBorder() };
			TableCellProperties[] tableBorders = new TableCellProperties[] {
				cell.Table.GetTableCellProperties(TableCellPropertiesOptions.Mask.UseLeftBorder, cell),
				cell.Table.GetTableCellProperties(TableCellPropertiesOptions.Mask.UseRightBorder, cell),
				cell.Table.GetTableCellProperties(TableCellPropertiesOptions.Mask.UseTopBorder, cell),
				cell.Table.GetTableCellProperties(TableCellPropertiesOptions.Mask.UseBottomBorder, cell)
			};
			// Sides in order left, right, top and bottom, each drawn between the matching pair of
			// corners.
			DrawBorder(tableBorders[0] != null ? tableBorders[0].Borders.LeftBorder : defaultCellBorders[0], pOne, pTwo, pOneBold, pTwoBold, g);
			DrawBorder(tableBorders[1] != null ? tableBorders[1].Borders.RightBorder : defaultCellBorders[1], pThree, pFour, pThreeBold, pFourBold, g);
			DrawBorder(tableBorders[2] != null ? tableBorders[2].Borders.TopBorder : defaultCellBorders[2], pOne, pThree, pOneBold, pThreeBold, g);
			DrawBorder(tableBorders[3] != null ? tableBorders[3].Borders.BottomBorder : defaultCellBorders[3], pTwo, pFour, pTwoBold, pFourBold, g);
			DrawCharacterLine(cell, horizontalCellLocation, verticalCellLocation, g);
		}
		/// <summary>
		/// An empty color becomes black. Width 0 draws nothing, any other width draws one line, and
		/// a width over 20 adds a line shifted one pixel plus two one-pixel stubs at its start, for
		/// example 10 draws one line and 30 draws a doubled one.
		/// </summary>
		static void DrawBorder(BorderBase border, Point start, Point finish, Point startBold, Point finishBold, Graphics g) {
			Color borderColor = ColorHelper.GetBorderColor(border);
			if (borderColor == Color.Empty)
				borderColor = Color.Black;
			if (border.Width != 0)
				g.DrawLine(new Pen(borderColor), start, finish);
			if (border.Width > 20) {
				g.DrawLine(new Pen(borderColor), startBold, finishBold);
				g.DrawLine(new Pen(borderColor), new Point(startBold.X - 1, startBold.Y), startBold);
				g.DrawLine(new Pen(borderColor), new Point(startBold.X, startBold.Y - 1), startBold);
			}
		}
		static void DrawCharacterLine(TableCell cell, int horizontalCellLocation, int verticalCellLocation, Graphics g) {
			// A black segment from x + 4 to x + 9 at y + 5 stands for text inside each 12 by 8
			// cell.
			g.DrawLine(new Pen(Color.Black), horizontalCellLocation + 4, verticalCellLocation + 5, horizontalCellLocation + 9, verticalCellLocation + 5);
		}
		static Brush CalculateBrush(Color charForeColor) {
			Color color = DXColor.IsTransparentOrEmpty(charForeColor) ? Color.Black : charForeColor;
			return new SolidBrush(color);
		}
		/// <summary>
		/// Only bold and italic reach the font; other character effects are not shown.
		/// </summary>
		static FontStyle CalculateFontStyle(CharacterFormattingInfo charInfo) {
			FontStyle result = FontStyle.Regular;
			if (charInfo.FontBold)
				result |= FontStyle.Bold;
			if (charInfo.FontItalic)
				result |= FontStyle.Italic;
			return result;
		}
		static StringFormat CreateFormat() {
			// The shared GenericTypographic instance is cloned before the flag is changed; NoWrap
			// keeps the sample on a single line.
			StringFormat result = (StringFormat)StringFormat.GenericTypographic.Clone();
			result.FormatFlags |= StringFormatFlags.NoWrap;
			return result;
		}
	}
}
