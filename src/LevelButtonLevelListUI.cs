/*
 * While enabled, tags every button in the static LevelMap.levelButtons list "LevelButton", and
 * sets them back to "Untagged" when disabled.
 */
using UnityEngine;

public class LevelButtonLevelListUI : MonoBehaviour {
    void OnEnable() {
        LevelMap.levelButtons.ForEach(
            (level) => { 
                level.gameObject.tag = "LevelButton"; 
            }
        );
    }

    void OnDisable() {
        LevelMap.levelButtons.ForEach(
            (level) => { 
                level.gameObject.tag = "Untagged"; 
            }
        );
    }
}
