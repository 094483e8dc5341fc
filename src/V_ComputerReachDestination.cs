/*
 * When the trigger contact is m_cldDestination, shows the failed panel, stops the AI car and
 * destroys this component so that the failure fires only once.
 */
using UnityEngine;

public class V_ComputerReachDestination : MonoBehaviour {
	public SAICSmartAICar m_SAICSmartAICar;
	public Collider m_cldDestination;
	public V_SceneGameCanvas v_SceneGameCanvas;
	void OnTriggerEnter(Collider pCollider){
		if (pCollider != m_cldDestination) {
			return;
		}
		v_SceneGameCanvas.ShowPanelFailed ();
		m_SAICSmartAICar.enabled = false;
		Destroy (this);
	}
}
