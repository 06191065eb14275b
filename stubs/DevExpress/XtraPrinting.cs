// Sustituto de la suite WinForms de DevExpress: impresión (XtraPrinting). Sin impresora en Mono,
// dibuja las páginas como imágenes y las muestra en una vista preliminar.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraPrinting
{
	public enum BrickAlignment { None, Near, Center, Far }

	public class PrintingSystem : Component, ISupportInitialize
	{
		public PrintingSystem(IContainer container) { container.Add(this); }
		public List<object> Links { get; } = new List<object>();
		public void BeginInit() { }
		public void EndInit() { }
	}

	public class PageArea
	{
		public List<string> Content { get; } = new List<string>();
		public Font Font { get; set; }
		public BrickAlignment LineAlignment { get; set; }
	}
	public class PageHeaderArea : PageArea { }
	public class PageFooterArea : PageArea { }
	public class PageHeaderFooter
	{
		public PageHeaderFooter(PageHeaderArea header, PageFooterArea footer) { Header = header; Footer = footer; }
		public PageHeaderArea Header { get; private set; }
		public PageFooterArea Footer { get; private set; }
	}

	public class PrintableComponentLink : Component
	{
		List<Bitmap> paginas;
		Font letra = new Font("Arial", 8);

		public PrintableComponentLink(IContainer container) { container.Add(this); }
		public IComponent Component { get; set; }
		public ImageCollectionStreamer ImageStream { get; set; }
		public PrintingSystem PrintingSystem { get; set; }
		public PageHeaderFooter PageHeaderFooter { get; set; }

		// Páginas de 827x1169: encabezado, títulos y filas de la rejilla, pie
		public void CreateDocument()
		{
			paginas = new List<Bitmap>();
			// Only a GridControl's main GridView is printed; any other Component gives pages with
			// just a header and footer, whereas DevExpress prints any printable component.
			GridView gv = Component is GridControl ? ((GridControl)Component).MainView as GridView : null;
			List<GridColumn> cols = gv == null ? new List<GridColumn>() : gv.Visibles();
			List<string[]> filas = gv == null ? new List<string[]>() : gv.Textos();
			float total = 0;
			foreach (GridColumn c in cols) total += c.Width;
			float k = Math.Min(1f, 727f / Math.Max(1f, total));
			int i = 0;
			do
			{
				Bitmap bmp = new Bitmap(827, 1169);
				paginas.Add(bmp);
				using (Graphics g = Graphics.FromImage(bmp))
				{
					g.Clear(Color.White);
					if (PageHeaderFooter != null)
					{
						Area(g, PageHeaderFooter.Header, 30);
						Area(g, PageHeaderFooter.Footer, 1099);
					}
					using (Font negrita = new Font(letra, FontStyle.Bold))
						Fila(g, cols, cols.ConvertAll(c => c.Caption).ToArray(), negrita, 80, k, false);
					g.DrawLine(Pens.Black, 50, 97, 777, 97);
					for (float y = 100; i < filas.Count && y < 1080; i++, y += 16) Fila(g, cols, filas[i], letra, y, k, true);
				}
			} while (i < filas.Count);
		}

		void Fila(Graphics g, List<GridColumn> cols, string[] textos, Font f, float y, float k, bool alinear)
		{
			float x = 50;
			for (int j = 0; j < cols.Count; j++)
			{
				HorzAlignment h = cols[j].AppearanceCell.TextOptions.HAlignment;
				StringFormat sf = new StringFormat { Alignment = alinear && h > HorzAlignment.Near ? (StringAlignment)(h - 1) : StringAlignment.Near, FormatFlags = StringFormatFlags.NoWrap };
				g.DrawString(textos[j], f, Brushes.Black, new RectangleF(x + 2, y, cols[j].Width * k - 4, 16), sf);
				x += cols[j].Width * k;
			}
		}

		// Los elementos del contenido van a la izquierda, al centro y a la derecha
		void Area(Graphics g, PageArea a, float y)
		{
			if (a == null) return;
			string fecha = DateTime.Now.ToShortDateString() + " ", hora = DateTime.Now.ToShortTimeString();
			for (int j = 0; j < a.Content.Count && j < 3; j++)
			{
				StringFormat sf = new StringFormat { Alignment = (StringAlignment)j, LineAlignment = (StringAlignment)Math.Max(0, (int)a.LineAlignment - 1) };
				// Only [Date Printed] and [Time Printed] are replaced; other DevExpress tokens
				// such as [Page #] stay as literal text.
				string t = a.Content[j].Replace("[Date Printed]", fecha).Replace("[Time Printed]", hora).Trim();
				g.DrawString(t, a.Font ?? letra, Brushes.Black, new RectangleF(50, y, 727, 40), sf);
			}
		}

		/// <summary>
		/// Shows the page images in a plain scrolling form with no print or export commands, unlike
		/// the DevExpress preview window.
		/// </summary>
		public void ShowPreview()
		{
			if (paginas == null) CreateDocument();
			Form f = new Form { Text = "Vista preliminar", AutoScroll = true, Size = new Size(880, 700) };
			int y = 10;
			foreach (Bitmap p in paginas)
			{
				f.Controls.Add(new PictureBox { Image = p, SizeMode = PictureBoxSizeMode.AutoSize, Location = new Point(10, y) });
				y += p.Height + 10;
			}
			f.Show();
		}
	}
}
