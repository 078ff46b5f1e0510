using UnityEngine;

namespace Rendania.Services
{
    /// <summary>
    /// Hidden object that runs the services' coroutines; it lives across scene loads and is made
    /// again if it was destroyed.
    /// </summary>
    public class CoroutineRunner : MonoBehaviour
    {
        private static CoroutineRunner instance;

        public static CoroutineRunner Instance
        {
            get
            {
                if (instance == null)
                {
                    var holder = new GameObject("[Services]");
                    DontDestroyOnLoad(holder);
                    instance = holder.AddComponent<CoroutineRunner>();
                }
                return instance;
            }
        }
    }
}
