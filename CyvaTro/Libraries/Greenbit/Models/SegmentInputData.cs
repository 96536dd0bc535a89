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

        public SegmentInputData(byte[] Img, uint SX, uint SY, uint T, List<SegmentImageExternalInfo> EIList, uint SO, uint SSX, uint SSY)
        {
            Frame = Img;
            SizeX = SX;
            SizeY = SY;
            Type = T;
            ExtInfList = EIList;
            Option = SO;
            SegSizeX = SSX;
            SegSizeY = SSY;
        }

        // ImageData dedicated for the used segmentation library this is
        // extended from the default structure GBFINIMG_FingerprintImageData
        public byte[] ImageFrame { get => Frame; set => Frame = value; }

        public uint ImageSizeX { get => SizeX; set => SizeX = value; }

        public uint ImageSizeY { get => SizeY; set => SizeY = value; }

        public uint ImageType { get => Type; set => Type = value; }
        public List<SegmentImageExternalInfo> ExternalInfoList { get => ExtInfList; set => ExtInfList = value; }

        /// <summary>
        /// To be set to correspond to respective bitwise flags
        /// </summary>
        public uint SegmentationOption { get => Option; set => Option = value; }

        public uint SegmentImageSizeX { get => SegSizeX; set => SegSizeX = value; }

        public uint SegmentImageSizeY { get => SegSizeY; set => SegSizeY = value; }
    }
}
