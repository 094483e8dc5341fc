/*
 * Runs a level's countdown and its end panels. Start writes defaults for missing PlayerPrefs keys
 * and shows the mission panel. While that panel exists, Update does not count down. StartGame
 * destroys the panel and starts the police car's sound and lights, after which Update lowers
 * m_iTimeLeft and shows it as minutes and seconds. At zero the failed panel is shown. Both end
 * panels become visible and clickable, hide the driving controls and disable this component, which
 * stops Update. Completion also saves progress, money and a star.
 */
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;


public class V_SceneGameCanvas: M_SceneBase {
	public PoliceChase m_PoliceChase;
	[SerializeField]
	Text M_Time;
	[SerializeField]
	float m_iTimeLeft;
	public GameObject[] goShowHideControls;
	public CanvasGroup m_goPanelFailed;
	public CanvasGroup m_goPanelCompleted;
	public GameObject m_goPanelMissionInformation;
	public void Start(){
		if (!PlayerPrefs.HasKey ("level")) {
			PlayerPrefs.SetInt ("level", 1);
		}
		if (!PlayerPrefs.HasKey ("currentLevel")) {
			PlayerPrefs.SetInt ("currentLevel", -1);
		}
		if (!PlayerPrefs.HasKey ("money")) {
			PlayerPrefs.SetInt ("money", 0);
		}
		if (!PlayerPrefs.HasKey ("levelMoney")) {
			PlayerPrefs.SetInt ("levelMoney", 0);
		}
		if (!PlayerPrefs.HasKey ("star")) {
			PlayerPrefs.SetInt ("star", 0);
		}
        Resources.UnloadUnusedAssets();
        m_goPanelMissionInformation.SetActive (true);
	}
	void Update(){
        // If m_iTimeLeft is 0 or less when the level starts, the first Update fails the level at
        // once.
        if (m_iTimeLeft > 0f)
        {
			// Destroyed objects compare as null in Unity, so the countdown starts once StartGame
			// has destroyed the panel.
			if (!m_goPanelMissionInformation) {
				m_iTimeLeft -= Time.deltaTime;
				// For example, 75.4 seconds gives m 1 and s 15, shown as "1 : 15". 8.7 seconds
				// gives m 0 and s 8, shown as "08" with no minutes part.
				int m = (int)m_iTimeLeft / 60;
				int s = (int)m_iTimeLeft % 60;

				StringBuilder timeTextUI = new StringBuilder ();
				if (m > 0) {
					timeTextUI.Append (m);
					timeTextUI.Append (" : ");
				}
				if (s > 9) {
					timeTextUI.Append (s);
				} else {
					timeTextUI.Append("0");
					timeTextUI.Append (s);
				}

				M_Time.text = timeTextUI.ToString ();
			}
		}
		else
		{
			M_Time.text = "0";
			ShowPanelFailed();
		}
	}
    private void SetControlsVisible(bool pbVisible)
    {
        foreach (GameObject goShowHideControl in goShowHideControls)
            goShowHideControl.SetActive(pbVisible);
    }
	public void ShowPanelFailed(){
		if (Debug.isDebugBuild) {
			Debug.Log ("V_SceneGameCanvas.ShowPanelFailed()");
		}
		if (m_goPanelMissionInformation) {
			Destroy (m_goPanelMissionInformation);
		}
        m_goPanelFailed.alpha = 1f;
        m_goPanelFailed.interactable = true;
        m_goPanelFailed.blocksRaycasts = true;
        PlayClickSound();
        SetControlsVisible(false);
		// A failed level can no longer be completed by the police car's contacts.
		m_PoliceChase.enabled = false;
		// Disabling this component stops Update, so a timeout calls this method only once.
		this.enabled = false;
    }
    public void ShowPanelCompleted()
    {
		if (Debug.isDebugBuild) {
			Debug.Log ("V_SceneGameCanvas.ShowPanelCompleted");
		}
		if (m_goPanelMissionInformation) {
			Destroy (m_goPanelMissionInformation);
		}
        m_goPanelCompleted.alpha = 1f;
        m_goPanelCompleted.interactable = true;
        m_goPanelCompleted.blocksRaycasts = true;
        int lvl = PlayerPrefs.GetInt("level");
        // Only finishing the highest unlocked level raises "level". For example, level 3 with
        // currentLevel 3 stores 4, while replaying level 2 leaves it at 3.
        if (lvl == PlayerPrefs.GetInt("currentLevel"))
        {
            PlayerPrefs.SetInt("level", ++lvl);
        }
        // Money and one star are added on every completion, replays included.
        PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money") + PlayerPrefs.GetInt("levelMoney"));

        PlayerPrefs.SetInt("star", PlayerPrefs.GetInt("star") + 1);
        PlayerPrefs.Save();
        PlayClickSound();
        SetControlsVisible(false);
		this.enabled = false;
    }
	public void StartGame(){
        Debug.Log("V_SceneGameCanvas.StartGame() m_iTimeLeft=" + m_iTimeLeft);
		this.enabled = true;
		// After the panel is destroyed, Update begins the countdown.
		Destroy (m_goPanelMissionInformation);
		m_PoliceChase.StartGame ();
    }
    
}
