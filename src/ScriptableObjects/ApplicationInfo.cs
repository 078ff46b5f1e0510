/*
 * Holds application-wide settings as an editor-made asset: target frame rate, the logging
 * switches, a development-build flag and the logs storage name.
 */
using UnityEngine;

namespace ScriptableObjects
{
    [CreateAssetMenu(menuName = "Hex/Settings/ApplicationInfo")]
    public class ApplicationInfo : ScriptableObject
    {
        public int FrameRate = 60;
        public bool LogEnabled = false;
        public bool ExternalLogEnabled = false;
        public bool EditorLogEnabled = false;
        public bool DevelopmentBuild = false;
        public string LogsStorage = "logs";
    }
}
