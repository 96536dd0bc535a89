/*
 * Rectangle model that raises change notifications on position, size and rotation, so bound crop
 * views refresh when any of the five changes. Its edges derive from X, Y, Width and Height, and
 * Intersect builds the overlapping rectangle.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace CyvaTro.UI.Model
{
    /// <summary>
    /// A rectangle (with rotation and size limits) that crop views bind to.
    /// </summary>
    public class Bounds : ObservableObject
    {
        private double _x, _y, _width, _height, _rotation;

        public Bounds()
        {
        }

        public Bounds(double x, double y, double width, double height)
        {
            _x = x;
            _y = y;
            _width = width;
            _height = height;
        }

        /// <summary>
        /// The limits are only stored: the setters never clamp Width or Height, the minimums
        /// default to 0, and changing a limit raises no PropertyChanged.
        /// </summary>
        public Bounds(double x, double y, double width, double height, double maxWidth, double maxHeight)
            : this(x, y, width, height)
        {
            MaxWidth = maxWidth;
            MaxHeight = maxHeight;
        }

        public double X
        {
            get => _x;
            set => SetProperty(ref _x, value);
        }

        public double Y
        {
            get => _y;
            set => SetProperty(ref _y, value);
        }

        public double Width
        {
            get => _width;
            set => SetProperty(ref _width, value);
        }

        public double Height
        {
            get => _height;
            set => SetProperty(ref _height, value);
        }

        public double Rotation
        {
            get => _rotation;
            set => SetProperty(ref _rotation, value);
        }

        public double MinWidth { get; set; }

        public double MinHeight { get; set; }

        public double MaxWidth { get; set; } = double.MaxValue;

        public double MaxHeight { get; set; } = double.MaxValue;

        public double Left => X;

        public double Top => Y;

        public double Right => X + Width;

        public double Bottom => Y + Height;

        /// <summary>
        /// The comparisons are inclusive, so rectangles that only touch at an edge intersect, and
        /// Intersect then returns a zero-width or zero-height result.
        /// </summary>
        public bool IntersectsWith(Bounds other) =>
            other.Left <= Right && other.Right >= Left && other.Top <= Bottom && other.Bottom >= Top;

        public Bounds Intersect(Bounds other)
        {
            if (!IntersectsWith(other))
            {
                // No overlap yields an empty rectangle at (0, 0) with unlimited maximums, never
                // null.
                return new Bounds();
            }
            var left = System.Math.Max(Left, other.Left);
            var top = System.Math.Max(Top, other.Top);
            // For example, (0,0,10,10) and (5,5,10,10) give left 5, top 5, width min(10,15)-5 = 5
            // and height 5; rotation and limits are not carried over.
            return new Bounds(left, top, System.Math.Min(Right, other.Right) - left, System.Math.Min(Bottom, other.Bottom) - top);
        }
    }
}
