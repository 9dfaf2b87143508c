// Stand-in for the robot controller's file system (Dcl). Its paths name controller variables as
// (NAME$); their values come from the controller stand-in. It lives in a namespace that
// TpsCtrlBackground imports, since DRAVEVIO.Robotics.Dcl.FileSystem is a namespace of its own.
using System;
using System.IO;
using System.Text.RegularExpressions;
using DRAVEVIO.Robotics.Dcl;

namespace DRAVEVIO.Robotics.Tps.Settings
{
    /// <summary>
    /// Paths of the controller's file system.
    /// </summary>
    public class FileSystem : IDisposable
    {
        private const string HomeVariable = "HOME";

        /// <summary>
        /// Replaces each controller variable (NAME$) in the path with its value.
        /// </summary>
        public string ConvertFilePath(string path)
        {
            return Regex.Replace(path, @"\((\w+)\$\)", match => _getVariable(match.Groups[1].Value));
        }

        /// <summary>
        /// Writes a path under the HOME folder as (HOME$)/...; leaves any other path as it is.
        /// </summary>
        public string ConvertFilePath2EnvironmentVariables(string path)
        {
            string home = _getVariable(HomeVariable).TrimEnd('/');
            if (path.StartsWith(home + "/", StringComparison.Ordinal))
            {
                return "(" + HomeVariable + "$)" + path.Substring(home.Length);
            }
            return path;
        }

        /// <summary>
        /// Copies a controller file to a path of the pendant (only called on the pendant's WinCE).
        /// </summary>
        public void GetFileUsingPath(string controllerPath, string localPath)
        {
            File.Copy(ConvertFilePath(controllerPath), localPath, true);
        }

        /// <summary>
        /// Closes the connection.
        /// </summary>
        public void Dispose()
        {
        }

        private static string _getVariable(string name)
        {
            string value = string.Empty;
            using (Controller controller = new Controller())
            {
                controller.GetEnvVariable(name, ref value);
            }
            return value;
        }
    }
}
