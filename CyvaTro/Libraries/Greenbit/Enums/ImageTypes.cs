namespace CyvaTro.Libraries.Greenbit.Enums
{
    /// <summary>
    /// Sequential values, not flags: None is zero and the named types run 1 to 20 with no gaps. The
    /// hand cannot be derived from odd or even values. Left is odd and right even for 1 to 10 and
    /// for 19 and 20, but the thenar pair flips this, with 12 right and 13 left. FV2 and FV4 share
    /// the same description but remain distinct values.
    /// </summary>
    public enum ImageTypes
    {
        None = 0,

        /// <summary>
        /// Image is Left Equal Four Fingers composition (using standard hand
        /// placement: the user has to place fingers on the top side of acquisition
        /// box )
        /// </summary>
        NW_GBFINIMG_INPUT_IMAGE_TYPE_LEFT_HAND_4 = 1,
        /// <summary>
        /// Image is Right Equal Four Fingers composition (using standard hand
        /// placement: the user has to place fingers on the top side of acquisition
        /// box )
        /// </summary>
        NW_GBFINIMG_INPUT_IMAGE_TYPE_RIGHT_HAND_4 = 2,
        /// <summary>
        /// Image is Two Thumbs composition
        /// </summary>
        NW_GBFINIMG_INPUT_IMAGE_TYPE_THUMBS_2 = 3,
        /// <summary>
        /// Segmentation done on a single roll fingerprint
        /// </summary>
        NW_GBFINIMG_INPUT_IMAGE_TYPE_SINGLE_FINGER = 4,
        /// <summary>
        /// Image is Left Equal Two Fingers composition
        /// </summary>
        NW_GBFINIMG_INPUT_IMAGE_TYPE_LEFT_HAND_2 = 5,
        /// <summary>
        /// Image is Right Equal Two Fingers composition
        /// </summary>
        NW_GBFINIMG_INPUT_IMAGE_TYPE_RIGHT_HAND_2 = 6,
        /// <summary>
        /// Image is Left Half Palm
        /// </summary>
        NW_GBFINIMG_INPUT_IMAGE_TYPE_LEFT_HAND_HALF_PALM = 7,
        /// <summary>
        /// Image is Right Half Palm
        /// </summary>
        NW_GBFINIMG_INPUT_IMAGE_TYPE_RIGHT_HAND_HALF_PALM = 8,
        /// <summary>
        /// Image is Left Writer Palm
        /// </summary>
        NW_GBFINIMG_INPUT_IMAGE_TYPE_LEFT_HAND_WRITER_PALM = 9,
        /// <summary>
        /// Image is Right Writer Palm
        /// </summary>
        NW_GBFINIMG_INPUT_IMAGE_TYPE_RIGHT_HAND_WRITER_PALM = 10,
        /// <summary>
        /// Image is flat finger composition
        /// </summary>
        NW_GBFINIMG_INPUT_IMAGE_TYPE_SINGLE_FINGER_FLAT = 11,
        /// <summary>
        /// Image is Right Rolled Thenar
        /// </summary>
        NW_GBFINIMG_INPUT_IMAGE_TYPE_RIGHT_HAND_ROLLED_THENAR = 12,
        /// <summary>
        /// Image is Left Rolled Thenar
        /// </summary>
        NW_GBFINIMG_INPUT_IMAGE_TYPE_LEFT_HAND_ROLLED_THENAR = 13,
        /// <summary>
        /// Image is Rolled Joint Fingers
        /// </summary>
        NW_GBFINIMG_INPUT_IMAGE_TYPE_ROLLED_JOINT_FINGER_FV1 = 14,
        /// <summary>
        /// Image are flat joint fingers
        /// </summary>
        NW_GBFINIMG_INPUT_IMAGE_TYPE_FLAT_JOINT_FINGER_FV2 = 15,
        /// <summary>
        /// Image are fat joint fingers
        /// </summary>
        NW_GBFINIMG_INPUT_IMAGE_TYPE_FLAT_JOINT_FINGER_FV3 = 16,
        /// <summary>
        /// Image are flat joint fingers
        /// </summary>
        NW_GBFINIMG_INPUT_IMAGE_TYPE_FLAT_JOINT_FINGER_FV4 = 17,
        /// <summary>
        /// Image are rolled tip fingers
        /// </summary>
        NW_GBFINIMG_INPUT_IMAGE_TYPE_ROLLED_TIP = 18,
        /// <summary>
        /// Image is Left Up Half Palm
        /// </summary>
        NW_GBFINIMG_INPUT_IMAGE_TYPE_LEFT_HAND_HALF_PALM_UPPER = 19,
        /// <summary>
        /// Image is Right Up Half Palm
        /// </summary>
        NW_GBFINIMG_INPUT_IMAGE_TYPE_RIGHT_HAND_HALF_PALM_UPPER = 20
    }
}
