/*
 * Holds the state of a climate device: heat, cool and auto setpoints, the minimum and maximum
 * allowed for each, and the thermostat mode and temperature unit. These sit on top of the index
 * and device type from AlexaDevice and the descriptive fields from Device. Every property reads or
 * writes its backing field directly with no range checking, so a setpoint outside its minimum and
 * maximum is stored exactly as given.
 */
namespace MiriVia.Room
{
    class AlexaClimateDevice : AlexaDevice
    {
        /// <summary>
        /// All setpoints and limits start at 0.0, so a range that was never set has both its
        /// minimum and maximum at 0.0.
        /// </summary>
        private double _currentHeatSetpoint = 0.0;
        private double _currentCoolSetpoint = 0.0;
        private double _currentAutoSetpoint = 0.0;

        private double _minHeatSetpoint = 0.0;
        private double _maxHeatSetpoint = 0.0;

        private double _minCoolSetpoint = 0.0;
        private double _maxCoolSetpoint = 0.0;

        private double _minAutoSetpoint = 0.0;
        private double _maxAutoSetpoint = 0.0;

        /// <summary>
        /// Defaults to false until set.
        /// </summary>
        private bool _autoSetpointIsSingleSetpoint;

        /// <summary>
        /// Mode and unit hold the default values of their enums until they are assigned.
        /// </summary>
        private ThermostatMode _mode;
        private TemperatureUnits _unit;

        internal double CurrentHeatSetpoint
        {
            get { return _currentHeatSetpoint; }
            set { _currentHeatSetpoint = value; }
        }

        internal double CurrentCoolSetpoint
        {
            get { return _currentCoolSetpoint; }
            set { _currentCoolSetpoint = value; }
        }
        
        internal double CurrentAutoSetpoint
        {
            get { return _currentAutoSetpoint; }
            set { _currentAutoSetpoint = value; }
        }

        internal double MinHeatSetpoint
        {
            get { return _minHeatSetpoint; }
            set { _minHeatSetpoint = value; }
        }

        internal double MaxHeatSetpoint
        {
            get { return _maxHeatSetpoint; }
            set { _maxHeatSetpoint = value; }
        }
        internal double MinCoolSetpoint
        {
            get { return _minCoolSetpoint; }
            set { _minCoolSetpoint = value; }
        }
        internal double MaxCoolSetpoint
        {
            get { return _maxCoolSetpoint; }
            set { _maxCoolSetpoint = value; }
        }
        internal double MinAutoSetpoint
        {
            get { return _minAutoSetpoint; }
            set { _minAutoSetpoint = value; }
        }
        internal double MaxAutoSetpoint
        {
            get { return _maxAutoSetpoint; }
            set { _maxAutoSetpoint = value; }
        }

        internal bool AutoSetpointIsSingleSetpoint
        {
            get { return _autoSetpointIsSingleSetpoint; }
            set { _autoSetpointIsSingleSetpoint = value; }
        }
        internal ThermostatMode Mode
        {
            get { return _mode; }
            set { _mode = value; }
        }
        internal TemperatureUnits Unit
        {
            get { return _unit; }
            set { _unit = value; }
        }
    }
}
