// Stand-in for the robot controller's RAPID domain (Dcl.Rapid): the position naming rule lives
// as long as the program runs.
using System;

namespace DRAVEVIO.Robotics.Dcl.Rapid
{
    /// <summary>
    /// How new positions are named.
    /// </summary>
    public enum PositionNamingRule
    {
        Auto,
        Next,
        Star
    }

    /// <summary>
    /// The controller's RAPID domain.
    /// </summary>
    public class Rapid : IDisposable
    {
        private static PositionNamingRule _positionNameRule = PositionNamingRule.Auto;

        /// <summary>
        /// The controller's current position naming rule.
        /// </summary>
        public PositionNamingRule PositionNameRule
        {
            get { return _positionNameRule; }
        }

        /// <summary>
        /// Changes the controller's position naming rule.
        /// </summary>
        public void SetPositionNamingRule(PositionNamingRule rule)
        {
            _positionNameRule = rule;
        }

        /// <summary>
        /// Closes the connection.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
