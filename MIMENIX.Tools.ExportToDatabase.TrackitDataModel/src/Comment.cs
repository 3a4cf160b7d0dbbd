namespace MIMENIX.Tools.ExportToDatabase.TrackitDataModel
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Represents a textual annotation for a single data point.
    /// </summary>
    public class Comment : IEquatable<Comment>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Comment"/> class.
        /// </summary>
        /// <param name="p_strText">The textual annotation.</param>
        public Comment(string p_strText) : this()
        {
            this.Text = p_strText;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Comment"/> class.
        /// </summary>
        protected Comment()
        {
            // Attachments are held by reference, so two with the same name and bytes can coexist.
            // An IEqualityComparer<object> fits here because that interface is contravariant.
            this.Attachments = new HashSet<Attachment>(new EqualityComparer.ObjectReference());
        }

        /// <summary>
        /// Gets or sets the list of file attachments associated with this comment.
        /// </summary>
        /// <value>The attachments.</value>
        public virtual ICollection<Attachment> Attachments { get; set; }

        /// <summary>
        /// Gets or sets the identifier for this instance.
        /// </summary>
        /// <value>The identifier.</value>
        public long Id { get; set; }

        /// <summary>
        /// Gets or sets the textual comment.
        /// </summary>
        /// <value>The text.</value>
        public string Text { get; set; }

        /// <inheritdoc />
        public bool Equals(Comment p_oOther)
        {
            if (p_oOther == null)
            {
                return false;
            }

            // Only Text decides equality; Id and Attachments are ignored.
            return this.Text == p_oOther.Text;
        }

        /// <inheritdoc />
        public override bool Equals(object p_oOther)
        {
            return p_oOther is Comment comment && this.Equals(comment);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            unchecked
            {
                // Hashes Text alone, matching Equals; null hashes like an empty string.
                return (547 * 617) + (this.Text ?? string.Empty).GetHashCode();
            }
        }
    } // Comment
} // MIMENIX.Tools.ExportToDatabase.TrackitDataModel
