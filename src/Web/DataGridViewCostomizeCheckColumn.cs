/*
 * Check box grid column and cell whose cells can be switched off. The column installs its own cell
 * type as the template and rejects other cell types once built. In the cell, Enabled and ReadOnly
 * are two views of one state: setting either updates the base read-only flag and the enabled
 * field, and asks the grid to repaint the cell. A disabled cell is painted by hand as an empty,
 * greyed check box.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SFAdministrationTool.Web
{
	public class DataGridViewCostomizeCheckColumn : DataGridViewCheckBoxColumn
	{
		/// <summary>
		/// True while the base constructor runs: under Mono it sets a plain check box cell
		/// through CellTemplate, which this constructor then replaces.
		/// </summary>
		private bool inBaseConstructor = true;

		public DataGridViewCostomizeCheckColumn() : base()
		{
			this.inBaseConstructor = false;
			this.CellTemplate = new DataGridViewCostomizeCheckCell();
		}

		public override DataGridViewCell CellTemplate
		{
			get
			{
				return base.CellTemplate;
			}
			set
			{
				
				DataGridViewCostomizeCheckCell cell = value as DataGridViewCostomizeCheckCell;

				
				// Null is accepted; any other cell type throws once the base constructor is done.
				if (value != null && cell == null && !this.inBaseConstructor)
				{
					throw new InvalidCastException();
				}

				base.CellTemplate = value;
			}
		}
	}

	public class DataGridViewCostomizeCheckCell : DataGridViewCheckBoxCell 
	{
		
		private bool enabled;

		
		public DataGridViewCostomizeCheckCell() : base()
		{
			this.enabled = true;
		}

		/// <summary>
		/// Goes through ReadOnly, so enabling makes the cell editable and disabling makes it
		/// read-only.
		/// </summary>
		public bool Enabled
		{
			get
			{
				return this.enabled;
			}
			set
			{
				this.ReadOnly = !value;
			}
		}

		public override bool ReadOnly
		{
			get
			{
				return base.ReadOnly;
			}
			set
			{
				
				base.ReadOnly = value;

				
				// Reads back base.ReadOnly rather than using value, so enabled follows whatever
				// the base class kept.
				this.enabled = !base.ReadOnly;

				
				if (this.DataGridView != null)
				{
					this.DataGridView.InvalidateCell(this);
				}
			}
		}

		public override object Clone()
		{
			
			DataGridViewCostomizeCheckCell cell = (base.Clone() as DataGridViewCostomizeCheckCell);

			
			if (cell != null)
			{
				// Copies the state through Enabled, which also sets ReadOnly on the copy.
				cell.Enabled = this.Enabled;
			}

			
			return cell;
		}

		
		protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates elementState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
		{
			
			// A cell that is not in a grid draws nothing.
			if (this.DataGridView == null)
			{
				
				return;
			}

			
			if (this.Enabled)
			{
				
				base.Paint(graphics, clipBounds, cellBounds, rowIndex, elementState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
				
				return;
			}


			// Only the requested paint parts are drawn. The box itself is drawn in every case and
			// always unchecked, whatever the cell's value.
			if ((paintParts & DataGridViewPaintParts.Background) == DataGridViewPaintParts.Background)
			{
				
				SolidBrush cellBackground = new SolidBrush(cellStyle.BackColor);
				graphics.FillRectangle(cellBackground, cellBounds);
				cellBackground.Dispose();
			}
			

			if ((paintParts & DataGridViewPaintParts.Border) == DataGridViewPaintParts.Border)
			{
				
				this.PaintBorder(graphics, clipBounds, cellBounds, cellStyle, advancedBorderStyle);
			}
			

			Rectangle rect = cellBounds;
			// Centers a 12 by 14 box: for a cell at (0,0) sized 40 by 22 the box is drawn at (14,
			// 4).
			Point p = new Point(rect.X + (rect.Width - 12) / 2, rect.Y + (rect.Height - 14) / 2);
			CheckBoxRenderer.DrawCheckBox(graphics, p, System.Windows.Forms.VisualStyles.CheckBoxState.UncheckedDisabled);
		}
		
	}
}
