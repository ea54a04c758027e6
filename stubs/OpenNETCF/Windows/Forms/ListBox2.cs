// Stands in for OpenNETCF.Windows.Forms.ListBox2, ListItem, ListItemCollection, DrawMode,
// DrawItemEventArgs and DrawItemEventHandler (OpenNETCF.Windows.Forms.dll), an owner-drawn list of
// items with a text and a tag. Here the Windows Forms ListBox does the work (rows, scrolling,
// selection by tap); the list keeps the ListItems in its own item list and hands each row it draws
// on to DrawItem.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace OpenNETCF.Windows.Forms
{
	/// <summary>
	/// A list box of <see cref="ListItem"/>s that can be drawn by its owner.
	/// </summary>
	public class ListBox2 : ListBox
	{
		private readonly ListItemCollection items;

		/// <summary>
		/// Creates an empty list.
		/// </summary>
		public ListBox2()
		{
			items = new ListItemCollection(this);
		}

		/// <summary>
		/// The items of the list, in order.
		/// </summary>
		public new ListItemCollection Items
		{
			get { return items; }
		}

		/// <summary>
		/// The Windows Forms item list that holds the items.
		/// </summary>
		internal ObjectCollection BaseItems
		{
			get { return base.Items; }
		}

		/// <summary>
		/// How the rows are drawn: by the list, or by the owner through <see cref="DrawItem"/>.
		/// </summary>
		public new DrawMode DrawMode
		{
			get { return (DrawMode)base.DrawMode; }
			set { base.DrawMode = (System.Windows.Forms.DrawMode)value; }
		}

		/// <summary>
		/// Raised for each visible row when the list is owner-drawn.
		/// </summary>
		public new event DrawItemEventHandler DrawItem;

		/// <summary>
		/// The colour of every other row (kept; owner drawing paints the rows).
		/// </summary>
		public Color EvenItemColor { get; set; }

		/// <summary>
		/// The colour of the lines between rows (kept; owner drawing paints the rows).
		/// </summary>
		public Color LineColor { get; set; }

		/// <summary>
		/// Whether lines are drawn between rows (kept; owner drawing paints the rows).
		/// </summary>
		public bool ShowLines { get; set; }

		/// <summary>
		/// Whether long texts wrap (kept; owner drawing paints the rows).
		/// </summary>
		public bool WrapText { get; set; }

		/// <summary>
		/// The images for the rows (kept; owner drawing paints the rows).
		/// </summary>
		public ImageList ImageList { get; set; }

		/// <summary>
		/// Hands a row that Windows Forms asks to draw on to <see cref="DrawItem"/>.
		/// </summary>
		protected override void OnDrawItem(System.Windows.Forms.DrawItemEventArgs e)
		{
			if (DrawItem != null && e.Index >= 0 && e.Index < items.Count)
			{
				DrawItem(this, new DrawItemEventArgs(e.Graphics, e.Font, e.Bounds, e.Index));
			}
			base.OnDrawItem(e);
		}
	}

	/// <summary>
	/// A row of a <see cref="ListBox2"/>: a text and a tag.
	/// </summary>
	public class ListItem
	{
		/// <summary>
		/// Creates an item showing <paramref name="text"/>.
		/// </summary>
		public ListItem(string text)
		{
			Text = text;
		}

		/// <summary>
		/// The text of the item.
		/// </summary>
		public string Text { get; }

		/// <summary>
		/// Any object the owner keeps with the item.
		/// </summary>
		public object Tag { get; set; }

		/// <summary>
		/// The text of the item, which the list shows when it draws the rows itself.
		/// </summary>
		public override string ToString()
		{
			return Text;
		}
	}

	/// <summary>
	/// The items of a <see cref="ListBox2"/>; every change redraws the list.
	/// </summary>
	public class ListItemCollection
	{
		private readonly ListBox2 owner;

		internal ListItemCollection(ListBox2 owner)
		{
			this.owner = owner;
		}

		/// <summary>
		/// The number of items.
		/// </summary>
		public int Count
		{
			get { return owner.BaseItems.Count; }
		}

		/// <summary>
		/// The item at <paramref name="index"/>; throws ArgumentOutOfRangeException outside the list.
		/// </summary>
		public ListItem this[int index]
		{
			get { return (ListItem)owner.BaseItems[index]; }
		}

		/// <summary>
		/// Adds an item at the end.
		/// </summary>
		public void Add(ListItem item)
		{
			owner.BaseItems.Add(item);
		}

		/// <summary>
		/// Inserts an item at <paramref name="index"/>.
		/// </summary>
		public void Insert(int index, ListItem item)
		{
			owner.BaseItems.Insert(index, item);
		}

		/// <summary>
		/// Removes the item at <paramref name="index"/>.
		/// </summary>
		public void RemoveAt(int index)
		{
			owner.BaseItems.RemoveAt(index);
		}

		/// <summary>
		/// Removes all items.
		/// </summary>
		public void Clear()
		{
			owner.BaseItems.Clear();
		}
	}

	/// <summary>
	/// How a <see cref="ListBox2"/> draws its rows.
	/// </summary>
	public enum DrawMode
	{
		/// <summary>The list draws each row's text.</summary>
		Normal = 0,
		/// <summary>The owner draws each row, all rows the same height.</summary>
		OwnerDrawFixed = 1
	}

	/// <summary>
	/// The row to draw, with the surface to draw it on.
	/// </summary>
	public class DrawItemEventArgs : EventArgs
	{
		/// <summary>
		/// Describes row <paramref name="index"/>, drawn with <paramref name="graphics"/> in <paramref name="bounds"/>.
		/// </summary>
		public DrawItemEventArgs(Graphics graphics, Font font, Rectangle bounds, int index)
		{
			Graphics = graphics;
			Font = font;
			Bounds = bounds;
			Index = index;
		}

		/// <summary>
		/// The surface to draw on.
		/// </summary>
		public Graphics Graphics { get; }

		/// <summary>
		/// The list's font.
		/// </summary>
		public Font Font { get; }

		/// <summary>
		/// The rectangle of the row.
		/// </summary>
		public Rectangle Bounds { get; }

		/// <summary>
		/// The index of the row.
		/// </summary>
		public int Index { get; }

		/// <summary>
		/// Fills the row with <paramref name="color"/>.
		/// </summary>
		public void DrawBackground(Color color)
		{
			using (SolidBrush brush = new SolidBrush(color))
			{
				Graphics.FillRectangle(brush, Bounds);
			}
		}
	}

	/// <summary>
	/// Handles <see cref="ListBox2.DrawItem"/>.
	/// </summary>
	public delegate void DrawItemEventHandler(object sender, DrawItemEventArgs e);
}
