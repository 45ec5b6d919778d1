/*
 * Maps a row of the SQLite "AdvertisementImage" table, keyed by an integer ID.
 */
using System;
using SQLite;

namespace TorsaLin.Data.Objects
{
    [Table("AdvertisementImage")]
    public class AdvertisementImage
    {
        private DateTime _imageModified;

        [PrimaryKey]
        public int ID { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the modification date of the image.
        /// </summary>
        /// <value>The image modified.</value>
        public DateTime Modified
        {
            get
            {
                // ToLocalTime leaves a Local value unchanged and converts a Utc value, so 12:00
                // Utc read in a UTC+2 zone returns 14:00.
                return this._imageModified.ToLocalTime();
            }
            set
            {
                // An Unspecified time is tagged as Local without shifting its clock value, so the
                // getter does not convert it.
                if (value.Kind == DateTimeKind.Unspecified)
                    this._imageModified = DateTime.SpecifyKind(value, DateTimeKind.Local);
                else
                    this._imageModified = value;
            }
        }
    }
}
