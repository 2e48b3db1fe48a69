using UnityEngine;
using UnityEngine.SceneManagement;

namespace Mirelix
{
    /// <summary>
    /// Loads scenes by build index for the lobby buttons.
    /// </summary>
    public class SceneLoader : MonoBehaviour
    {
        public static SceneLoader Instance;

        private void Awake()
        {
            Instance = this;
        }

        public void LoadScene(int scene)
        {
            SceneManager.LoadScene(scene);
        }
    }
}
