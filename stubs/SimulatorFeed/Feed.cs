// Stand-in for the flight simulator, whose plug-in fills the memory maps, and for the cockpit's
// knob buttons. Each argument NAME=VALUE sets the field of that name in its map; the fields it is
// not given keep their values. It uses the program's own MemoryMap types and map files.

#region

using System;
using System.Globalization;

using MemoryMap;

#endregion

namespace SimulatorFeed
{
    public static class Feed
    {
        /// <param name="args">NAME=VALUE pairs, e.g. N1RAD=95 N1TFPilot=1 N1ID=ABC AvionicsPowerOn=1.</param>
        public static void Main(string[] args)
        {
            foreach (var map in new[] { typeof(NavigationData), typeof(EnviroData), typeof(AcfSystemsData), typeof(ButtonData) })
            {
                map.GetMethod("openOrCreate").Invoke(null, null);
                map.GetMethod("initialize").Invoke(null, null);
                (map.GetMethod("read") ?? map.GetMethod("getButtonPress")).Invoke(null, null);

                var dataField = map.GetField("data");
                var data = dataField.GetValue(null);
                foreach (var arg in args)
                {
                    var pair = arg.Split(new[] { '=' }, 2);
                    var field = data.GetType().GetField(pair[0]);
                    field?.SetValue(data, Convert.ChangeType(pair[1], field.FieldType, CultureInfo.InvariantCulture));
                }

                dataField.SetValue(null, data);
                map.GetMethod("write").Invoke(null, null);
            }
        }
    }
}
