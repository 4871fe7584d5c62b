using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Loads the saved GameData, or creates it on the first start, keeps it in step with the skins and
/// levels of the scene, and saves it as JSON under one PlayerPrefs key.
/// </summary>
public class DataManager : Singleton<DataManager>
{
    private const string k_GameDataKey = "GameData";

    public GameData GameData;

    public override void Awake()
    {
        base.Awake();

        string json = PlayerPrefs.GetString(k_GameDataKey, string.Empty);
        if (json != string.Empty)
        {
            GameData = JsonConvert.DeserializeObject<GameData>(json);
            GameData.TotalSessionAttempts = 0;
        }
        else
        {
            GameData = new GameData();
            GameData.Create();
        }

        GameData.UpdateSkins();
        GameData.UpdateLevelsDic();
        Save();
    }

    public void Save()
    {
        PlayerPrefs.SetString(k_GameDataKey, JsonConvert.SerializeObject(GameData));
        PlayerPrefs.Save();
    }
}
