using System;
using System.Drawing;

namespace CyvaTro.Libraries.SelvoNia
{
    /// <summary>
    /// Contains information about an image.
    /// </summary>
    public class ImageInformation
    {
        #region Instance Variables
        private Size size;
        #endregion

        #region Constructors

        internal ImageInformation(IntPtr handle, Size size, int resolution, int standardType)
        {
            Handle = handle;
            // Any negative standardType means no print type. For example, -1 gives null.
            // Non-negative values are cast without checking that they name a defined PrintType.
            PrintType = standardType < 0 ? (PrintType?)null : (PrintType)standardType;
            this.size = size;
            Resolution = resolution;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table. 
        /// </returns>
        public override int GetHashCode()
        {
            // Hash and equality both use Handle alone. Instances with the same handle therefore
            // hash alike, whatever their size or resolution.
            return Handle.GetHashCode();
        }

        /// <summary>
        /// Determines whether the specified <see cref="System.Object" /> is equal to this instance.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="System.Object" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            ImageInformation imageInformation = obj as ImageInformation;
            // The `as` cast also accepts derived types. A null or foreign object compares unequal.
            return imageInformation != null && imageInformation.Handle == Handle;
        }

        #endregion

        #region Properties
        /// <summary>
        /// Gets the handle.
        /// </summary>
        /// <value>The handle.</value>
        public IntPtr Handle { get; }

        /// <summary>
        /// For standard images, this property will determine the type of the image (e.g. left index, right index, rolled right little, etc.).
        /// </summary>
        public PrintType? PrintType { get; }

        /// <summary>
        /// Gets the resolution of the image in pixels per inch (PPI).
        /// </summary>
        /// <value>The pixels per inch (PPI).</value>
        public int Resolution { get; }

        /// <summary>
        /// Gets the image size.
        /// </summary>
        /// <value>The size.</value>
        public Size Size
        {
            get { return size; }
        }
        #endregion
    }
}
