using System.Linq;
using Dial.PlugInComponents.Model;

namespace Dial.PlugIns.Standard.Offline.Model
{
    /// <summary>
    /// Represents an item of the list view on the result page
    /// </summary>
    internal class PictureSearchItem
    {
        /// <summary>
        /// Gets or sets the node id
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the orignal picture id. This ID should only be used to detect the correct DBA connection.
        /// </summary>
        public int PictureId { get; set; }

        /// <summary>
        /// Gets or sets the label of the database a Gfx object was returned from. This is used 
        /// instead of an actual gfx object to reduce memory consumption so that the object is only 
        /// loaded when needed.
        /// </summary>
        public string DatabaseLabel { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="PictureSearchItem"/> class.
        /// </summary>
        /// <param name="groupElement">The group element.</param>
        public PictureSearchItem(GroupElement groupElement)
        {
            this.Id = groupElement.NodeId;
            this.Name = groupElement.Name;
            // When the element's own Picture is 0, the picture of the first article using it is
            // taken instead. UsedInArticles must then be non-empty, because First throws
            // otherwise.
            this.PictureId = groupElement.Picture == 0 ? groupElement.UsedInArticles.First().Picture : groupElement.Picture;
            this.DatabaseLabel = groupElement.Database.Label;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PictureSearchItem"/> class.
        /// </summary>
        /// <param name="groupElement">The group element.</param>
        /// <param name="pictureId">The picture id.</param>
        /// <param name="databaseLabel">The database label.</param>
        public PictureSearchItem(GroupElement groupElement, int pictureId, string databaseLabel)
        {
            // Picture and database come from the caller here, so groupElement.Picture and Database
            // are never read.
            this.Id = groupElement.NodeId;
            this.Name = groupElement.Name;
            this.PictureId = pictureId;
            this.DatabaseLabel = databaseLabel;
        }
    }
}
