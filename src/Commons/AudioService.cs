using System.Linq;
using UnityEngine;

namespace Commons
{
    /// <summary>
    /// Plays the clips set on it in the inspector, by name, on its AudioSource.
    /// </summary>
    public class AudioService : MonoBehaviour
    {
        public static AudioService Instance;
        public AudioClip[] clips;

        void Awake()
        {
            Instance = this;
        }

        public void PlaySound(string name, bool loop)
        {
            var clip = clips.FirstOrDefault(i => i.name == name);
            if (clip == null)
            {
                Debug.LogError("AudioService has no sound " + name);
                return;
            }
            var source = GetComponent<AudioSource>();
            source.clip = clip;
            source.loop = loop;
            source.Play();
        }
    }
}
