/*
 * Sets the graphics quality level on the first run only, using a table keyed by device model, and
 * logs an analytics event for models missing from the table. Start checks a stored game index,
 * DetectAndSetQuality lowercases the reported device model and looks it up, and SetQuality applies
 * the level. Models not in the table keep whatever quality level is already active.
 */
using System.Collections.Generic;
using UnityEngine;

public class InitialQualitySetter : MonoBehaviour {
    /// <summary>
    /// Maps a lowercased manufacturer-and-model string to a quality level index; only levels 0 and
    /// 3 appear.
    /// </summary>
    Dictionary<string, int> qualityDict;

    /// <summary>
    /// Filled in the constructor, so the table exists before Start reads it. A match must be exact,
    /// which is why some models appear several times with different prefixes.
    /// </summary>
    public InitialQualitySetter() {
        qualityDict = new Dictionary<string, int>(){
            // Low quality devices
            { "samsung sm-t230", 0},
            { "samsung sm-t230nu", 0},
            { "samsung sm-t560", 0 },
            { "samsung sm-t561", 0 },
            { "samsung sm-t280", 0 },
            { "samsung sm-g550t", 0 },
            { "samsung sm-t560nu", 0 },
            { "samsung sm-j320m", 0 },
            { "samsung sm-t530", 0 },
            { "samsung sm-j320v", 0 },
            { "samsung sm-g550t1", 0 },
            { "samsung sm-j320f", 0 },
            { "samsung sm-g531f", 0 },
            { "samsung sm-j320fn", 0 },
            { "null sm-j320fn", 0 },
            { "sm-j320fn", 0 },
            { "samsung sm-j120h", 0 },
            { "samsung sm-t113nu", 0 },
            { "samsung sm-t113", 0 },
            { "samsung samsung-sm-j320a", 0 },
            { "samsung sm-j510fn", 0 },
            { "samsung sm-a500fu", 0 },
            { "samsung sm-j500m", 0 },
            { "samsung sm-j500fn", 0 },
            { "samsung sm-g800f", 0 },
            { "samsung gt-i9301i", 0},
            { "samsung samsung-sm-j120a", 0 },
            { "samsung sm-g361f", 0 },
            { "samsung sm-g531h", 0},
            { "samsung gt-i9060i", 0},
            { "samsung gt-i9505", 0},
            { "samsung sm-j327p", 0 },
            { "samsung sm-t350", 0},
            { "samsung sm-j327t", 0},
            { "samsung samsung-sm-j327a", 0 },
            { "null samsung-sm-j327a", 0 },
            { "samsung-sm-j327a", 0 },
            { "samsung sm-j327t1", 0},
            { "samsung sm-t550", 0},
            { "samsung sm-j120f", 0},
            { "samsung sm-j327v", 0},
            { "samsung sm-t555", 0},
            { "samsung sm-g903f", 0 },
            { "wiko lenny3", 0 },
            { "huawei t1 7.0", 0},
            { "huawei t1-701u", 0},
            { "htc htc desire 530", 0},
            { "lge lgms210", 0 },
            { "lge lg-m210", 0 },
            { "motorola motog3", 0},
            { "lge lg-m153", 0 },
            { "huawei ale-l21", 0 },
            { "zte z981", 0 },
            { "lge lg-tp260", 0},
            { "lge lgmp260", 0},
            { "lge vs501", 0},
            { "huawei cam-l21", 0},
            { "motorola moto g (4)", 0},
            // High quality devices
            { "oneplus oneplus a5000", 3},
            { "oneplus oneplus a3003", 3},
            { "oneplus oneplus a3000", 3 },
            { "samsung sm-g928f", 3},
            { "samsung sm-g950u", 3},
            { "samsung sm-g955u", 3 },
            { "samsung sm-g950f", 3 },
            { "samsung sm-g955f", 3 },
            { "samsung sm-n920v", 3 },
            { "samsung sm-a520f", 3 },
            { "samsung sm-g930w8", 3 },
            { "samsung sm-g930f", 3 },
            { "samsung sm-g935f", 3 },
            { "google pixel xl", 3 },
            { "google pixel", 3 }
        };
    }

    void Start()
    {
        Debug.Log("Graphic Device Type: " + SystemInfo.graphicsDeviceType);
        // A stored game index of 0, which is also the default when nothing is saved, counts as the
        // first run; later runs leave the quality level alone.
        if (Storage.Get(KeysInt.GameIndex, 0) == 0) {
            DetectAndSetQuality();
        }
    }

    void DetectAndSetQuality() {
        // Lowercased because every key is lowercase and the dictionary compares strings
        // case-sensitively by default.
        string deviceModel = SystemInfo.deviceModel.ToLower();
        if (qualityDict.ContainsKey(deviceModel)) {
            SetQuality(qualityDict[deviceModel]);
        }
        else {
            Firebase.Analytics.FirebaseAnalytics.LogEvent("noQualitySettings", "model", deviceModel);
        }
    }

    void SetQuality(int level) {
        Debug.Log("Setting QualityLevel: " + level);
        // The level is an index into the project's quality list, so level 3 needs at least four
        // levels defined.
        QualitySettings.SetQualityLevel(level);
    }
}
