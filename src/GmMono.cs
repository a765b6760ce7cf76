using UnityEngine;

/// <summary>
/// Debug buttons: one adds 100 gold, the other opens the level start UI.
/// </summary>
public class GmMono : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnGUI()
    {
        if (GUILayout.Button("+100gold", GUILayout.MinHeight(60), GUILayout.MinWidth(150)))
        {
            PlayerData.Instance.AddGold(100);
        }
        if (GUILayout.Button("TTTT", GUILayout.MinHeight(60), GUILayout.MinWidth(150)))
        {
           LevelStartUI.Instance.Open();
        }
    }
}
