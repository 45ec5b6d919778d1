/*
 * Links a product ID to one stored image by numeric ImageID, with the image's name and
 * last-modified time.
 */
using System;

namespace SolviTo.DataService.Models
{
    public class ProductImage
    {
        public string ProductID { get; set; }
        public int ImageID { get; set; }
        public DateTime ImageModified { get; set; }
        public string ImageName { get; set; }
    }
}
