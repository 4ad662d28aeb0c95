/*
 * Adds an integer index, starting at 0, and a device type to the fields inherited from Device;
 * both are plain stored values.
 */
using System;

namespace MiriVia.Room
{
    class AlexaDevice : Device
    {
        private int _index = 0;
        private DeviceTypes _deviceType;

        internal int Index
        {
            get { return _index; }
            set { _index = value; }
        }

        internal DeviceTypes DeviceType
        {
            get { return _deviceType; }
            set { _deviceType = value; }
        }
    }
}
