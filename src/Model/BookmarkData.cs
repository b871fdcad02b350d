/*
 * Holds one browser bookmark: its title, address, image location and the page and grid slot it
 * sits in. Serialization is custom through ISerializable, so GetObjectData and the serialization
 * constructor must use the same five keys; only the page and slot can change after construction.
 */
using System;
using System.Runtime.Serialization;

using System.Windows.Forms;

namespace LinearDesktop.Model
{
    [Serializable()]            // needed for serialization of this type
    public class BookmarkData : ISerializable
    {
        private String title;
        private String url;
        private String img_location;

        /// <summary>
        /// Page number and grid slot place the bookmark on screen and are updated by setPageNr and
        /// setGridPos.
        /// </summary>
        private int page_nr;
        private int grid_pos;

        public BookmarkData(String title, String url, String imglkn, int pgnr, int gridpos)
        {
            this.title = title;
            this.url = url;
            this.img_location = imglkn;
            this.page_nr = pgnr;
            this.grid_pos = gridpos;
        }

        public String getTitle()
        {
            return this.title;
        }

        public String getUrl()
        {
            return this.url;
        }

        public String getImageLocation()
        {
            return this.img_location;
        }

        public int getPageNr()
        {
            return page_nr;
        }

        public void setPageNr(int pgnr)
        {
            this.page_nr = pgnr;
        }

        public void setGridPos(int grdpos)
        {
            this.grid_pos = grdpos;
        }

        public int getGridPosition()
        {
            return this.grid_pos;
        }

        public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
            // Stored data depends on these key names: renaming a key here or in the constructor
            // below stops bookmarks saved earlier from loading.
            info.AddValue("title", this.title);
            info.AddValue("url", this.url);
            info.AddValue("image_location", this.img_location);
            info.AddValue("page_nr", this.page_nr);
            info.AddValue("grid_pos", this.grid_pos);
        }

        /// <summary>
        /// Called by the formatter when reading; GetValue throws SerializationException if a key is
        /// missing.
        /// </summary>
        public BookmarkData(SerializationInfo info, StreamingContext ctxt)
        {
            this.title = (String)info.GetValue("title", typeof(String));
            this.url = (String)info.GetValue("url", typeof(String));
            this.img_location = (String)info.GetValue("image_location", typeof(String));
            this.page_nr = (int)info.GetValue("page_nr", typeof(int));
            this.grid_pos = (int)info.GetValue("grid_pos", typeof(int));
        }
    }
}
