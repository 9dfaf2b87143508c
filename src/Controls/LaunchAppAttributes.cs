using System;
using System.Resources;
namespace DRAVEVIO.Robotics.Tps.Controls
{
    /// <summary>
    /// LaunchAppAttributes
    /// </summary>
    internal class LaunchAppAttributes
    {
        /// <summary>
        /// LaunchAppAttributes
        /// </summary>
        public LaunchAppAttributes()
        {
            // All three fields start as empty strings, so a fresh instance never returns null from
            // TextID, Type or Value.
            _textID = string.Empty;
            _type = string.Empty;
            _value = string.Empty;
        }

        /// <summary>
        /// textid
        /// </summary>
        private string _textID;

        /// <summary>
        /// value
        /// </summary>
        private string _value;

        /// <summary>
        /// type
        /// </summary>
        private string _type;

        /// <summary>
        /// TextID
        /// </summary>
        public string TextID
        {
            get { return _textID; }
            // No null check, so assigning null makes TextID return null afterwards; Value and Type
            // behave the same.
            set { _textID = value; }
        }

        /// <summary>
        /// Value
        /// </summary>
        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }

        /// <summary>
        /// Type
        /// </summary>
        public string Type
        {
            get { return _type; }
            set { _type = value; }
        }
    }
}
