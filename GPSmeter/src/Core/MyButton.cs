using System;
using System.Drawing;
using System.Windows.Forms;

namespace GPSmeter.Core
{
	/// <summary>
	/// An image button: it paints its background picture, or the disabled picture when disabled,
	/// on its colours, and other colours while it is pressed.
	/// </summary>
	public class MyButton : Control
	{
		private Color activeBackColor = SystemColors.Highlight;
		private Color activeBorderColor = SystemColors.ControlDarkDark;
		private Color borderColor = SystemColors.ControlDark;
		private Color disabledBackColor = SystemColors.Control;
		private Color disabledBorderColor = SystemColors.ControlDark;
		private Image disabledBackgroundImage;
		private ImageList imageList;
		private int imageIndex = -1;
		private bool showFocusBorder = true;
		private BorderStyle borderStyle = BorderStyle.FixedSingle;
		private bool pressed;

		/// <summary>
		/// Creates a 32x32 button.
		/// </summary>
		public MyButton()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
			this.Size = new Size(32, 32);
		}

		#region Properties

		/// <summary>
		/// Background colour while pressed.
		/// </summary>
		public Color ActiveBackColor
		{
			get { return activeBackColor; }
			set { activeBackColor = value; Invalidate(); }
		}

		/// <summary>
		/// Border colour while pressed.
		/// </summary>
		public Color ActiveBorderColor
		{
			get { return activeBorderColor; }
			set { activeBorderColor = value; Invalidate(); }
		}

		/// <summary>
		/// Border colour while enabled and not pressed.
		/// </summary>
		public Color BorderColor
		{
			get { return borderColor; }
			set { borderColor = value; Invalidate(); }
		}

		/// <summary>
		/// Background colour while disabled.
		/// </summary>
		public Color DisabledBackColor
		{
			get { return disabledBackColor; }
			set { disabledBackColor = value; Invalidate(); }
		}

		/// <summary>
		/// Border colour while disabled.
		/// </summary>
		public Color DisabledBorderColor
		{
			get { return disabledBorderColor; }
			set { disabledBorderColor = value; Invalidate(); }
		}

		/// <summary>
		/// The picture shown while disabled; null shows <see cref="Control.BackgroundImage"/>.
		/// </summary>
		public Image DisabledBackgroundImage
		{
			get { return disabledBackgroundImage; }
			set { disabledBackgroundImage = value; Invalidate(); }
		}

		/// <summary>
		/// The list <see cref="ImageIndex"/> picks an image from, drawn over the background picture.
		/// </summary>
		public ImageList ImageList
		{
			get { return imageList; }
			set { imageList = value; Invalidate(); }
		}

		/// <summary>
		/// Index into <see cref="ImageList"/>; -1 draws no image.
		/// </summary>
		public int ImageIndex
		{
			get { return imageIndex; }
			set { imageIndex = value; Invalidate(); }
		}

		/// <summary>
		/// Draw a dotted frame while the button has the focus.
		/// </summary>
		public bool ShowFocusBorder
		{
			get { return showFocusBorder; }
			set { showFocusBorder = value; Invalidate(); }
		}

		/// <summary>
		/// None draws no border; any other style a one-pixel border.
		/// </summary>
		public BorderStyle BorderStyle
		{
			get { return borderStyle; }
			set { borderStyle = value; Invalidate(); }
		}

		#endregion

		#region Input

		/// <summary>
		/// Shows the pressed state.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				pressed = true;
				Invalidate();
			}
			base.OnMouseDown(e);
		}

		/// <summary>
		/// Leaves the pressed state.
		/// </summary>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			pressed = false;
			Invalidate();
			base.OnMouseUp(e);
		}

		/// <summary>
		/// Repaints for the enabled or disabled look.
		/// </summary>
		protected override void OnEnabledChanged(EventArgs e)
		{
			pressed = false;
			Invalidate();
			base.OnEnabledChanged(e);
		}

		/// <summary>
		/// Repaints the focus frame.
		/// </summary>
		protected override void OnGotFocus(EventArgs e)
		{
			Invalidate();
			base.OnGotFocus(e);
		}

		/// <summary>
		/// Repaints without the focus frame.
		/// </summary>
		protected override void OnLostFocus(EventArgs e)
		{
			Invalidate();
			base.OnLostFocus(e);
		}

		#endregion

		#region Painting

		/// <summary>
		/// The background is painted in <see cref="OnPaint"/>.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
		}

		/// <summary>
		/// Paints the colours and pictures for the current state (disabled, pressed or normal).
		/// Pictures are drawn centred at their own size.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			Color back = this.BackColor;
			Color border = borderColor;
			Image img = this.BackgroundImage;
			if (!this.Enabled)
			{
				back = disabledBackColor;
				border = disabledBorderColor;
				if (disabledBackgroundImage != null)
				{
					img = disabledBackgroundImage;
				}
			}
			else if (pressed)
			{
				back = activeBackColor;
				border = activeBorderColor;
			}

			g.Clear(back);
			if (img != null)
			{
				DrawCentered(g, img);
			}
			if (imageList != null && imageIndex >= 0 && imageIndex < imageList.Images.Count)
			{
				DrawCentered(g, imageList.Images[imageIndex]);
			}
			if (borderStyle != BorderStyle.None)
			{
				using (Pen p = new Pen(border))
				{
					g.DrawRectangle(p, 0, 0, this.Width - 1, this.Height - 1);
				}
			}
			if (showFocusBorder && this.Focused)
			{
				ControlPaint.DrawFocusRectangle(g, Rectangle.Inflate(this.ClientRectangle, -2, -2));
			}
			base.OnPaint(e);
		}

		private void DrawCentered(Graphics g, Image img)
		{
			g.DrawImage(img, (this.Width - img.Width) / 2, (this.Height - img.Height) / 2, img.Width, img.Height);
		}

		#endregion
	}
}
