// Stand-in for the value types of the pendant's system settings (Tps.Settings).
namespace DRAVEVIO.Robotics.Tps.Settings
{
    /// <summary>
    /// How the pendant shows a UAS event.
    /// </summary>
    public enum UASViewLevelTypes
    {
        Hidden,
        Message
    }

    /// <summary>
    /// Which tasks the task panel shows.
    /// </summary>
    public enum TaskPanelSetting
    {
        OnlyNormal,
        AllTasks
    }
}
