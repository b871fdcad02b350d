/*
 * Draws a small round numbered button that, when clicked, slides a panel of browser packages
 * sideways to the package with its number and records that package as selected on LinearDesktop.
 * The label carries the number and all mouse handling; the 25x25 base panel holds it over a
 * background image and is what callers place. Hovering grows the label and leaving shrinks it
 * back.
 */
using System;

using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace LinearDesktop.Controller.PageIndicators
{
    public class BrowserPackageIndicator
    {
        Panel base_panel;
        Label base_label;
        int indktr_pos;

        Image indktr_bkgd;
        /// <summary>
        /// The panel moved on click; it belongs to the caller and only its location is changed
        /// here.
        /// </summary>
        Panel associated_panel;

        public BrowserPackageIndicator(int indktrpos, Panel content_pnl, Image bkgd)
        {
            indktr_pos = indktrpos;
            indktr_bkgd = bkgd;
            base_panel = new Panel();
            associated_panel = content_pnl;
            indicator_label(indktr_pos);
            decorateIndicator();
        }

        private void decorateIndicator()
        {
            base_panel.Controls.Add(base_label);
            base_panel.Location = new System.Drawing.Point(0, 0);
            base_panel.Name = "panel1";
            base_panel.Size = new System.Drawing.Size(25, 25);

            base_panel.BackColor = Color.Transparent;
            base_panel.BackgroundImage = indktr_bkgd;
            base_panel.BackgroundImageLayout = ImageLayout.Center;
            
        }

        private void indicator_label(int position)
        {
            base_label = new Label();

            base_label.Name = "base_label";
            base_label.Size = new System.Drawing.Size(25, 25);

            base_label.Location = new System.Drawing.Point(0, 0);
            base_label.ForeColor = Color.White;
            base_label.BackColor = Color.Transparent;
            base_label.Font = new System.Drawing.Font("Bookman Old Style", 7F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);

            GraphicsPath gp = new GraphicsPath();
            // Clips the label to an ellipse of its 25x25 size, shifted one pixel up and left,
            // which gives the round look.
            gp.AddEllipse(new Rectangle(-1, -1, base_label.Width, base_label.Height));
            base_label.Region = new Region(gp);

            base_label.Text = Convert.ToString(position);
            base_label.TextAlign = ContentAlignment.MiddleCenter;

            base_label.Click += new EventHandler(base_label_Click);
            base_label.MouseLeave += new EventHandler(base_label_MouseLeave);
            base_label.MouseEnter += new EventHandler(base_label_MouseEnter);

        }

        
        private void base_label_Click(object sender, EventArgs e)
        {
            // Clicking restores the normal size and style and clips the ellipse again, undoing the
            // hover growth before moving the panel.
            base_label.Size = new System.Drawing.Size(25, 25);
            base_label.ForeColor = Color.White;
            base_label.BackColor = Color.Transparent;

            GraphicsPath gp = new GraphicsPath();
            gp.AddEllipse(new Rectangle(-1, -1, base_label.Width, base_label.Height));
            base_label.Region = new Region(gp);

            
            // The package at position p starts p screen widths in: with a 1920-pixel primary
            // screen, position 2 moves the panel to x = -3840.
            scroll2Position(indktr_pos * Screen.PrimaryScreen.Bounds.Width);
            // Records the selection through a static member of LinearDesktop, so no reference to
            // this indicator is needed to know which package was clicked.
            LinearDesktop.setSelectedPackage(indktr_pos);
        }

        private void scroll2Position(int distance)
        {
            associated_panel.Location = new Point(-1 * distance, 0);
        }

        private void base_label_MouseEnter(object sender, EventArgs e)
        {
            base_label.Size = new System.Drawing.Size(30, 30);
        }

        private void base_label_MouseLeave(object sender, EventArgs e)
        {
            base_label.Size = new System.Drawing.Size(25, 25);
        }

        public Panel getPageIndicatorBase()
        {
            return base_panel;
        }

        public Label getPageIndicatorLabel()
        {
            return base_label;
        }

        public int getPageIndicatorPosition()
        {
            return indktr_pos;
        }

        public void setPageIndicatorLocation(int x, int y)
        {
            base_panel.Location = new System.Drawing.Point(x, y);
        }
    }
}
