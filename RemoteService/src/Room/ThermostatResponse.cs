/*
 * Carries a thermostat's setpoint and mode before and after a change, plus the current unit; both
 * setpoints default to 0.0.
 */
using Crestron.SimplSharp;
using MiriVia.Connection_Manager;

namespace MiriVia.Room
{
    public class ThermostatResponse
    {
        public double PreviousSetpoint = 0.0;
        public ThermostatMode PreviousDeviceMode;

        public double CurrentSetpoint = 0.0;
        public ThermostatMode CurrentDeviceMode;
        public TemperatureUnits CurrentDeviceUnit;
    }
}
