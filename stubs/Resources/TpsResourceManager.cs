// Stand-in for the pendant's resource manager (Tps.Resources): texts come from strings.txt
// (one "ID=text" a line) and images from the files beside the pendant's assemblies.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

namespace DRAVEVIO.Robotics.Tps.Resources
{
    /// <summary>
    /// The pendant's texts and images.
    /// </summary>
    public class TpsResourceManager
    {
        private static Dictionary<string, string> _texts;

        /// <summary>
        /// Gives the text of an id.
        /// </summary>
        public string GetString(string id)
        {
            if (_texts == null)
            {
                Dictionary<string, string> texts = new Dictionary<string, string>();
                foreach (string line in File.ReadAllLines(_path("strings.txt")))
                {
                    int equals = line.IndexOf('=');
                    if (equals > 0)
                    {
                        texts[line.Substring(0, equals).Trim()] = line.Substring(equals + 1).Trim();
                    }
                }
                _texts = texts;
            }
            return _texts[id];
        }

        /// <summary>
        /// Loads the named image.
        /// </summary>
        public Image GetImage(string fileName)
        {
            return Image.FromFile(_path(fileName));
        }

        private static string _path(string fileName)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, fileName);
        }
    }
}
