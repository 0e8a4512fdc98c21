using System.ComponentModel.DataAnnotations;

namespace Selvevel.Food.Shop.Client
{
    /// <summary>
    /// A file or link attached to an item, as shown on the website.
    /// </summary>
    public class ShopFile
    {
        public string Comment { get; set; }
        /// <summary>
        /// The LinkType, ex: 'Url', 'Pdf' or 'Oven'.
        /// </summary>
        public string FileLinkType { get; set; }

        /// <summary>
        /// The file path, ex: 'myfavoriteoven'.
        /// </summary>
        public string FilePath { get; set; }

        /// <summary>
        /// The item id.
        /// </summary>
        public int ItemId { get; set; }
    }
}
