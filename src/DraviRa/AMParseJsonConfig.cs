/*
 * Two getters share one generic reader that parses the whole file with Unity's JsonUtility into
 * the requested class. The class constraint is what lets the reader return null, and each config
 * class's public string array is filled from the JSON key of the same name.
 */
using UnityEngine;
using System.IO;

namespace DraviRa
{
    /// <summary>
    /// Reads the project's JSON configs from StreamingAssets/&lt;TypeJson name&gt;.json; null when the
    /// file is missing.
    /// </summary>
    public static class AMParseJsonConfig
    {
        public static AMProjectInfo GetAMProjectInfo()
        {
            return Read<AMProjectInfo>(TypeJson.ProjectInfo);
        }

        public static AMBuildParams GetAMBuildParams()
        {
            return Read<AMBuildParams>(TypeJson.BuildParams);
        }

        static T Read<T>(TypeJson type) where T : class
        {
            string path = Application.streamingAssetsPath + "/" + type + ".json";
            return File.Exists(path) ? JsonUtility.FromJson<T>(File.ReadAllText(path)) : null;
        }
    }

    public class AMProjectInfo
    {
        public string[] availableLanguages;
    }

    public class AMBuildParams
    {
        public string[] language;
    }
}
