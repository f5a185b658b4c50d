/*
 * Loads localized strings from a JSON text resource into a static dictionary keyed by id. It
 * serves each string in Russian or English depending on AppSettings.Language. Until Init has
 * loaded data, GetString returns an empty string.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class LangStringsManager : MonoBehaviour {

    private static LangStringsManager _instance;
    private static Dictionary<string, LocString> _strings;
   
    public static void Init(string datapath, Action callback)
    {
        // Reuses a LangStringsManager already in the scene; otherwise it creates one that persists
        // across scene loads.
        if (_instance == null)
        {
            _instance = (LangStringsManager)FindObjectOfType(typeof(LangStringsManager));

            if (_instance == null)
            {
                GameObject go = new GameObject("StringsManager");
                _instance = go.AddComponent<LangStringsManager>();
                DontDestroyOnLoad(go);
            }
        }

        // If the resource is missing or decodes to null, the previous dictionary stays in place
        // and the callback still runs.
        TextAsset asset = (TextAsset)Resources.Load(datapath);
        if (asset != null)
        {
            ArrayList dataset = (ArrayList)Utils.MiniJSON.jsonDecode(asset.text);

            if(dataset != null)
            {
                int count = dataset.Count;

                // Each load replaces the whole dictionary. Rows without an id are skipped, and a
                // repeated id makes Add throw.
                _strings = new Dictionary<string, LocString>();

                for (int i = 0; i < count; i++)
                {
                    LocString str;

                    str = new LocString();

                    Hashtable row = (Hashtable)dataset[i];

                    if(row.ContainsKey("string_ru")){
                        str.string_ru = row["string_ru"].ToString();
                    }

                    if(row.ContainsKey("string_en")){
                        str.string_en = row["string_en"].ToString();
                    }

                    if(row.ContainsKey("id")){
                        str.id = row["id"].ToString();
                        _strings.Add(str.id, str);
                    }                    
                }
            }
        }

        if(callback != null)
        {
            callback();
        }
    }

    public static string GetString(LangStringNames id)
    {
        string key = id.ToString();

        if (_strings == null)
        {
            return string.Empty;
        }
        else if(_strings.ContainsKey(key))
        {
            // Any language other than Russian falls back to the English text.
            return (AppSettings.Language == SystemLanguage.Russian) ? _strings[key].string_ru : _strings[key].string_en;
        }
        else
        {
            // An unknown key is logged as an error, and the method then returns an empty string.
            Debug.LogError("Ключ с ид. " + id + " не найден.");
        }

        return string.Empty;
    }
}
