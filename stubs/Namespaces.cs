// Stand-in for namespaces of the pendant framework (DRAVEVIO.Robotics.Settings, GTPU.Windows.Forms)
// and of the controller's communication library (Dcl.FileSystem) that src names with a using and
// uses nothing from. A namespace without types does not reach another assembly, so
// src/TpsControlPanelFPSystem.csproj compiles this file into the control panel itself.
namespace DRAVEVIO.Robotics.Settings { }
namespace DRAVEVIO.Robotics.GTPU.Windows.Forms { }
namespace DRAVEVIO.Robotics.Dcl.FileSystem { }
