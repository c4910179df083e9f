/*
 * Runs the settings screen. Start shows the current quality level, loads six key bindings from
 * PlayerPrefs with defaults (A, D, the arrow keys, R and Escape), fills their labels and writes
 * them back. ChangeKey marks a button as waiting for input. OnGUI then assigns the next key event
 * to the binding named after that button, updates its labels and saves.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class settings : MonoBehaviour
{

    public Dropdown quality;
    public Dictionary<string, KeyCode> keys = new Dictionary<string, KeyCode>();
    public Text left1;
    public Text right1;
    public Text left2;
    public Text right2;
    public Text restart;
    public Text pause;

    GameObject currentKey;

    void Start()
    {

        quality.value = QualitySettings.GetQualityLevel();
        quality.RefreshShownValue();

        keys.Add("left1", (KeyCode)System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("left1","A")));
        keys.Add("right1", (KeyCode)System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("right1","D")));
        keys.Add("left2", (KeyCode)System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("left2","LeftArrow")));
        keys.Add("right2", (KeyCode)System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("right2","RightArrow")));
        keys.Add("restart", (KeyCode)System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("restart","R")));
        keys.Add("pause", (KeyCode)System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("pause","Escape")));

        left1.text= keys["left1"].ToString();
        right1.text = keys["right1"].ToString();
        left2.text= keys["left2"].ToString();
        right2.text = keys["right2"].ToString();
        restart.text = keys["restart"].ToString();
        pause.text = keys["pause"].ToString();
        // Writing back here stores the defaults the first time this screen runs, so scripts that
        // parse these names without a fallback, such as player_movement, get a valid key name.
        save();

    }

    public void changeQuality(int index)
    {
        QualitySettings.SetQualityLevel(index);
    }

    void OnGUI()
    {
        if(currentKey != null)
        {
        Event e = Event.current;
        if(e.isKey)
            {
                // The button's GameObject name must match a binding such as "left1"; an unmatched
                // name adds a new entry, which save then stores as well.
                keys[currentKey.name] = e.keyCode;
                currentKey.transform.Find("Text").GetComponent<Text>().text = e.keyCode.ToString();
                currentKey.transform.Find("clicked_panel").GetComponent<Image>().enabled = false;
                currentKey = null;
                save();
            }
        }


    }
    public void ChangeKey(GameObject button)
    {
        currentKey = button;
        currentKey.transform.Find("clicked_panel").GetComponent<Image>().enabled = true;
    }

    void save()
    {
        
        foreach(KeyValuePair<string, KeyCode> keyValue in keys)
        {
            PlayerPrefs.SetString(keyValue.Key, keyValue.Value.ToString());
        }
        PlayerPrefs.Save();
    }
}
