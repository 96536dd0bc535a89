/*
 * Lets the user place, move, resize, rotate and align rectangular crop regions over a bitmap that
 * is scaled to fit a canvas. It keeps image-pixel bounds in CropRegions in step with display-space
 * copies in CropDisplayRegions. Initialize computes a uniform scale and centring offset, copies
 * each image-space region into a scaled display Bounds, and creates one CropBorder per region,
 * bound two-way to that Bounds. Grip thumbs and borders send WeakReferenceMessenger messages,
 * which the control handles only while loaded: it applies deltas to display regions, and
 * UpdateCropRegion converts them back to pixels and broadcasts an update. Selection lives in each
 * item's IsSelected flag, and UpdateBoundingBox must run after every change, because
 * _selectedRegions and _selectedBounds are caches that only it refreshes.
 */
using System.Windows.Controls;
using System.Collections.Generic;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using CommunityToolkit.Mvvm.Messaging.Messages;
using CyvaTro.UI.Model;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Windows.Input;
using System;
using System.Linq;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Drawing;
using CyvaTro.UI.Messages;
using CyvaTro.UI.Helpers;
using Point = System.Windows.Point;
using Image = System.Windows.Controls.Image;

namespace CyvaTro.UI.Views.UserControls.ImageCrop
{
    /// <summary>
    /// Interaction logic for ImageCropControl.xaml
    /// </summary>
    public partial class ImageCropControl : UserControl
    {
        /// <summary>
        /// Set on a border press and cleared by the first drag message, so mouse-up can tell a
        /// plain click from a drag.
        /// </summary>
        private bool _clickOnly;
        /// <summary>
        /// True only while a left press that began directly on the Image is held; it enables
        /// marquee growth in Canvas_MouseMove.
        /// </summary>
        private bool _isCanvasClick;
        /// <summary>
        /// Cached list of selected display items, rebuilt only by UpdateBoundingBox; the drag,
        /// rotate, align and deselect handlers read it as it stands.
        /// </summary>
        private List<ImageCropItem> _selectedRegions = new();
        /// <summary>
        /// _lastPos and _currentPos are pointer positions relative to this control for marquee
        /// deltas; _origin is the top-left of the fitted image inside the canvas.
        /// </summary>
        private Point _lastPos, _currentPos, _origin;
        /// <summary>
        /// One message instance is reused for every update broadcast.
        /// </summary>
        private static readonly ImageCropUpdatedMessage _updatedMessage = new();
        private double _dx, _dy;
        /// <summary>
        /// Size of the fitted image in canvas units, set by Initialize.
        /// </summary>
        private double _himg, _wimg;
        private Bounds _intersection;
        /// <summary>
        /// Union of all selected display regions, or an empty Bounds when nothing is selected.
        /// </summary>
        private Bounds _selectedBounds;
        /// <summary>
        /// Independent copy of CropRegions taken on each Initialize, which Reset writes back.
        /// </summary>
        private ObservableDictionary<object, Bounds> _initialRegions;
        private readonly Grid? _grid;
        /// <summary>
        /// Found once by template name and reused afterwards.
        /// </summary>
        private Canvas _canvas;

        public ImageCropControl()
        {
            InitializeComponent();
            // Messenger registration waits for Loaded, so handlers are active only while the
            // control is in the visual tree.
            Loaded += ImageCropControl_Loaded;
        }

        private void ImageCropControl_Loaded(
            object sender,
            RoutedEventArgs e)
        {
            // UnregisterAll runs before registering because WeakReferenceMessenger throws when a
            // recipient registers twice for the same message type, which a second Loaded would
            // otherwise cause.
            Unloaded += ImageCropControl_Unloaded;
            WeakReferenceMessenger.Default.UnregisterAll(this);
            WeakReferenceMessenger.Default.Register<CropBorderDraggedMessage>(this,
                CropBorder_Drag);
            WeakReferenceMessenger.Default.Register<CropBorderMouseDownMessage>(this,
                CropBorder_MouseDown);
            WeakReferenceMessenger.Default.Register<CropBorderMouseUpMessage>(this,
                CropBorder_MouseUp);
            WeakReferenceMessenger.Default.Register<CropBorderResizedMessage>(this,
                CropBorder_Resize);
            WeakReferenceMessenger.Default.Register<CropBorderRotatedMessage>(this,
                CropBorder_Rotated);
        }

        private void ImageCropControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // Detaching here pairs with the attach in Loaded, so repeated load and unload cycles
            // never stack handlers.
            Unloaded -= ImageCropControl_Unloaded;
            WeakReferenceMessenger.Default.UnregisterAll(this);
        }

        /// <summary>
        /// Rebuilds all display state from SourceImage and CropRegions; it returns early until an
        /// image is set and the canvas has a non-zero size.
        /// </summary>
        private void Initialize()
        {
            if (SourceImage is null)
            {
                return;
            }

            // ApplyTemplate ensures the template is applied before GetTemplateChild looks up the
            // canvas.
            ApplyTemplate();
            if (_canvas is null)
            {
                _canvas = GetTemplateChild("canvas") as Canvas;
            }

            // Don't do anything unless the canvas is active
            if (_canvas is null || _canvas.ActualWidth <= 0 || _canvas.ActualHeight <= 0)
            {
                return;
            }

            // Fits the image to the canvas height first, then to the width if it would overflow.
            // Example: a 4000x3000 image on an 800x500 canvas gives _wimg 666.7 and _himg 500,
            // Scale 0.1667 and origin (66.7, 0); on a 500x500 canvas it gives _wimg 500, _himg 375
            // and origin (0, 62.5).
            var ar = (double)SourceImage.PixelWidth / SourceImage.PixelHeight;
            var w = _canvas.ActualWidth;
            var h = _canvas.ActualHeight;
            _wimg = h * ar;
            // crop to fit display area
            if (_wimg > w)
            {
                _wimg = w;
                _himg = w / ar;
            }
            else
            {
                _himg = h;
            }
            Scale = _wimg / SourceImage.PixelWidth;
            _origin = new((w - _wimg) / 2, (h - _himg) / 2);

            // ImageDisplayRegion is changed in place rather than replaced, so everything holding
            // that Bounds sees the new values.
            ImageDisplayRegion.X = _origin.X;
            ImageDisplayRegion.Y = _origin.Y;
            ImageDisplayRegion.Width = _wimg;
            ImageDisplayRegion.Height = _himg;

            // Transform cropped to uniform scale and offset
            CropDisplayRegions.Clear();
            // The snapshot is built from new Bounds objects, including Rotation, so later edits to
            // CropRegions entries leave it unchanged.
            _initialRegions = new ObservableDictionary<object, Bounds>();
            foreach (var pair in CropRegions)
            {
                _initialRegions.Add(pair.Key, new Bounds(
                    pair.Value.X,
                    pair.Value.Y,
                    pair.Value.Width,
                    pair.Value.Height,
                    pair.Value.MaxWidth,
                    pair.Value.MaxHeight)
                {
                    Rotation = pair.Value.Rotation
                });
                // A region at (0,0) counts as unplaced and is centred on the image; _wimg / Scale
                // is the pixel width. Example: width 4000 px, region 1000 px, Scale 0.1667 gives x
                // = origin.X + 3000 * 0.1667 / 2 = origin.X + 250.
                var centered = pair.Value.X == 0 && pair.Value.Y == 0;
                var x = centered ? _origin.X + ((_wimg / Scale) - pair.Value.Width) * Scale / 2 : _origin.X + pair.Value.X * Scale;
                var y = centered ? _origin.Y + ((_himg / Scale) - pair.Value.Height) * Scale / 2 : _origin.Y + pair.Value.Y * Scale;
                var item = new ImageCropItem(
                    pair.Key,
                    new Bounds(
                        x,
                        y,
                        pair.Value.Width * Scale,
                        pair.Value.Height * Scale,
                        pair.Value.MaxWidth * Scale,
                        pair.Value.MaxHeight * Scale)
                    );
                CropDisplayRegions.Add(pair.Key, item);
            }

            // Delete any created cropboxes from canvas before adding again
            _canvas.Children.RemoveRange(3, _canvas.Children.Count - 3);
            foreach (var pair in CropDisplayRegions)
            {
                // The border's DataContext is the ImageCropItem, which the MoveGrip and ResizeGrip
                // inside it read to find the key and the region.
                var cropBorder = new CropBorder
                {
                    DataContext = pair.Value,
                    SnapsToDevicePixels = true,
                    UseLayoutRounding = true
                };
                // Two-way bindings let the border's position, size and rotation and the display
                // Bounds update each other.
                cropBorder.SetBinding(Canvas.LeftProperty, new Binding("X")
                {
                    Source = pair.Value.Region,
                    Mode = BindingMode.TwoWay
                });
                cropBorder.SetBinding(Canvas.TopProperty, new Binding("Y")
                {
                    Source = pair.Value.Region,
                    Mode = BindingMode.TwoWay
                });
                cropBorder.SetBinding(WidthProperty, new Binding("Width")
                {
                    Source = pair.Value.Region,
                    Mode = BindingMode.TwoWay
                });
                cropBorder.SetBinding(HeightProperty, new Binding("Height")
                {
                    Source = pair.Value.Region,
                    Mode = BindingMode.TwoWay
                });
                cropBorder.SetBinding(CropBorder.RotationProperty, new Binding("Rotation")
                {
                    Source = pair.Value.Region,
                    Mode = BindingMode.TwoWay
                });
                _canvas.Children.Add(cropBorder);
            }
        }

        /// <summary>
        /// Image-pixel bounds per caller-chosen key. Assigning a new dictionary runs Initialize,
        /// but adding to or editing the existing dictionary does not.
        /// </summary>
        public ObservableDictionary<object, Bounds> CropRegions
        {
            get => (ObservableDictionary<object, Bounds>)GetValue(CropRegionsProperty);
            set => SetValue(CropRegionsProperty, value);
        }

        public static readonly DependencyProperty CropRegionsProperty =
            DependencyProperty.Register("CropRegions", typeof(ObservableDictionary<object, Bounds>),
                typeof(ImageCropControl), new(new ObservableDictionary<object, Bounds>(), CollectionChanged));


        /// <summary>
        /// If the crop regions property has changed we need to update the display
        /// </summary>
        private static void CollectionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Runs only when the property value itself is replaced.
            if (d is ImageCropControl imageCrop)
            {
                imageCrop.Initialize();
            }

        }

        /// <summary>
        /// Display-space items under the same keys as CropRegions; Initialize clears and refills
        /// them.
        /// </summary>
        public ObservableDictionary<object, ImageCropItem> CropDisplayRegions
        {
            get => (ObservableDictionary<object, ImageCropItem>)GetValue(CropDisplayRegionsProperty);
            set => SetValue(CropDisplayRegionsProperty, value);
        }

        public static readonly DependencyProperty CropDisplayRegionsProperty =
            DependencyProperty.Register("CropDisplayRegions", typeof(ObservableDictionary<object, ImageCropItem>),
                typeof(ImageCropControl), new(new ObservableDictionary<object, ImageCropItem>()));

        /// <summary>
        /// Key of the region most recently pressed; mouse-up looks it up again and does nothing if
        /// the key is gone.
        /// </summary>
        public object ActiveRegion
        {
            get => GetValue(ActiveRegionProperty);
            set => SetValue(ActiveRegionProperty, value);
        }

        public static readonly DependencyProperty ActiveRegionProperty =
            DependencyProperty.Register("ActiveRegion", typeof(object),
                typeof(ImageCropControl), new PropertyMetadata(null));

        /// <summary>
        /// Fitted image rectangle in canvas units; drag limits and pixel conversions are measured
        /// from it.
        /// </summary>
        public Bounds ImageDisplayRegion
        {
            get => (Bounds)GetValue(ImageDisplayRegionProperty);
            set => SetValue(ImageDisplayRegionProperty, value);
        }

        public static readonly DependencyProperty ImageDisplayRegionProperty =
            DependencyProperty.Register("ImageDisplayRegion", typeof(Bounds),
                typeof(ImageCropControl), new(new Bounds()));



        /// <summary>
        /// Rubber-band rectangle: zero-sized at the press point, grown by mouse moves and reset to
        /// an empty Bounds on release.
        /// </summary>
        public Bounds MarqueeDisplayRegion
        {
            get => (Bounds)GetValue(MarqueeDisplayRegionProperty);
            set => SetValue(MarqueeDisplayRegionProperty, value);
        }

        public static readonly DependencyProperty MarqueeDisplayRegionProperty =
            DependencyProperty.Register("MarqueeDisplayRegion", typeof(Bounds),
                typeof(ImageCropControl), new(new Bounds()));

        /// <summary>
        /// Setting it does not rebuild the display by itself; Initialize is reached on size change,
        /// source update, CropRegions replacement and reset.
        /// </summary>
        public BitmapSource SourceImage
        {
            get => (BitmapSource)GetValue(SourceImageProperty);
            set => SetValue(SourceImageProperty, value);
        }

        public static readonly DependencyProperty SourceImageProperty =
            DependencyProperty.Register("SourceImage", typeof(BitmapSource),
                typeof(ImageCropControl), new PropertyMetadata(null));

        /// <summary>
        /// Holds the selection union only when two or more regions are selected, otherwise an empty
        /// Bounds.
        /// </summary>
        public Bounds GroupRegion
        {
            get => (Bounds)GetValue(GroupRegionProperty);
            set => SetValue(GroupRegionProperty, value);
        }

        public static readonly DependencyProperty GroupRegionProperty =
            DependencyProperty.Register("GroupRegion", typeof(Bounds),
                typeof(ImageCropControl), new(new Bounds()));

        /// <summary>
        /// Display units per image pixel, written by Initialize and used to convert both ways.
        /// </summary>
        public double Scale
        {
            get => (double)GetValue(ScaleProperty);
            set => SetValue(ScaleProperty, value);
        }

        public static readonly DependencyProperty ScaleProperty =
            DependencyProperty.Register("Scale", typeof(double),
                typeof(ImageCropControl), new(1.0));

        public bool ShowList
        {
            get => (bool)GetValue(ShowListProperty);
            set => SetValue(ShowListProperty, value);
        }

        public static readonly DependencyProperty ShowListProperty =
            DependencyProperty.Register("ShowList", typeof(bool),
                typeof(ImageCropControl), new(true));

        /// <summary>
        /// With zero or one region selected, a press replaces the selection. With several selected,
        /// the pressed region joins the group so the whole group can then be dragged together.
        /// </summary>
        private void CropBorder_MouseDown(object recipient, CropBorderMouseDownMessage message)
        {
            ActiveRegion = message.Key;
            if (_selectedRegions.Count <= 1)
            {
                DeselectRegions();
            }
            CropDisplayRegions[message.Key].IsSelected = true;
            _clickOnly = true;
            UpdateBoundingBox();
        }


        /// <summary>
        /// A press released without any drag clears the selection. After a drag _clickOnly is
        /// false, so the assignment below leaves the active region selected.
        /// </summary>
        private void CropBorder_MouseUp(object recipient, CropBorderMouseUpMessage message)
        {
            if (_clickOnly)
            {
                DeselectRegions();
                return;
            }
            if (!CropDisplayRegions.ContainsKey(ActiveRegion))
            {
                return;
            }
            CropDisplayRegions[ActiveRegion].IsSelected = !CropDisplayRegions[ActiveRegion].IsSelected || !_clickOnly;
            UpdateBoundingBox();
        }

        /// <summary>
        /// With exactly one selection the message's own region is checked, otherwise the group
        /// bounds. The whole move is refused if any edge would leave ImageDisplayRegion. Example:
        /// image right edge at 733.3, target X 700, width 30, DeltaX 5 gives 735 &gt; 733.3, so
        /// nothing moves.
        /// </summary>
        private void CropBorder_Drag(object recipient, CropBorderDraggedMessage message)
        {
            _clickOnly = false;
            var target = _selectedRegions.Count == 1 ? CropDisplayRegions[message.Key].Region : _selectedBounds;

            // Don't let items leave display area
            if (ImageDisplayRegion.X + ImageDisplayRegion.Width < target.X + target.Width + message.DeltaX
                || ImageDisplayRegion.Y + ImageDisplayRegion.Height < target.Y + target.Height + message.DeltaY
                || ImageDisplayRegion.X > target.X + message.DeltaX
                || ImageDisplayRegion.Y > target.Y + message.DeltaY)
            {
                return;
            }
            foreach (var item in _selectedRegions)
            {
                // Update crop box display
                item.Region.X += message.DeltaX;
                item.Region.Y += message.DeltaY;
                UpdateCropRegion(item.Key);
            }
            UpdateBoundingBox();
        }

        /// <summary>
        /// The grip has already resized the display region, so only the conversion to pixels
        /// remains.
        /// </summary>
        private void CropBorder_Resize(object recipient, CropBorderResizedMessage message)
        {
            UpdateCropRegion(message.Key);
        }

        /// <summary>
        /// Rotation applies only when at most one region is selected; a group press leaves it
        /// unchanged.
        /// </summary>
        private void CropBorder_Rotated(object recipient, CropBorderRotatedMessage message)
        {
            if (_selectedRegions.Count > 1)
            {
                return;
            }
            foreach (var item in _selectedRegions)
            {
                item.Region.Rotation += message.Rotation;
                UpdateCropRegion(item.Key);
            }
        }

        /// <summary>
        /// A preview event, so it runs before child handlers. Only presses landing directly on the
        /// Image start a marquee and clear the selection; presses on borders do not.
        /// </summary>
        private void Canvas_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (Mouse.DirectlyOver is Image)
            {
                _isCanvasClick = true;
                _currentPos = e.GetPosition(this);
                MarqueeDisplayRegion = new Bounds(_currentPos.X, _currentPos.Y, 0, 0);
                DeselectRegions();
            }
        }

        private void Canvas_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            _isCanvasClick = false;
            MarqueeDisplayRegion = new Bounds();
        }

        /// <summary>
        /// Grows the marquee by the pointer delta since the last move, clamped at zero so it never
        /// flips. Example: start (100,100), move to (130,90) gives width 30 and height 0. Selection
        /// is then replaced by exactly the regions that intersect it.
        /// </summary>
        private void Canvas_MouseMove(object sender, MouseEventArgs e)
        {
            if (_isCanvasClick)
            {
                _lastPos = _currentPos;
                _currentPos = e.GetPosition(this);
                _dx = _currentPos.X - _lastPos.X;
                _dy = _currentPos.Y - _lastPos.Y;

                MarqueeDisplayRegion.Width = Math.Max(MarqueeDisplayRegion.Width + _dx, 0);
                MarqueeDisplayRegion.Height = Math.Max(MarqueeDisplayRegion.Height + _dy, 0);
                foreach (var pair in CropDisplayRegions)
                {
                    pair.Value.IsSelected = MarqueeDisplayRegion.IntersectsWith(pair.Value.Region);
                }
                UpdateBoundingBox();
            }
        }

        /// <summary>
        /// Acts only when the sender is a CropBorder that is not capturing the mouse, and then
        /// refreshes the selection caches.
        /// </summary>
        private void Canvas_MouseLeave(object sender, MouseEventArgs e)
        {
            if (sender is CropBorder cropBorder && !cropBorder.IsMouseCaptured)
            {
                e.Handled = true;
                UpdateBoundingBox();
            }
        }

        private void Zoom_In_Button_Click(object sender, RoutedEventArgs e)
        {
        }

        private void Zoom_Out_Button_Click(object sender, RoutedEventArgs e)
        {
        }
        /// <summary>
        /// Copies the snapshot values back into the existing CropRegions Bounds. Every snapshot key
        /// must still be in CropRegions or the indexer throws. Initialize then rebuilds the display
        /// and takes a fresh snapshot.
        /// </summary>
        private void Reset_Button_Click(object sender, RoutedEventArgs e)
        {
            foreach (var pair in _initialRegions)
            {
                var bounds = CropRegions[pair.Key];
                bounds.X = pair.Value.X;
                bounds.Y = pair.Value.Y;
                bounds.Width = pair.Value.Width;
                bounds.Height = pair.Value.Height;
                bounds.Rotation = pair.Value.Rotation;
            }
            Initialize();
        }

        /// <summary>
        /// Centres each selected region vertically on the group's middle. Example: group Y 100,
        /// height 200 gives cy 200, so a 50-high region gets Y 175.
        /// </summary>
        private void V_Align_Button_Click(object sender, RoutedEventArgs e)
        {
            var cy = _selectedBounds.Y + _selectedBounds.Height / 2;
            foreach (var item in _selectedRegions)
            {
                item.Region.Y = cy - item.Region.Height / 2;
            }
            UpdateBoundingBox();
        }

        /// <summary>
        /// Horizontal counterpart of the vertical align: each selected region is centred on the
        /// group's middle X.
        /// </summary>
        private void H_Align_Button_Click(object sender, RoutedEventArgs e)
        {
            var cx = _selectedBounds.X + _selectedBounds.Width / 2;
            foreach (var item in _selectedRegions)
            {
                item.Region.X = cx - item.Region.Width / 2;
            }
            UpdateBoundingBox();
        }

        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            Initialize();
        }

        private void Image_SourceUpdated(object sender, DataTransferEventArgs e)
        {
            Initialize();
        }

        /// <summary>
        /// Converts one display region to image pixels. X and Y come from its overlap with the
        /// image, so a region hanging past the left or top edge maps to pixel 0. Size is the full
        /// display size divided by Scale. Example: origin X 66.7, Scale 0.1667, display X 150 gives
        /// about 500 px.
        /// </summary>
        private void UpdateCropRegion(object key)
        {
            _intersection = ImageDisplayRegion.Intersect(CropDisplayRegions[key].Region);
            CropRegions[key].X = (_intersection.X - ImageDisplayRegion.X) / Scale;
            CropRegions[key].Y = (_intersection.Y - ImageDisplayRegion.Y) / Scale;
            CropRegions[key].Width = CropDisplayRegions[key].Region.Width / Scale;
            CropRegions[key].Height = CropDisplayRegions[key].Region.Height / Scale;
            CropRegions[key].Rotation = CropDisplayRegions[key].Region.Rotation;
            WeakReferenceMessenger.Default.Send(_updatedMessage);
        }

        /// <summary>
        /// Rebuilds the selection cache and its union from each region's edges. Example:
        /// (10,10,20,20) and (50,40,10,10) give left 10, top 10, right 60, bottom 50, so the union
        /// is (10,10,50,40).
        /// </summary>
        private void UpdateBoundingBox()
        {
            _selectedRegions = CropDisplayRegions.Values.Where(x => x.IsSelected).ToList();
            _selectedBounds = _selectedRegions.Any()
                ? new Bounds(
                    _selectedRegions.Min(i => i.Region.Left),
                    _selectedRegions.Min(i => i.Region.Top),
                    _selectedRegions.Max(i => i.Region.Right) - _selectedRegions.Min(i => i.Region.Left),
                    _selectedRegions.Max(i => i.Region.Bottom) - _selectedRegions.Min(i => i.Region.Top)
                )
                : new Bounds();
            GroupRegion = _selectedRegions.Count > 1 ? _selectedBounds : new Bounds();

        }

        /// <summary>
        /// Clears only the items in the cached list, so any region selected since the last
        /// UpdateBoundingBox stays selected.
        /// </summary>
        private void DeselectRegions()
        {
            foreach (var item in _selectedRegions)
            {
                item.IsSelected = false;
            }

            UpdateBoundingBox();
        }
    }

    /// <summary>
    /// Observable pairing of a region key, its display-space Bounds and a selection flag; each
    /// setter raises change notification through SetProperty.
    /// </summary>
    public class ImageCropItem : ObservableObject
    {
        public ImageCropItem()
        {
        }

        /// <summary>
        /// isActive sets the starting value of IsSelected.
        /// </summary>
        public ImageCropItem(object key, Bounds region, bool isActive = false)
        {
            Key = key;
            Region = region;
            IsSelected = isActive;
        }

        private object _key;
        public object Key
        {
            get => _key;
            set => SetProperty(ref _key, value);
        }

        private Bounds _region;
        public Bounds Region
        {
            get => _region;
            set => SetProperty(ref _region, value);
        }

        private bool _isSelected;
        public bool IsSelected
        {
            get => _isSelected;
            set => SetProperty(ref _isSelected, value);
        }

    }

    /// <summary>
    /// Thumb that turns a drag on a border into a CropBorderDraggedMessage for the region in its
    /// DataContext.
    /// </summary>
    public class MoveGrip : Thumb
    {
        /// <summary>
        /// Shared by all grips and overwritten before each send; WeakReferenceMessenger delivers
        /// synchronously, so handlers read it before the next drag event.
        /// </summary>
        private static readonly CropBorderDraggedMessage Message = new();
        public MoveGrip()
        {
            DragDelta += MoveGrip_DragDelta;
        }

        private void MoveGrip_DragDelta(object sender, DragDeltaEventArgs e)
        {
            if (DataContext is ImageCropItem item)
            {
                // The raw drag delta is passed through RotateVector with the region's rotation
                // before being sent as DeltaX and DeltaY.
                var change = e.HorizontalChange.RotateVector(e.VerticalChange, item.Region.Rotation);
                Message.Key = item.Key;
                Message.DeltaX = change.X;
                Message.DeltaY = change.Y;
                WeakReferenceMessenger.Default.Send(Message);
            }
            // Marked handled even when there is no item, so the drag does not bubble to parent
            // thumbs.
            e.Handled = true;
        }
    }

    /// <summary>
    /// Edge or corner resize thumb chosen by Alignment; a corner applies both of its edge moves.
    /// MiddleCenter, the default, and any other value change nothing but still send the resize
    /// message.
    /// </summary>
    public class ResizeGrip : Thumb
    {
        private static readonly CropBorderResizedMessage _resizedMessage = new();

        public ResizeGrip()
        {
            DragDelta += ResizeGrip_DragDelta;
        }

        public ContentAlignment Alignment
        {
            get => (ContentAlignment)GetValue(AlignmentProperty);
            set => SetValue(AlignmentProperty, value);
        }

        public static readonly DependencyProperty AlignmentProperty =
            DependencyProperty.Register("Alignment", typeof(ContentAlignment),
                typeof(ResizeGrip), new(ContentAlignment.MiddleCenter));



        /// <summary>
        /// Scratch values used by the edge moves, so each check and assignment uses the same
        /// computed size.
        /// </summary>
        double _newWidth;
        double _newHeight;


        private void ResizeGrip_DragDelta(object sender, DragDeltaEventArgs e)
        {
            if (DataContext is ImageCropItem item)
            {
                switch (Alignment)
                {
                    case ContentAlignment.TopCenter:
                        MoveTop(item, e);
                        break;
                    case ContentAlignment.BottomCenter:
                        MoveBottom(item, e);
                        break;
                    case ContentAlignment.MiddleLeft:
                        MoveLeft(item, e);
                        break;
                    case ContentAlignment.MiddleRight:
                        MoveRight(item, e);
                        break;
                    case ContentAlignment.TopLeft:
                        MoveTop(item, e);
                        MoveLeft(item, e);
                        break;
                    case ContentAlignment.TopRight:
                        MoveTop(item, e);
                        MoveRight(item, e);
                        break;
                    case ContentAlignment.BottomLeft:
                        MoveBottom(item, e);
                        MoveLeft(item, e);
                        break;
                    case ContentAlignment.BottomRight:
                        MoveBottom(item, e);
                        MoveRight(item, e);
                        break;
                }

                _resizedMessage.Key = item.Key;
                WeakReferenceMessenger.Default.Send(_resizedMessage);
            }
            e.Handled = true;
        }

        /// <summary>
        /// Moves the top edge and keeps the bottom fixed: height shrinks by the change and Y shifts
        /// by it. Example: Y 50, height 100, drag down 10 gives Y 60, height 90. A result outside
        /// MinHeight to MaxHeight drops the whole step.
        /// </summary>
        private void MoveTop(ImageCropItem item, DragDeltaEventArgs e)
        {
            _newHeight = item.Region.Height - e.VerticalChange;
            if (_newHeight < item.Region.MinHeight || _newHeight > item.Region.MaxHeight)
            {
                return;
            }
            item.Region.Height = _newHeight;
            item.Region.Y += e.VerticalChange;

        }

        /// <summary>
        /// Bottom edge: only the height changes, within the same Min and Max limits.
        /// </summary>
        private void MoveBottom(ImageCropItem item, DragDeltaEventArgs e)
        {
            _newHeight = item.Region.Height + e.VerticalChange;
            if (_newHeight < item.Region.MinHeight || _newHeight > item.Region.MaxHeight)
            {
                return;
            }
            item.Region.Height = _newHeight;
        }

        /// <summary>
        /// Left-edge counterpart of MoveTop: width shrinks by the change and X shifts by it, within
        /// MinWidth and MaxWidth.
        /// </summary>
        private void MoveLeft(ImageCropItem item, DragDeltaEventArgs e)
        {
            _newWidth = item.Region.Width - e.HorizontalChange;
            if (_newWidth < item.Region.MinWidth || _newWidth > item.Region.MaxWidth)
            {
                return;
            }
            item.Region.Width = _newWidth;
            item.Region.X += e.HorizontalChange;
        }

        /// <summary>
        /// Right edge: only the width changes, within the same limits.
        /// </summary>
        private void MoveRight(ImageCropItem item, DragDeltaEventArgs e)
        {
            _newWidth = item.Region.Width + e.HorizontalChange;
            if (_newWidth < item.Region.MinWidth || _newWidth > item.Region.MaxWidth)
            {
                return;
            }
            item.Region.Width = _newWidth;
        }
    }
}
