/*
 * Gives the scanner base a display surface. SetUpViewWindow must run first to store the WPF
 * Decorator. SetUpDecorator then puts a WinForms PictureBox inside a WindowsFormsHost and
 * subscribes to resizes. Subclasses read the host's size and window handle from it. Dispose
 * removes the resize handler.
 */
using System.Windows.Controls;
using System.Windows.Forms.Integration;
using Size = System.Drawing.Size;
namespace CyvaTro.Fingerprint.Abstract
{
    public abstract class FingercyvaTronerWindowHost : FingercyvaTroner, IDisposable
    {
        protected Decorator Decorator { get; set; } = null!;

        /// <summary>
        /// Both casts throw InvalidCastException unless the decorator's child is a
        /// WindowsFormsHost.
        /// </summary>
        protected double Width => ((WindowsFormsHost)Decorator.Child).ActualWidth;
        protected double Height => ((WindowsFormsHost)Decorator.Child).ActualHeight;
        public Image? HostImage => Decorator?.Child as Image;
        public double ScaleX { get; set; } = 1.0;
        public double ScaleY { get; set; } = 1.0;


        public virtual void UpdateSize()
        {
        }

        public virtual void InitializeWindow()
        {
        }

        public void SetUpViewWindow(Decorator decorator)
        {
            Decorator = decorator;
        }

        public virtual void SetUpDecorator()
        {
            Decorator.Child = new WindowsFormsHost { Child = new System.Windows.Forms.PictureBox() };
            Decorator.SizeChanged += Decorator_SizeChanged;
        }

        /// <summary>
        /// UpdateLayout runs first so that the ActualWidth and ActualHeight read by UpdateSize
        /// already show the new size.
        /// </summary>
        private void Decorator_SizeChanged(object sender, System.Windows.SizeChangedEventArgs e)
        {
            Decorator.UpdateLayout();
            UpdateSize();
        }


        /// <summary>
        /// Throws instead of returning a handle when the Decorator is null or its child is not a
        /// WindowsFormsHost.
        /// </summary>
        protected nint HostHwnd => Decorator?.Child is WindowsFormsHost windowsFormsHost ?
            windowsFormsHost.Child.Handle : throw new InvalidCastException("The decorator's child is not a WindowsFormHost");

       public virtual void Dispose()
        {
             Decorator.SizeChanged -= Decorator_SizeChanged;
        }
    }
}
