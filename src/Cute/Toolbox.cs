using UnityEngine;

namespace Cute
{
    /// <summary>
    /// The game's toolkit: the services every scene reaches, made once on a "Toolbox" object that
    /// lives across scenes.
    /// </summary>
    public class Toolbox
    {
        private static GameObject _toolboxObject;

        private static GameObject ToolboxObject
        {
            get
            {
                if (_toolboxObject == null)
                {
                    _toolboxObject = new GameObject("Toolbox");
                    Object.DontDestroyOnLoad(_toolboxObject);
                    _toolboxObject.AddComponent<ResourcesManager>();
                    _toolboxObject.AddComponent<NetworkManager>();
                }
                return _toolboxObject;
            }
        }

        public static ResourcesManager ResourcesManager
        {
            get { return ToolboxObject.GetComponent<ResourcesManager>(); }
        }

        public static NetworkManager NetworkManager
        {
            get { return ToolboxObject.GetComponent<NetworkManager>(); }
        }
    }
}
