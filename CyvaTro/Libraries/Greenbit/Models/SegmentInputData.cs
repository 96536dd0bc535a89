using System.Collections.Generic;
using CyvaTro.Libraries.Greenbit.Enums;

namespace CyvaTro.Libraries.Greenbit.Models
{
    /// <summary>
    /// Describes the input data dedicated for the used segmentation engine          
    /// </summary>
    public class SegmentInputData
    {
        protected byte[] Frame;           // [in] Fingerprint image...
        protected uint SizeX;
        protected uint SizeY;                        // ...and its dimensions                              
        protected uint Type;                        // Segmentation type identifier
        protected uint Option;                        // Segmentation options                           
        protected uint SegSizeX;
        protected uint SegSizeY;                        // Processing options (dimension)
        protected List<SegmentImageExternalInfo> ExtInfList; // Segmentation information from DLL2/USER

        /// <summary>
        /// Parameter order differs from field order: externalInfoList comes before
        /// segmentationOption and the segment image size.
        /// </summary>
        public SegmentInputData(byte[] imageFrame, uint imageSizeX, uint imageSizeY, uint imageType, List<SegmentImageExternalInfo> externalInfoList, uint segmentationOption, uint segmentImageSizeX, uint segmentImageSizeY)
        {
            Frame = imageFrame;
            SizeX = imageSizeX;
            SizeY = imageSizeY;
            Type = imageType;
            ExtInfList = externalInfoList;
            Option = segmentationOption;
            SegSizeX = segmentImageSizeX;
            SegSizeY = segmentImageSizeY;
        }

        // ImageData dedicated for the used segmentation library this is
        // extended from the default structure GBFINIMG_FingerprintImageData
        public byte[] ImageFrame { get => Frame; set => Frame = value; }

        /// <summary>
        /// Each property reads and writes its protected field, so a change through either is seen
        /// by both.
        /// </summary>
        public uint ImageSizeX { get => SizeX; set => SizeX = value; }

        public uint ImageSizeY { get => SizeY; set => SizeY = value; }

        public uint ImageType { get => Type; set => Type = value; }
        public List<SegmentImageExternalInfo> ExternalInfoList { get => ExtInfList; set => ExtInfList = value; }

        /// <summary>
        /// To be set to correspond to respective bitwise flags
        /// </summary>
        public uint SegmentationOption { get => Option; set => Option = value; }

        /// <summary>
        /// The segment image size is separate from ImageSizeX and ImageSizeY, which describe the
        /// input frame.
        /// </summary>
        public uint SegmentImageSizeX { get => SegSizeX; set => SegSizeX = value; }

        public uint SegmentImageSizeY { get => SegSizeY; set => SegSizeY = value; }
    }
}
