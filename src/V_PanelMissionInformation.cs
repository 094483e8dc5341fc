/*
 * In Start, sets the mission text from the "currentLevel" value in PlayerPrefs for levels 1 to 10.
 * Any other value leaves the text as it was set in the scene. The same key is compared with
 * "level" in V_SceneGameCanvas.ShowPanelCompleted to unlock the next level. The panel is read
 * once, because V_SceneGameCanvas destroys it when play starts.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
public class V_PanelMissionInformation : MonoBehaviour {
	public Text m_txtMissionDescription;
	// Use this for initialization
	void Start () {
		// GetInt returns 0 for a missing key, and V_SceneGameCanvas.Start stores -1 when the key
		// is absent. Neither value matches a case, so the existing text stays.
		switch (PlayerPrefs.GetInt ("currentLevel")) {
		case 1:
			m_txtMissionDescription.text = "Drive the car towers crime scene rushing through the traffic.";
			break;
		case 2:
			m_txtMissionDescription.text = "Robbers are escaping in the car now you have to pursue them in high speed chase";
			break;
		case 3:
			m_txtMissionDescription.text = "Terrorist have plug a bomb in building you have to reach there on time to defuse the bomb";
			break;
		case 4:
			m_txtMissionDescription.text = "Robbers are looting a bank you have receive call, you have to reach the crime scene driving car";
			break;
		case 5:
			m_txtMissionDescription.text = "Robbers will escape from bank after looting heavy cash you have to chase them & catch them within giving time";
			break;
		case 6:
			m_txtMissionDescription.text = "You have received call that terrorist is spotted living in empty building in city down town area. You have to reach there within given time otherwise if your late they will run away";
			break;
		case 7:
			m_txtMissionDescription.text = "Terrorist have hijack the airplane you have to reach city airport within given time. On runway terrorist are escaping in the car you have to chase them in hi speed pursuit and catch them before they leave airport premises";
			break;
		case 8:
			m_txtMissionDescription.text = "Terrorist have kidnap civilian girl from city shopping mall, You have receive call and you need to reach city shopping mall within given time";
			break;
		case 9:
			m_txtMissionDescription.text = "Robbers are looting a Diamond jewelry shop you have receive call, you have to reach the crime scene driving car. Now they are escaping with jewelry you have to pursue them and catch them within given time";
			break;
		case 10:
			// Level 10 is the last level with a description; higher values fall through with no
			// change.
			m_txtMissionDescription.text = "Terrorist have plot 4 bombs in 4 different places in city, you have to decide the best possible route from map to defuse them one by one. You will have 1 minute to reach to each place.";
			break;
		}
	}
}
