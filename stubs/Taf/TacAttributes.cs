// Stand-in for the pendant's application framework (TAF, Taf.Base): the attributes by which it
// finds a control panel plug-in, and the setup interface it calls.
using System;

namespace DRAVEVIO.Robotics.Taf.Base
{
    /// <summary>
    /// Where the framework puts an application.
    /// </summary>
    public enum TacContainerType
    {
        InfobarAndDialogue
    }

    /// <summary>
    /// Marks an application of the framework.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class TacAttribute : Attribute
    {
        /// <summary>
        /// Marks an application shown in the given container.
        /// </summary>
        public TacAttribute(TacContainerType containerType)
        {
            ContainerType = containerType;
        }

        /// <summary>
        /// Where the application is shown.
        /// </summary>
        public TacContainerType ContainerType { get; }
    }

    /// <summary>
    /// Names a control panel entry: its text, the assembly and the class to create.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class TacControlPanelInfo : Attribute
    {
        /// <summary>
        /// Names the entry's text and comment ids, and the assembly and class to create.
        /// </summary>
        public TacControlPanelInfo(string textId, string commentId, string assemblyName, string typeName)
        {
            AssemblyName = assemblyName;
            TypeName = typeName;
        }

        /// <summary>
        /// The file name of the assembly.
        /// </summary>
        public string AssemblyName { get; }

        /// <summary>
        /// The full name of the class.
        /// </summary>
        public string TypeName { get; }

        /// <summary>
        /// The entry's image.
        /// </summary>
        public string ImagePath { get; set; }
    }

    /// <summary>
    /// Set up by the framework after it creates the application.
    /// </summary>
    public interface ITacSetup
    {
        /// <summary>
        /// Hands the application its site in the framework.
        /// </summary>
        bool Install(object tafSite, object initData);

        /// <summary>
        /// Takes the application out of the framework.
        /// </summary>
        void Uninstall();
    }
}
