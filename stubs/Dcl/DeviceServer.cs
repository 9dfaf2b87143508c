// Stand-in for the robot controller's device server (Dcl.Internal.DeviceServer).
namespace DRAVEVIO.Robotics.Dcl.Internal
{
    /// <summary>
    /// The controller's device server.
    /// </summary>
    public class DeviceServer
    {
        /// <summary>
        /// The task panel setting last handed to the controller.
        /// </summary>
        public static string TPSetting { get; private set; }

        /// <summary>
        /// Hands the task panel setting to the controller.
        /// </summary>
        public void SetTPSetting(string setting)
        {
            TPSetting = setting;
            DclConsole.WriteLine("[DeviceServer] TP setting: " + setting);
        }
    }
}
