/*
 * Decides when a chase level is won from the police car's trigger contacts. A contact tagged
 * "boom" counts the entries of m_goBooms not yet destroyed. With more than one left the touched
 * object is only removed. At the last one, an assigned AI car is switched on and the chase goes
 * on, while without one the level ends. A "robber" contact freezes the AI car and ends the level.
 * Either ending calls radio.Completed and V_SceneGameCanvas.ShowPanelCompleted, then disables this
 * component so that later contacts return early. StartGame, called from
 * V_SceneGameCanvas.StartGame, turns on the sound and the light switcher that Start turned off.
 */
using UnityEngine;
using System.Text;

public class PoliceChase : MonoBehaviour
{
    public V_SceneGameCanvas v_SceneGameCanvas;
    [SerializeField]
    private SAICSmartAICar AITarget;    //AI to control
    [SerializeField]
    private Radio radio;
    public GameObject[] m_goBooms;
    [SerializeField]
    AudioSource m_asStartGame;
    [SerializeField]
    V_ChangeLight v_ChangeLight;

    private void OnTriggerEnter(Collider pCollider)
    {
		// Disabled once the level is over; trigger events still arrive then.
		if (!enabled) {
			return;
		}
		// The log text is built only in debug builds; in other builds it stays empty and is never
		// printed.
		StringBuilder logInfo = new StringBuilder ();
		if (Debug.isDebugBuild) {
			logInfo.Append ("PoliceChase.OnTriggerEnter(");
			logInfo.Append (pCollider.name);
		}
		switch (pCollider.gameObject.tag)
        {
			case "boom":
			byte remainingBoomCount = 0;
			// Destroyed objects compare equal to null in Unity, so the count covers only booms
			// still in the scene, the touched one included.
			for (byte i = 0; i < m_goBooms.Length; i++) {
				if (m_goBooms[i] != null) {
					remainingBoomCount++;
				}
			}
			// For example, with 3 of 4 booms still present the touched one is just removed; with
			// only 1 left, one of the branches below is taken.
			if (remainingBoomCount > 1) {
				if (Debug.isDebugBuild) {
					Debug.Log (logInfo.ToString ());
                }
                Destroy(pCollider.gameObject);  //destroy boom object
            }else if (AITarget)
            {
				if (Debug.isDebugBuild) {
					Debug.Log (logInfo);
				}
				// At the last boom, enabling the AI car starts it driving, and the level then
				// waits for another contact to end it.
				AITarget.enabled = true;
				Destroy(pCollider.gameObject);  //destroy boom object
            }
            else
            {
				if (Debug.isDebugBuild) {
					Debug.LogWarning (logInfo.Append("; tag name is boom"));
				}
				Destroy(pCollider.gameObject);  //destroy boom object
				// With no AI car assigned, reaching the last boom ends the level directly.
				radio.Completed();
                v_SceneGameCanvas.ShowPanelCompleted();
                enabled = false;
            }
            break;
        case "robber":
			if (Debug.isDebugBuild) {
				Debug.LogWarning (logInfo.Append("; tag name is robber").ToString());
			}
			if (AITarget)
            {
                // Freezing every position and rotation axis stops the caught car where it is.
                AITarget.gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezePosition;
                AITarget.enabled = false;
            }
            v_SceneGameCanvas.ShowPanelCompleted();
            radio.Completed();
            enabled = false;
            break;
        }
    }
	void Start(){
		// Sound and lights stay off until StartGame is called.
		m_asStartGame.Stop ();
		v_ChangeLight.enabled = false;
	}
	public void StartGame(){
		m_asStartGame.Play ();
		v_ChangeLight.enabled = true;
	}
}
