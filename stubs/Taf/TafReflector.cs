// Stand-in for the TAF host's message bus (WinCore.TPAppFwkRuntime): it writes each message it is sent.
using DRAVEVIO.Robotics.Dcl;

namespace DRAVEVIO.Robotics.WinCore.TPAppFwkRuntime
{
    /// <summary>
    /// A message to the applications of the host.
    /// </summary>
    public class TafReflectionMessage
    {
        /// <summary>
        /// Creates a message of a topic.
        /// </summary>
        public TafReflectionMessage(string topic, string message)
        {
            Topic = topic;
            Message = message;
        }

        /// <summary>
        /// What the message is about.
        /// </summary>
        public string Topic { get; }

        /// <summary>
        /// The message.
        /// </summary>
        public string Message { get; }
    }

    /// <summary>
    /// The host's message bus.
    /// </summary>
    public static class TafReflector
    {
        /// <summary>
        /// Sends the message to the host's applications.
        /// </summary>
        public static void SendTafReflectorMessage(TafReflectionMessage message)
        {
            DclConsole.WriteLine("[TafReflector] " + message.Topic + " " + message.Message);
        }
    }
}
