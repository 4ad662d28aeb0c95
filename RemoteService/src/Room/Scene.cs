/*
 * Describes a scene by name, integer index and device type; all three are plain stored values,
 * with the index starting at 0 and the name at null.
 */
using System;

namespace MiriVia.Room
{
    class Scene
    {
        private string _name;
        private int _index;
        private DeviceTypes _deviceType;

        internal string Name
        {
            get { return _name; }
            set { _name = value; }
        }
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
