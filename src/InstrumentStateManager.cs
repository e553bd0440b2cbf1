/*
 * Converts the upgrade levels of every active UpgradableObject to and from name-keyed
 * InstrumentState records, which SaveManager uses to save and restore them.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class InstrumentState {
    public string instrumentName;
    public int currUpgradeNdx;

    public InstrumentState (string name, int upgradeNdx) {
        instrumentName = name;
        currUpgradeNdx = upgradeNdx;
    }
}

public class InstrumentStateManager : MonoBehaviour {
    public static List<InstrumentState> GetInstrumentsForSerialization () {
        List<InstrumentState> stateList = new List<InstrumentState>();

        UpgradableObject[] instruments = GameObject.FindObjectsOfType<UpgradableObject>();

        foreach (UpgradableObject instrument in instruments) {
            // The GameObject name is the key, so renaming an object in the scene detaches it from
            // its saved level.
            stateList.Add(new InstrumentState(instrument.gameObject.name, instrument.currUpgradeNdx));
        }

        return stateList;
    }

    public static void DeserializeInstrument (List<InstrumentState> stateList) {

        UpgradableObject[] instruments = GameObject.FindObjectsOfType<UpgradableObject>();

        foreach (UpgradableObject instrument in instruments) {
            // Find returns the first matching record. Objects with no record keep their current
            // index, and records with no matching object are ignored.
            InstrumentState savedState = stateList.Find((InstrumentState state) => {
                return state.instrumentName == instrument.gameObject.name;
            });

            if (savedState != null) {
                instrument.currUpgradeNdx = savedState.currUpgradeNdx;
            }
        }
    }
}
