/*
 * Locates a face with an OpenCV DNN detection model through Emgu and widens it into a portrait box
 * shaped like the configured snapshot. Detect converts the bitmap to a BGR image and runs the
 * model. It keeps detections that lie fully inside the image and passes the first of them to
 * Portrait.
 */
using Emgu.CV;
using Emgu.CV.CvEnum;
using Emgu.CV.Cuda;
using Emgu.CV.Dnn;
using Emgu.CV.Models;
using Emgu.CV.Structure;
using CyvaTro.Photograph.Extensions;
using CyvaTro.Photograph.Face.Abstract;
using CyvaTro.Photograph.Models;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Drawing;
using Point = System.Drawing.Point;
using Rectangle = System.Drawing.Rectangle;

namespace CyvaTro.Photograph.Face.Emgu.Services;

/// <summary>
/// NonShared makes MEF create a new instance per import, so each consumer loads its own model.
/// </summary>
[Export(typeof(IDetectFace))]
[PartCreationPolicy(CreationPolicy.NonShared)]
public class DetectFace : IDetectFace
{
    private readonly CameraSettings _cameraSettings;
    private readonly DetectionModel _faceDetectionModel;
    [ImportingConstructor]
    public DetectFace(CameraSettings cameraSettings)
    {
        _cameraSettings = cameraSettings;
        // The relative paths resolve against the process working directory. The settings below fix
        // preprocessing: a 300x300 input, per-channel mean subtraction, scale 1, no red/blue swap
        // and no cropping.
        _faceDetectionModel = new DetectionModel("Data\\res10_300x300_ssd_iter_140000.caffemodel", "Data\\deploy.prototxt");
        _faceDetectionModel.SetInputMean(new MCvScalar(104, 177, 123));
        _faceDetectionModel.SetInputSize(new Size(300, 300));
        _faceDetectionModel.SetInputSwapRB(false);
        _faceDetectionModel.SetInputScale(1);
        _faceDetectionModel.SetInputCrop(false);
        // The CUDA backend and target are selected only when Emgu reports CUDA support.
        if (CudaInvoke.HasCuda)
        {
            _faceDetectionModel.SetPreferableBackend(Backend.Cuda);
            _faceDetectionModel.SetPreferableTarget(Target.Cuda);
        }
    }

    public Rectangle? Detect(Bitmap bitmap)
    {
        using var image = bitmap.ToImage<Bgr, byte>();
        List<DetectedObject> faces = new List<DetectedObject>();
        List<DetectedObject> outsideFaces = new List<DetectedObject>();
        using InputArray iaImage = image.GetInputArray();

        var detectionResults = _faceDetectionModel.Detect(image);
        Rectangle faceRegion;

        Rectangle imageRegion = new Rectangle(Point.Empty, iaImage.GetSize());

        foreach (var face in detectionResults)
        {
            // Detections that extend past any image edge are not used for the result.
            if (imageRegion.Contains(face.Region))
            {
                faces.Add(face);
            }
            else
            {
                outsideFaces.Add(face);
            }
        }
        // With no inside detection, the empty rectangle becomes a Portrait of zero width and
        // height.
        faceRegion = faces.Count > 0 ? faces[0].Region : Rectangle.Empty;

        return Portrait(faceRegion);
    }

    /// <summary>
    /// Pads 30% of the face height above and below, then derives the width from the snapshot ratio.
    /// Example: Y 100 and height 100 give top 70, height 160, ratio 0.75 and width 120, so X is
    /// Center().X − 60.
    /// </summary>
    public Rectangle Portrait(Rectangle rectangle)
    {
        var top = rectangle.Y - rectangle.Height * 0.3;
        var bottom = rectangle.Y + rectangle.Height + (rectangle.Height * 0.3);
        var diff = bottom - top;



        var width = diff * (_cameraSettings.PhotoSnapshotSize.Width / (float)_cameraSettings.PhotoSnapshotSize.Height);


        return new Rectangle()
        {
            X = (int)(rectangle.Center().X - width / 2),
            Y = (int)top,
            Width = (int)width,
            Height = (int)diff
        };
    }

    public string Analyze(Bitmap bitmap)
    {
      return null;
    }
}
