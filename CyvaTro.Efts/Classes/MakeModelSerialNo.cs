/*
 * Holds a device's make, model and serial number as three independent strings.
 */
namespace CyvaTro.Efts.Classes
{
    public class MakeModelSerialNo
    {
        public MakeModelSerialNo()
        {
        }

        /// <summary>
        /// Stores the values as given, without trimming or checks; the parameterless constructor
        /// leaves all three null.
        /// </summary>
        public MakeModelSerialNo(string make, string model, string serialNo)
        {
            Make = make;
            Model = model;
            SerialNo = serialNo;
        }
        
        /// <summary>
        /// Make
        /// </summary>
        public string Make { get; set; }

        /// <summary>
        /// Model
        /// </summary>
        public string Model { get; set; }

        /// <summary>
        /// Serial No
        /// </summary>
        public string SerialNo { get; set; }
    }
}
