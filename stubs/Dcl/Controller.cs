// Stand-in for the robot controller (Dcl.Controller): its environment variables are this machine's.
using System;

namespace DRAVEVIO.Robotics.Dcl
{
    /// <summary>
    /// A connection to the robot controller.
    /// </summary>
    public class Controller : IDisposable
    {
        /// <summary>
        /// Gives the value of the controller's environment variable.
        /// </summary>
        public void GetEnvVariable(string name, ref string value)
        {
            value = Environment.GetEnvironmentVariable(name)
                ?? throw new GeneralException("The controller has no environment variable " + name);
        }

        /// <summary>
        /// Closes the connection.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
