// Stand-in for the signotec STPadLibNet pad SDK (STPadLibControl), which no package registry serves.
// It knows the pads it is given (connection type and type id per index); on this machine none is attached.
namespace signotec.STPadLibNet
{
    public class STPadLibControl
    {
        private readonly List<(int ConnectionType, int PadType, string Serial)> _devices = new();

        public STPadLibControl()
        {
        }

        public STPadLibControl(params (int ConnectionType, int PadType, string Serial)[] devices)
        {
            _devices.AddRange(devices);
        }

        public int DeviceGetConnectionType(int index) => _devices[index].ConnectionType;

        public void DeviceGetInfo(ref string serial, ref int type, int index)
        {
            serial = _devices[index].Serial;
            type = _devices[index].PadType;
        }
    }
}
