using System;
using System.Drawing;
using System.Windows.Forms;

namespace LinearDesktop.View
{
    /// <summary>
    /// Blinks the status bar's activity panel for about a second after each navigation or status
    /// change, then leaves it as it was.
    /// </summary>
    static class BrowsingActivityAnimation
    {
        private static Panel activity_panel;
        private static Image activity_image;
        private static Timer animation_timer;
        private static int tick_ctr;

        public static void Initialize(Panel pnl)
        {
            activity_panel = pnl;
            activity_image = pnl.BackgroundImage;
            animation_timer = new Timer();
            animation_timer.Interval = 100;
            animation_timer.Tick += new EventHandler(animation_timer_Tick);
        }

        //  a call while it runs starts the run again
        public static void BrowsingActivity()
        {
            tick_ctr = 0;
            animation_timer.Start();
        }

        private static void animation_timer_Tick(object sender, EventArgs e)
        {
            tick_ctr++;
            if (tick_ctr < 10 && tick_ctr % 2 == 1)
            {
                activity_panel.BackgroundImage = null;
            }
            else
            {
                activity_panel.BackgroundImage = activity_image;
            }
            if (tick_ctr >= 10)
            {
                animation_timer.Stop();
            }
        }
    }
}
