// Stands in for Unity's audio mixer (UnityEngine.Audio) and scene loading
// (UnityEngine.SceneManagement), with only the members that the game calls.
namespace UnityEngine.Audio
{
    public class AudioMixerSnapshot : Object
    {
        // The mixer's current snapshot.
        internal static AudioMixerSnapshot current;
        public void TransitionTo(float timeToReach) => current = this;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // At the end of the frame every object goes, and the scene's builder builds it again.
        public static void LoadScene(int sceneBuildIndex) => Engine.loading = sceneBuildIndex;
    }
}
