/*
 * Walks WPF element trees. FindAncestor climbs through GetParent, which prefers the visual parent
 * and falls back to the logical one. The two child finders recurse depth-first over the visual or
 * logical tree and yield results lazily as the caller enumerates. GetCenter and RotateVector
 * supply the geometry for placing and turning elements.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace CyvaTro.UI.Helpers
{
    public static class VisualHelpers
    {
        /// <summary>
        /// The nearest ancestor of type <typeparamref name="T"/> in the visual (or logical) tree, or null.
        /// </summary>
        public static T FindAncestor<T>(this DependencyObject current) where T : DependencyObject
        {
            // Starts from the parent, so the element itself is never returned, even when it is a
            // T.
            current = GetParent(current);
            while (current is not null)
            {
                if (current is T found)
                {
                    return found;
                }
                current = GetParent(current);
            }
            return null;
        }

        /// <summary>
        /// Every descendant of type <typeparamref name="T"/> in the visual tree.
        /// </summary>
        public static IEnumerable<T> FindVisualChildren<T>(this DependencyObject parent) where T : DependencyObject
        {
            if (parent is null)
            {
                yield break;
            }
            // Pre-order depth-first: each child is yielded before its descendants, so a T nested
            // inside another T comes out after it.
            for (var i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                if (child is T found)
                {
                    yield return found;
                }
                foreach (var descendant in FindVisualChildren<T>(child))
                {
                    yield return descendant;
                }
            }
        }

        /// <summary>
        /// Every descendant of type <typeparamref name="T"/> in the logical tree.
        /// </summary>
        public static IEnumerable<T> FindLogicalChildren<T>(this DependencyObject parent) where T : DependencyObject
        {
            if (parent is null)
            {
                yield break;
            }
            foreach (var child in LogicalTreeHelper.GetChildren(parent))
            {
                // LogicalTreeHelper.GetChildren can also return plain objects such as strings;
                // these are skipped and not descended into.
                if (child is not DependencyObject dependencyObject)
                {
                    continue;
                }
                if (dependencyObject is T found)
                {
                    yield return found;
                }
                foreach (var descendant in FindLogicalChildren<T>(dependencyObject))
                {
                    yield return descendant;
                }
            }
        }

        /// <summary>
        /// The centre of an element in its parent's coordinates.
        /// </summary>
        public static Point GetCenter(this FrameworkElement element)
        {
            var parent = VisualTreeHelper.GetParent(element) as UIElement;
            var center = new Point(element.ActualWidth / 2, element.ActualHeight / 2);
            // With no visual parent, the centre stays in the element's own coordinates; for
            // example, an element 100 by 40 gives (50, 20).
            return parent is null ? center : element.TranslatePoint(center, parent);
        }

        /// <summary>
        /// Turns the vector (x, y) by <paramref name="degrees"/>.
        /// </summary>
        public static Point RotateVector(this double x, double y, double degrees)
        {
            // Standard 2D rotation: (1, 0) turned by 90 degrees gives about (0, 1), with
            // floating-point error leaving a tiny x.
            var radians = degrees * Math.PI / 180.0;
            return new Point(x * Math.Cos(radians) - y * Math.Sin(radians), x * Math.Sin(radians) + y * Math.Cos(radians));
        }

        /// <summary>
        /// VisualTreeHelper throws for anything other than Visual or Visual3D, so content elements
        /// go straight to their logical parent.
        /// </summary>
        private static DependencyObject GetParent(DependencyObject current) =>
            current is Visual or System.Windows.Media.Media3D.Visual3D
                ? VisualTreeHelper.GetParent(current) ?? LogicalTreeHelper.GetParent(current)
                : LogicalTreeHelper.GetParent(current);
    }
}
