/*
 * Saves and restores clicks, money, total earnings and instrument upgrade levels in a binary file
 * under persistentDataPath. Awake sets the path and loads at once. Save runs on quit and on every
 * pause callback, both pausing and resuming, since pauseStatus is not checked. Load writes the
 * static fields of StatManager and ScoreManager directly and hands the instrument records to
 * InstrumentStateManager.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class SaveManager : MonoBehaviour {
    /// <summary>
    /// The marker is written first and checked first when reading, so a file that does not start
    /// with it is rejected.
    /// </summary>
    private const int saveFormatMarker = 0x53415645;

    private string savePath;

    void OnApplicationPause (bool pauseStatus) {
        Save();
    }

    void OnApplicationQuit () {
        Save();
    }

    void Awake () {
        savePath = Application.persistentDataPath + "/gameData.dat";
        Load();
    }

    public void Save () {
        GameSave save = new GameSave();
        save.clicks = StatManager.clicks;
        save.currMoney = ScoreManager.score;
        save.totalMoneyEarned = StatManager.totalMoneyEarned;
        save.instrumentStateList = InstrumentStateManager.GetInstrumentsForSerialization();

        // File.Create truncates any old file. The field order here must match ReadSave exactly:
        // marker, clicks, money, total, count, then a length-prefixed name and an int for each
        // instrument.
        using (BinaryWriter writer = new BinaryWriter(File.Create(savePath))) {
            writer.Write(saveFormatMarker);
            writer.Write(save.clicks);
            writer.Write(save.currMoney);
            writer.Write(save.totalMoneyEarned);
            writer.Write(save.instrumentStateList.Count);

            foreach (InstrumentState state in save.instrumentStateList) {
                // A null name is stored as an empty string, because BinaryWriter throws on a null
                // string.
                writer.Write(state.instrumentName ?? "");
                writer.Write(state.currUpgradeNdx);
            }
        }
    }

    public void Load () {
        if (File.Exists(savePath)) {
            GameSave save = ReadSave();

            // A missing or unreadable file leaves the current values untouched.
            if (save != null) {
                StatManager.clicks = save.clicks;
                ScoreManager.score = save.currMoney;
                StatManager.totalMoneyEarned = save.totalMoneyEarned;

                InstrumentStateManager.DeserializeInstrument(save.instrumentStateList);
            }
        }
    }

    private GameSave ReadSave () {
        try {
            using (BinaryReader reader = new BinaryReader(File.Open(savePath, FileMode.Open))) {
                if (reader.ReadInt32() != saveFormatMarker) {
                    return null;
                }

                GameSave save = new GameSave();
                save.clicks = reader.ReadInt32();
                save.currMoney = reader.ReadSingle();
                save.totalMoneyEarned = reader.ReadSingle();

                int stateCount = reader.ReadInt32();
                save.instrumentStateList = new List<InstrumentState>();
                for (int i = 0; i < stateCount; i++) {
                    string instrumentName = reader.ReadString();
                    int upgradeNdx = reader.ReadInt32();
                    save.instrumentStateList.Add(new InstrumentState(instrumentName, upgradeNdx));
                }

                return save;
            }
        } catch (IOException) {
            return null;
        }
    }

    public void ClearSavedGame () {
        if (File.Exists(savePath)) {
            File.Delete(savePath);
        }

        // This also clears every PlayerPrefs key, including the ad and volume settings.
        PlayerPrefs.DeleteAll();
    }

    [System.Serializable]
    private class GameSave {
        public int clicks;
        public float currMoney;
        public float totalMoneyEarned;
        public List<InstrumentState> instrumentStateList;
    }
}
