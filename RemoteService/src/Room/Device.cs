/*
 * Holds data describing one device: identity strings (ID, manufacturer, model, version), naming
 * strings (name, load name, room, description), capability flags for on/off, levels and
 * temperature, and an offline flag. Each public property reads and writes its backing field
 * directly, with no validation or change notification. As a result, strings stay null and flags
 * stay false until they are set.
 */
using System;
using Newtonsoft.Json;

using Crestron.SimplSharp;
using MiriVia.MessageManagement;
using MiriVia.Connection_Manager;

namespace MiriVia.Room
{
	public class Device
	{
        private string _id;
        private string _manufacturer;
        private string _model;
        private string _version;
        private string _name;
        private string _loadName;
        private string _room;
        private string _description;
        private bool _supportsOnOff;
        private bool _supportsLevels;
        private bool _supportsTemperature;
        private bool _isOffline;

        public string Id
        {
            get { return _id; }
            set { _id = value; }
        }
        
        public string Manufacturer
        {
            get { return _manufacturer; }
            set { _manufacturer = value; }
        }
        
        public string Model
        {
            get { return _model; }
            set { _model = value; }
        }

        public string Version
        {
            get { return _version; }
            set { _version = value; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string LoadName
        {
            get { return _loadName; }
            set { _loadName = value; }
        }

        public string Room
        {
            get { return _room; }
            set { _room = value; }
        }
        
        public string Description 
        {
            get { return _description; }
            set { _description = value; }
        }

        /// <summary>
        /// The capability flags are independent of each other; nothing here stops levels from being
        /// true while on/off is false.
        /// </summary>
        public bool SupportsOnOff
        {
            get { return _supportsOnOff; }
            set { _supportsOnOff = value; }
        }

        public bool SupportsLevels
        {
            get { return _supportsLevels; }
            set { _supportsLevels = value; }
        }

        public bool SupportsTemperature
        {
            get { return _supportsTemperature; }
            set { _supportsTemperature = value; }
        }
        /// <summary>
        /// Defaults to false, so a newly created device reads as online until it is marked
        /// otherwise.
        /// </summary>
        public bool IsOffline
        {
            get { return _isOffline; }
            set { _isOffline = value; }
        }
    }
}
