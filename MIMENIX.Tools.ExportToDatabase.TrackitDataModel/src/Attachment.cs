namespace MIMENIX.Tools.ExportToDatabase.TrackitDataModel
{
    using System;
    using System.Linq;

    /// <summary>
    /// Represents an attachment <see cref="Comment"/>.
    /// </summary>
    public class Attachment : IEquatable<Attachment>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Attachment"/> class.
        /// </summary>
        /// <param name="p_strFileName">Name of the file.</param>
        /// <param name="p_oData">The actual attachment data.</param>
        public Attachment(string p_strFileName, byte[] p_oData) : this()
        {
            // Data is stored by reference, not copied, so later changes to the caller's array show
            // through.
            this.FileName = p_strFileName;
            this.Data = p_oData;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Attachment"/> class.
        /// </summary>
        protected Attachment()
        {
        }

        /// <summary>
        /// Gets or sets the object to which this attachment references.
        /// </summary>
        /// <value>The comment.</value>
        public virtual Comment Comment { get; set; }

        /// <summary>
        /// Gets or sets the comment identifier.
        /// </summary>
        /// <value>The comment identifier.</value>
        public long CommentId { get; set; }

        /// <summary>
        /// Gets or sets the actual attachment data.
        /// </summary>
        /// <value>The data.</value>
        public byte[] Data { get; set; }

        /// <summary>
        /// Gets or sets the name of the file.
        /// </summary>
        /// <value>The name of the file.</value>
        public string FileName { get; set; }

        /// <summary>
        /// Gets or sets the identifier for this instance.
        /// </summary>
        /// <value>The identifier.</value>
        public long Id { get; set; }

        /// <inheritdoc />
        public bool Equals(Attachment p_oOther)
        {
            if (p_oOther == null)
            {
                return false;
            }

            // Equality covers the file name and byte content only; Id, CommentId and the Comment
            // link are ignored, so the same file on two comments compares equal.
            return
                this.FileName == p_oOther.FileName &&
                this.Data.SequenceEqual(p_oOther.Data);
        }

        /// <inheritdoc />
        public override bool Equals(object p_oOther)
        {
            return p_oOther is Attachment attachment && this.Equals(attachment);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            unchecked
            {
                // Only FileName is hashed: equal attachments always share a name, and hashing
                // never walks Data. A null name hashes like an empty string.
                return (239 * 673) + (this.FileName ?? string.Empty).GetHashCode();
            }
        }
    } // Attachment
} // MIMENIX.Tools.ExportToDatabase.TrackitDataModel
