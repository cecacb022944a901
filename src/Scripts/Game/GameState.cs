/*
 * Keeps game-wide state in one instance that survives scene loads: the player state, plus string,
 * int, bool and world-location values stored by key. Awake assigns the static Instance and creates
 * the stores, so other scripts should use Instance only after that. Getters look keys up with
 * TryGetValue, and setters either overwrite an existing key or add a new one.
 */
using Scripts.Common.Dictionaries;
using Scripts.Game.Enums;
using UnityEngine;

namespace Scripts.Game
{
    public class GameState : MonoBehaviour
    {
        public static GameState Instance = null;

        [SerializeField]
        private PlayerState playerState;

        private StringDictionary stringValues;
        private IntDictionary intValues;
        private BoolDictionary boolValues;
        private WorldLocationDictionary worldLocationValues;

        private void Awake()
        {

            // Check if an instance of GameState already exists and assign it to Instance
            if (Instance == null)
            {
                Instance = this;
            }
            else if (Instance != this)
            {
                // A second GameState destroys its own object, so the first one's values are kept
                // across scene loads.
                Destroy(gameObject);
            }

            // Sets this to not be destroyed when reloading scene
            DontDestroyOnLoad(gameObject);

            Initialize();
        }

        /// <summary>
        /// Initialize the game state values
        /// </summary>
        private void Initialize()
        {
            // Each store is created only when null, so calling Initialize again keeps existing
            // values.
            if (stringValues == null)
            {
                stringValues = new StringDictionary();
            }

            if (intValues == null)
            {
                intValues = new IntDictionary();
            }

            if (boolValues == null)
            {
                boolValues = new BoolDictionary();
            }

            if (worldLocationValues == null)
            {
                worldLocationValues = new WorldLocationDictionary();
            }
        }

        /// <summary>
        /// playerState is serialized, so its starting value comes from the inspector.
        /// </summary>
        public void SetPlayerState(PlayerState newPlayerState)
        {
            playerState = newPlayerState;
        }

        public PlayerState GetPlayerState()
        {
            return playerState;
        }

        public string GetString(string key)
        {
            // TryGetValue is used instead of the indexer, so an unknown key does not throw.
            string returnValue = null;

            stringValues.TryGetValue(key, out returnValue);

            return returnValue;
        }

        public bool GetBool(string key)
        {
            bool returnValue = false;

            boolValues.TryGetValue(key, out returnValue);

            return returnValue;
        }

        public int GetInt(string key)
        {
            int returnValue = 0;

            intValues.TryGetValue(key, out returnValue);

            return returnValue;
        }

        public WorldLocation GetWorldLocation(string key)
        {
            WorldLocation returnValue = null;

            worldLocationValues.TryGetValue(key, out returnValue);

            return returnValue;
        }

        public void SetString(string key, string value)
        {
            // ContainsKey decides between overwriting and Add, so setting one key repeatedly
            // replaces its value.
            if (stringValues.ContainsKey(key))
            {
                stringValues[key] = value;
            }
            else
            {
                stringValues.Add(key, value);
            }
        }

        public void SetBool(string key, bool value)
        {
            if (boolValues.ContainsKey(key))
            {
                boolValues[key] = value;
            }
            else
            {
                boolValues.Add(key, value);
            }
        }

        public void SetInt(string key, int value)
        {
            if (intValues.ContainsKey(key))
            {
                intValues[key] = value;
            }
            else
            {
                intValues.Add(key, value);
            }
        }

        public void SetWorldLocation(string key, WorldLocation value)
        {
            if (worldLocationValues.ContainsKey(key))
            {
                worldLocationValues[key] = value;
            }
            else
            {
                worldLocationValues.Add(key, value);
            }
        }

    }

    /// <summary>
    /// WorldLocation is a class, so GetWorldLocation returns the stored object itself, and changing
    /// it changes the stored entry. Serializable lets Unity serialize its fields.
    /// </summary>
    [System.Serializable]
    public class WorldLocation
    {
        public Vector3 position;
        public Quaternion quaternion;
    }
}
