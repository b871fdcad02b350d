/*
 * Holds size and colour settings for four stacked panels: status, indicator, programs and main
 * content. The parameterless constructor reads the primary screen's bounds, gives every panel the
 * screen width less one pixel, picks fixed colours and splits the screen height by percentages,
 * leaving the rest to the content panel. The getters and setters read and write the fields
 * directly, with no checks or recalculation. Custom serialization writes all fourteen values under
 * string keys, and the matching constructor reads them back under the same keys without looking at
 * the current screen.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.Serialization;

namespace LinearDesktop.Controller
{
    [Serializable]
    public class PreferenceData : ISerializable
    {
        /// <summary>
        /// Each colour is read and written through the panel-named accessors below, e.g. ip_color
        /// through getIndicatorPanelColour and setIndicatorPanelColour.
        /// </summary>
        private Color ip_color;
        private Color pp_color;
        private Color sp_color;
        private Color mcp_color;
        /// <summary>
        /// Primary-screen size in pixels, as read at construction or restored by deserialization.
        /// </summary>
        private int screen_height, screen_width;
        private int ip_height, ip_width, pp_height, pp_width, sp_height, sp_width, mcp_height, mcp_width;

        public PreferenceData()
        {
            // findScreenHeight and findScreenWidth also assign these fields; widths and heights
            // are set after them because both use the screen size.
            screen_height = findScreenHeight();
            screen_width = findScreenWidth();
            setWidths(screen_width);
            setColours();
            setHeights(screen_height);
        }

        private void setColours()
        {
            sp_color = Color.SkyBlue;
            ip_color = Color.PaleGoldenrod;
            pp_color = Color.SeaGreen;
            mcp_color = Color.Black;
        }

        private void setWidths(int scrn_width)
        {
            // Every panel spans the screen width less one pixel: a 1920-pixel screen gives 1919
            // for all four.
            sp_width = scrn_width - 1;
            ip_width = sp_width;
            pp_width = sp_width;
            mcp_width = sp_width;
        }

        private void setHeights(int scrn_height)
        {
            // Integer division truncates: a 1080-pixel screen gives 3240/100 = 32 for status, 43
            // for indicator and 75 for programs, and the content panel takes the remaining 930, so
            // the four heights add up to the screen height. Convert.ToInt16 would throw
            // OverflowException for a result above 32767.
            sp_height = Convert.ToInt16((scrn_height * 3) / 100);
            ip_height = Convert.ToInt16((scrn_height * 4) / 100);
            pp_height = Convert.ToInt16((scrn_height * 7) / 100);
            mcp_height = scrn_height - ip_height - sp_height - pp_height;
        }

        private int findScreenHeight()
        {
            // Bounds is the full primary screen rectangle, taskbar area included.
            Screen screen = Screen.PrimaryScreen;
            screen_height = screen.Bounds.Height;
            return screen_height;
        }

        private int findScreenWidth()
        {
            Screen screen = Screen.PrimaryScreen;
            screen_width = screen.Bounds.Width;
            return screen_width;
        }

        public int getScreenHeight()
        {
            return screen_height;
        }

        public int getScreenWidth()
        {
            return screen_width;
        }

        public int getIndicatorPanelHeight()
        {
            return ip_height;
        }

        /// <summary>
        /// Stored as given, with no check; mcp_height is not recomputed, so after a change the four
        /// heights may no longer sum to the screen height.
        /// </summary>
        public void setIndicatorPanelHeight(int height)
        {
            ip_height = height;
        }

        public int getIndicatorPanelWidth()
        {
            return ip_width;
        }

        public void setIndicatorPanelWidth(int width)
        {
            ip_width = width;
        }

        public Color getIndicatorPanelColour()
        {
            return ip_color;
        }

        public void setIndicatorPanelColour(Color new_colour)
        {
            ip_color = new_colour;
        }

        public int getStatusPanelHeight()
        {
            return sp_height;
        }

        /// <summary>
        /// Any value is accepted; no other panel's height is adjusted to match.
        /// </summary>
        public void setStatusPanelHeight(int height)
        {
            sp_height = height;
        }

        public int getStatusPanelWidth()
        {
            return sp_width;
        }

        public void setStatusPanelWidth(int width)
        {
            sp_width = width;
        }

        public Color getStatusPanelColour()
        {
            return sp_color;
        }

        public void setStatusPanelColour(Color new_colour)
        {
            sp_color = new_colour;
        }

        public int getProgramsPanelHeight()
        {
            return pp_height;
        }

        public void setProgramsPanelHeight(int height)
        {
            pp_height = height;
        }

        public int getProgramsPanelWidth()
        {
            return pp_width;
        }

        /// <summary>
        /// Width setters likewise store any value and leave the other panels' widths unchanged.
        /// </summary>
        public void setProgramsPanelWidth(int width)
        {
            pp_width = width;
        }

        public Color getProgramsPanelColour()
        {
            return pp_color;
        }

        public void setProgramsPanelColour(Color new_colour)
        {
            pp_color = new_colour;
        }

        public int getContentsPanelHeight()
        {
            return mcp_height;
        }

        /// <summary>
        /// The content height is only derived in the parameterless constructor; here it is simply
        /// overwritten.
        /// </summary>
        public void setContentsPanelHeight(int height)
        {
            mcp_height = height;
        }

        public int getContentsPanelWidth()
        {
            return mcp_width;
        }

        public void setContentsPanelWidth(int width)
        {
            mcp_width = width;
        }

        public Color getContentsPanelColour()
        {
            return mcp_color;
        }

        public void setContentsPanelColour(Color new_colour)
        {
            mcp_color = new_colour;
        }

        //--------------------------Serialization-----------------------------------
        public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
            // Each key written here must match the one read in the deserialization constructor; a
            // key missing there makes GetValue throw SerializationException.
            info.AddValue("screen_height", screen_height);
            info.AddValue("screen_width", screen_width);
            info.AddValue("IndicatorPanelWidth", ip_width);
            info.AddValue("IndicatorPanelHeight", ip_height);
            info.AddValue("IndicatorPanelColour", ip_color);
            info.AddValue("StatusPanelWidth", sp_width);
            info.AddValue("StatusPanelHeight", sp_height);
            info.AddValue("StatusPanelColour", sp_color);
            info.AddValue("ProgramsPanelWidth", pp_width);
            info.AddValue("ProgramsPanelHeight", pp_height);
            info.AddValue("ProgramsPanelColour", pp_color);
            info.AddValue("MainContentPanelWidth", mcp_width);
            info.AddValue("MainContentPanelHeight", mcp_height);
            info.AddValue("MainContentPanelColour", mcp_color);
        }

        /// <summary>
        /// Restores every field exactly as stored, screen_height and screen_width included, without
        /// reading the current screen, so saved sizes are kept even if the display has changed
        /// since.
        /// </summary>
        public PreferenceData(SerializationInfo info, StreamingContext ctxt)
        {
            screen_height = (int)info.GetValue("screen_height", typeof(int));
            screen_width = (int)info.GetValue("screen_width", typeof(int));
            ip_width = (int)info.GetValue("IndicatorPanelWidth", typeof(int));
            ip_height = (int)info.GetValue("IndicatorPanelHeight", typeof(int));
            // Each cast requires the stored value to be of the stated type, as GetObjectData wrote
            // it.
            ip_color = (Color)info.GetValue("IndicatorPanelColour", typeof(Color));
            sp_width = (int)info.GetValue("StatusPanelWidth", typeof(int));
            sp_height = (int)info.GetValue("StatusPanelHeight", typeof(int));
            sp_color = (Color)info.GetValue("StatusPanelColour", typeof(Color));
            pp_width = (int)info.GetValue("ProgramsPanelWidth", typeof(int));
            pp_height = (int)info.GetValue("ProgramsPanelHeight", typeof(int));
            pp_color = (Color)info.GetValue("ProgramsPanelColour", typeof(Color));
            mcp_width = (int)info.GetValue("MainContentPanelWidth", typeof(int));
            mcp_height = (int)info.GetValue("MainContentPanelHeight", typeof(int));
            mcp_color = (Color)info.GetValue("MainContentPanelColour", typeof(Color));
        }
    }
}
