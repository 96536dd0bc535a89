/*
 * Smooths a stream of detected face rectangles into a steady framing guide. Push and Pop keep a
 * short sliding window. The averaged Rectangle drives the Portrait crop and the positioning
 * Message. Each Push or Pop also advances a steadiness clock, which is held back by jitter or a
 * pending guidance message, so IsSteady becomes true only after the face has stayed still long
 * enough.
 */
namespace CyvaTro.Photograph.Face.Models {
  using System;
  using System.Collections.Generic;
  using System.Drawing;
  using System.Linq;
  using Extensions;

  public class FaceQueue : List<Rectangle> {
    private readonly float _aspectRatio;
    private readonly Size _imageSize;
    private const int NumberRectangles = 5;
    private DateTime? _steadyTime;

    public List<Rectangle> Eyes { get; set; } = [];

    /// <summary>
    /// Compared with SteadyCount, which counts tenths of a second, so 20 means two seconds.
    /// </summary>
    public int SteadyTicks { get; set; } = 20;

    public FaceQueue(float aspectRatio, Size imageSize) {
      _aspectRatio = aspectRatio;
      _imageSize = imageSize;
    }

    public void Push(Rectangle rectangle) {
      // Trimming happens before the add, so the window holds at most six: with six entries, one is
      // removed and the new one brings it back to six.
      while (Count > NumberRectangles) {
        RemoveAt(0);
      }

      Add(rectangle);

      UpdateSteadyCount();
    }

    public void Pop() {
      if (Count > 0) RemoveAt(0);

      UpdateSteadyCount();
    }

    public bool Found { get; set; }

    public int? SteadyCount {
      get {
        // A null start gives null; 2.5 seconds since the start gives 25.
        var steadyTime = (DateTime.Now - _steadyTime)?.TotalSeconds;

        var result = steadyTime * 10;

        return (int?) result;
      }
    }

    public void ClearAll() {
      Clear();
      _steadyTime = null;
    }

    public Rectangle Rectangle {
      get {
        if (Count == 0) return Rectangle.Empty;

        var x = (int) this.Average(a => a.X);
        var y = (int) this.Average(a => a.Y);
        var width = (int) this.Average(a => a.Width);
        var height = (int) this.Average(a => a.Height);

        return new Rectangle(x, y, width, height);
      }
    }

    public Rectangle Portrait {
      get {
        var face = Rectangle;

        // The face is padded by 20% of its height above and below. A face at Y 100 with height 100
        // gives top 80 and height 140; with aspect 0.75 the width is 105, centred on the face's
        // Center() X.
        var headTop = (double) face.Y - face.Height * 0.2;

        var headHeight = (double) face.Y + face.Height + face.Height * 0.2 - headTop;

        var headWidth = headHeight * _aspectRatio;

        return new Rectangle {X = (int) (face.Center().X - headWidth / 2), Y = (int) headTop, Width = (int) headWidth, Height = (int) headHeight};
      }
    }

    public bool IsSteady => SteadyCount >= SteadyTicks;

    private void UpdateSteadyCount() {
      var standardDeviation = StandardDeviation;

      // Moving the start forward by the penalty shortens the measured steady time. Clamping to now
      // means a penalty can at most restart the count, never push it into the future.
      if (!_steadyTime.HasValue) _steadyTime = DateTime.Now;

      _steadyTime = _steadyTime!.Value.AddMilliseconds(TimePenalty);

      if (_steadyTime > DateTime.Now) _steadyTime = DateTime.Now;
    }

    private int TimePenalty {
      get {
        // Message is empty with no face and null when placement is fine, so only real guidance
        // text costs 300 ms. A null deviation fails every comparison and also costs 300; a
        // deviation of 75 costs 100.
        if (!string.IsNullOrEmpty(Message)) return 300;

        var s = StandardDeviation;

        if (s < 50) return 0;

        if (s < 100) return 100;

        if (s < 150) return 200;

        return 300;
      }
    }

    public double? StandardDeviation {
      get {
        if (Count == 0) return null;

        // Sums the standard deviations of X, Y, Width and Height into one jitter figure.
        return this.Select(rect => rect.X).StandardDeviation() + this.Select(rect => rect.Y).StandardDeviation() + this.Select(rect => rect.Width).StandardDeviation() +
               this.Select(rect => rect.Height).StandardDeviation();
      }
    }

    public int? FaceWidth {
      get {
        return Rectangle.Width;
      }
    }

    public int? EyeDistance {
      get {
        if (Eyes.Count != 2) return null;

        var leftEye = Eyes[0];
        var rightEye = Eyes[1];

        // Only the horizontal gap between the eyes' left edges counts, and the absolute value
        // makes eye order irrelevant.
        var eyeDistance = leftEye.Left - rightEye.Left;

        return Math.Abs(eyeDistance);
      }
    }

    public string Diagnostic => $"{StandardDeviation:N1}";

    public string Message {
      get {
        // Checks run in order and the first match wins: face width judges distance, then the
        // Portrait crop is tested against the image's left, right, top and bottom edges.
        if (FaceWidth == 0) return string.Empty;

        if (FaceWidth < 60) return "Too Far";

        if (FaceWidth > 600) return "Too Close";

        if (Portrait.X < 0) return "Move Left";

        if (Portrait.Right > _imageSize.Width) return "Move Right";

        if (Portrait.Y < 0) return "Move Down";

        if (Portrait.Bottom > _imageSize.Height) return "Move Up";

        return null;
      }
    }
  }
}
