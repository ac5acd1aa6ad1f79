using UnityEngine;

namespace RPG.AntiVariable
{
    /// <summary>
    /// The store for the lists and the user's profile, kept in PlayerPrefs.
    /// </summary>
    public static class HPlayerPrefs
    {
        public static void SetString(string key_, string value_)
        {
            PlayerPrefs.SetString(key_, value_);
        }

        public static string GetString(string key_)
        {
            return PlayerPrefs.GetString(key_);
        }

        public static bool HasKey(string key_)
        {
            return PlayerPrefs.HasKey(key_);
        }

        public static void Save()
        {
            PlayerPrefs.Save();
        }
    }
}
